/*
 * Sets Gestion.bloqueoPantalla true while this component is enabled and false once it is disabled.
 */
using UnityEngine;

public class BloqueoPantalla : MonoBehaviour {

	void OnEnable () {
		Gestion.bloqueoPantalla=true;
	}
	
	void OnDisable () {
		Gestion.bloqueoPantalla=false;
	}
}
