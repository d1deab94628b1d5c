using UnityEngine;

public class AreaPath : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	/// <summary>
	/// Vector2 points edited in the inspector.
	/// </summary>
	public Vector2[] Puntos ;
}
