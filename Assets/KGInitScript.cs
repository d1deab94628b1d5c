using UnityEngine;

/// <summary>
/// Holds no behaviour: Start and Update are empty, so attaching it changes nothing.
/// </summary>
public class KGInitScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
