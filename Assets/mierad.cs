/*
 * On Start, logs Unity's persistent data, data and streaming assets paths to the console.
 */
using UnityEngine;

public class mierad : MonoBehaviour
{	
	void Start ()
	{
		Debug.Log(Application.persistentDataPath);
		Debug.Log(Application.dataPath);
		Debug.Log(Application.streamingAssetsPath);

	}
	
	void Update ()
	{
	}
}
