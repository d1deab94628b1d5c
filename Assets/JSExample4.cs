/*
 * Unity component whose constructor sets zoomSpeed to 4 and a zoom range from -2.5 up to -1; Main
 * is empty.
 */
using System;

using UnityEngine;

[Serializable]
public partial class JSExample4 : MonoBehaviour
{
	public JSExample4()
	{
		zoomSpeed = 4f;
		zoomMin = -2.5f;
		zoomMax = -1f;
	}

	public virtual void Main()
	{
	}
}
