/*
 * Unity component with only an empty Main method, so it adds no behaviour.
 */
using System;

using UnityEngine;

[Serializable]
public class JSBullet3 : MonoBehaviour
{
	public JSBullet3()
	{
	}

	public virtual void Main()
	{
	}
}
