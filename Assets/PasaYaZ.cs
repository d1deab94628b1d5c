/*
 * Each late frame sets z to this object's height above referencia, so depth follows y.
 */
using UnityEngine;

public class PasaYaZ : MonoBehaviour {



	void LateUpdate () {
		Vector3 pos = gameObject.transform.position;
		pos.z=gameObject.transform.position.y-referencia.position.y;
		gameObject.transform.position=pos;
	}
	public Transform referencia;
}
