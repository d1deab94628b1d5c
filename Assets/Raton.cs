using UnityEngine;

public class Raton : MonoBehaviour {
	
	public Texture2D RatonOn;
	public Texture2D RatonOff;
	public OTTextSprite otts;
	public OTSprite ots;
	// Use this for initialization
	void Start () {
		// The system cursor is only hidden in builds, so the editor shows both cursors.
		if (!Application.isEditor) {
			Screen.showCursor = false;
		}
		ots.image = RatonOn;
	}
	
	// Update is called once per frame
	void Update () {
		// Both sprites follow the mouse in world coordinates every frame.
		ots.position = OT.view.mouseWorldPosition;
		otts.position = OT.view.mouseWorldPosition;
	}
}
