/*
 * One-shot trigger: on enabling, asks Pulsaciones to show its error state, then deactivates
 * itself.
 */
using UnityEngine;

public class ActivarAnimaciones : MonoBehaviour {
	
	public Pulsaciones gestor;

	
	void OnEnable()
	{
		gestor.ponerErrores();
		gameObject.active = false;
	}
}
