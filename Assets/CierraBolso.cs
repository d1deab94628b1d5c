/*
 * Works as a one-shot trigger: enabling it calls CierraBolso on the "00 Gestion" ActivaPDA, then
 * deactivates itself.
 */
using UnityEngine;

public class CierraBolso : MonoBehaviour {

	void Update () {
	
	}
	
	void OnEnable () 
	{	
		GameObject.Find("00 Gestion").GetComponent<ActivaPDA>().CierraBolso();
		gameObject.active=false;
	}
	void OnDisable () {
	
	}
}
