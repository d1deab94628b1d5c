/*
 * On start, moves this object once to the Vista view's position.
 */
using UnityEngine;

public class AjustaAVista : MonoBehaviour {

	public OTView Vista;
	public GameObject Bolso;
	public GameObject Pda;
	
	void Update () {
	}
	void Start() {
		gameObject.transform.position = Vista.position ;
	}
}
