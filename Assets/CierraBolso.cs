using UnityEngine;

public class CierraBolso : MonoBehaviour {

	void Update () {
	
	}
	
	void OnEnable () 
	{	
		// Enabling acts as a one-shot trigger: close the bag, then switch itself off so it can be
		// enabled again.
		GameObject e0 = GameObject.Find("00 Gestion");
		ActivaPDA Ac = e0.GetComponent<ActivaPDA>();
		Ac.CierraBolso();
		gameObject.active=false;
	}
	void OnDisable () {
	
	}
}
