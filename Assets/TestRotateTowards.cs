using UnityEngine;

/**
* This test will show you how to RotateTowards() a target.  To us this test you will need two sprites one set as a pointer and the other as the target.  
*/
public class TestRotateTowards : MonoBehaviour {
	public OTSprite target; // the object that the pointer will face
	public OTSprite pointer; // the pointer
	// Use this for initialization
	void Start () {
		// This replaces any pointer set in the Inspector with this object's own OTSprite.
		pointer = gameObject.GetComponent<OTSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		// If either reference is null, the frame is skipped.
		if(target == null || pointer == null)
			return;
		pointer.RotateTowards(target);
	}
}
