/*
 * Unity component with only an empty Main method, so it adds no behaviour.
 */
using System;

using UnityEngine;

[Serializable]
public class JSMover4 : MonoBehaviour
{
	public JSMover4()
	{
	}

	public virtual void Main()
	{
	}
}
