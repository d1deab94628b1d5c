/*
 * On enabling, clears the error flag of slot numero, then deactivates itself.
 */
using UnityEngine;

public class DesactivarError : MonoBehaviour {
	
	public Pulsaciones gestor;
	public int numero;

	
	void OnEnable()
	{
		gestor.quitaError(numero);
		gameObject.active = false;
	}
}
