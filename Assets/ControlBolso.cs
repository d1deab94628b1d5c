/*
 * Exposes a static ObjPillado GameObject, starting null, shared by every instance.
 */
using UnityEngine;

public class ControlBolso : MonoBehaviour {

	public static GameObject ObjPillado=null;

	void Start () {
	
	}

	void Update () {
	
	}
}
