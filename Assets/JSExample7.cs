/*
 * Unity component with only an empty Main method, so it adds no behaviour.
 */
using System;

using UnityEngine;

[Serializable]
public class JSExample7 : MonoBehaviour
{
	public JSExample7()
	{
	}

	public virtual void Main()
	{
	}
}
