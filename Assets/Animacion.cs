using UnityEngine;

/// <summary>
/// Empty component; it does nothing beyond marking the object it is attached to.
/// </summary>
public class Animacion : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
