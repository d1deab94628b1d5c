/*
 * Unity component with only an empty Main method, so it adds no behaviour.
 */
using System;

using UnityEngine;

[Serializable]
public class JSBlock2 : MonoBehaviour
{
	public JSBlock2()
	{
	}

	public virtual void Main()
	{
	}
}
