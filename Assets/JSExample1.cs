/*
 * Unity component with only an empty Main method, so it adds no behaviour.
 */
using System;

using UnityEngine;

[Serializable]
public class JSExample1 : MonoBehaviour
{
	public JSExample1()
	{
	}

	public virtual void Main()
	{
	}
}
