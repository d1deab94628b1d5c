using UnityEngine;

public class SigueCamara : MonoBehaviour {

	public float zz;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		Vector3 posCamara =Camera.main.transform.position ;
		// Copies the camera's x and y every frame and keeps the fixed depth zz.
		posCamara.z=zz;
		gameObject.transform.position =posCamara ;
	}
}
