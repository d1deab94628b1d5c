/*
 * Unity component with only an empty Main method, so it adds no behaviour.
 */
using System;

using UnityEngine;

[Serializable]
public class JSStar2 : MonoBehaviour
{
	public JSStar2()
	{
	}

	public virtual void Main()
	{
	}
}
