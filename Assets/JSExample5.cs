/*
 * Unity component with only an empty Main method, so it adds no behaviour.
 */
using System;

using UnityEngine;

[Serializable]
public class JSExample5 : MonoBehaviour
{
	public JSExample5()
	{
	}

	public virtual void Main()
	{
	}
}
