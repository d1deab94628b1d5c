/*
 * Unity component with only an empty Main method, so it adds no behaviour.
 */
using System;

using UnityEngine;

[Serializable]
public class JSExample2 : MonoBehaviour
{
	public JSExample2()
	{
	}

	public virtual void Main()
	{
	}
}
