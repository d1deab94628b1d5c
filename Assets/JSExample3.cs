/*
 * Unity component with only an empty Main method, so it adds no behaviour.
 */
using System;

using UnityEngine;

[Serializable]
public class JSExample3 : MonoBehaviour
{
	public JSExample3()
	{
	}

	public virtual void Main()
	{
	}
}
