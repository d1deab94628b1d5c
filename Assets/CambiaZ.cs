/*
 * While any collider is inside this trigger, the object's z is shifted by distancia from its Awake
 * position. Leaving restores that z, and x and y are left untouched.
 */
using UnityEngine;
 
public class CambiaZ : MonoBehaviour {
	public int distancia ;
	private Vector3 delante;
	private Vector3 posIni;

	void Awake() {
		posIni = gameObject.transform.position;
	}

    void OnTriggerEnter(Collider other) {
		Vector3 pos = gameObject.transform.position ;
		pos.z = posIni.z + distancia;
		gameObject.transform.position = pos ;

    }

    void OnTriggerExit(Collider other) {
		Vector3 pos = gameObject.transform.position ;
		pos.z = posIni.z;
		gameObject.transform.position = pos ;

    }


}
