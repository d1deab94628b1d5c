/*
 * Unity component with only an empty Main method, so it adds no behaviour.
 */
using System;

using UnityEngine;

[Serializable]
public class JSExample6 : MonoBehaviour
{
	public JSExample6()
	{
	}

	public virtual void Main()
	{
	}
}
