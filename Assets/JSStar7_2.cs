/*
 * Unity component with only an empty Main method, so it adds no behaviour.
 */
using System;

using UnityEngine;

[Serializable]
public class JSStar7_2 : MonoBehaviour
{
	public JSStar7_2()
	{
	}

	public virtual void Main()
	{
	}
}
