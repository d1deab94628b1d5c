/*
 * On Awake, makes the sprite ImagenSize.y tall and that height times the camera's width-to-height
 * ratio wide.
 */
using UnityEngine;

public class EscalaObjetoSegunVista : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		OTSprite oTSprite = gameObject.GetComponent<OTSprite>();
		float ratio = Camera.mainCamera.pixelWidth/Camera.mainCamera.pixelHeight;
		oTSprite.size = new Vector2(ImagenSize.y*ratio,ImagenSize.y) ;
	}
			
	public Vector2 ImagenSize ;
}
