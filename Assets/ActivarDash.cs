/*
 * On enabling, marks dash slot numero active in Pulsaciones, then deactivates itself.
 */
using UnityEngine;

public class ActivarDash : MonoBehaviour {
	
	public Pulsaciones gestor;
	public int numero;
	
	void OnEnable()
	{
		gestor.activo(numero);
		gameObject.active = false;
	}
}
