/*
 * On enabling, clears the Pulsaciones keypad entry, then deactivates itself.
 */
using UnityEngine;

public class PulsarReset : MonoBehaviour {
	
	public Pulsaciones gestor;
	
	void OnEnable()
	{
		gestor.clear();
		gameObject.active = false;
	}
}
