/*
 * On enabling, flags slot numero as an error in Pulsaciones, then deactivates itself.
 */
using UnityEngine;

public class ActivarError : MonoBehaviour {
	
	public Pulsaciones gestor;
	public int numero;

	
	void OnEnable()
	{
		gestor.ponError(numero);
		gameObject.active = false;
	}
}
