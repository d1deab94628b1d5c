/*
 * On enabling, enters digit numero into the Pulsaciones keypad, then deactivates itself.
 */
using UnityEngine;

public class PulsarNumero : MonoBehaviour {
	
	public Pulsaciones gestor;
	public int numero;
	
	void OnEnable()
	{
		gestor.introducirNumero(numero);
		gameObject.active = false;
	}
}
