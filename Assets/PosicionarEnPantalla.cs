/*
 * Pins the object to a viewport point of the main camera, reapplied on enable and every frame;
 * (0,0) is bottom-left, (1,1) top-right, and z is the distance from the camera.
 */
using UnityEngine;

public class PosicionarEnPantalla : MonoBehaviour
{
	public Vector3 PosicionRelativa;

	void OnEnable ()
	{
			gameObject.transform.position = Camera.mainCamera.ViewportToWorldPoint (PosicionRelativa);
	}
	
	// Update is called once per frame
	void Update ()
	{
		    gameObject.transform.position = Camera.mainCamera.ViewportToWorldPoint (PosicionRelativa);
	}
}
