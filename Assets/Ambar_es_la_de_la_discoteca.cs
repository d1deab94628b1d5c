/*
 * Empty Unity component whose Start, Update and Main methods do nothing when called.
 */
using System;

using UnityEngine;

[Serializable]
public class Ambar_es_la_de_la_discoteca : MonoBehaviour
{
	public Ambar_es_la_de_la_discoteca()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
