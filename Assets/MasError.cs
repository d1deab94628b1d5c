/*
 * On enabling, raises the Pulsaciones error counter by one, then deactivates itself.
 */
using UnityEngine;

public class MasError : MonoBehaviour {
	
	public Pulsaciones gestor;

	
	void OnEnable()
	{
		gestor.masError();
		gameObject.active = false;
	}
}
