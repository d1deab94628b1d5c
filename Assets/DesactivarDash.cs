/*
 * On enabling, hides dash slot numero in Pulsaciones, then deactivates itself.
 */
using UnityEngine;

public class DesactivarDash : MonoBehaviour {
	
	public Pulsaciones gestor;
	public int numero;
	
	void OnEnable()
	{
		gestor.desactivo(numero);
		gameObject.active = false;
	}
}
