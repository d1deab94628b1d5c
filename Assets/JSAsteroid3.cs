/*
 * Unity component with only an empty Main method, so it adds no behaviour.
 */
using System;

using UnityEngine;

[Serializable]
public class JSAsteroid3 : MonoBehaviour
{
	public JSAsteroid3()
	{
	}

	public virtual void Main()
	{
	}
}
