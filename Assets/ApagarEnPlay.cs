using UnityEngine;

/// <summary>
/// Visible in the editor for placement, hidden once play starts.
/// </summary>
public class ApagarEnPlay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.renderer.enabled = false ;
	}
	
}
