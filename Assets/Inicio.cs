using UnityEngine;

public class Inicio : MonoBehaviour {

	// Use this for initialization
	public GameObject ObjetoParaActivar;
	void Start () 
	{
		if(ObjetoParaActivar)
		{
			ObjetoParaActivar.active = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(ObjetoParaActivar)
		{
			// When ObjetoParaActivar deactivates itself, the loading screen is hidden and this
			// object disables itself.
			if((!ObjetoParaActivar.active)&&(Gestion._pantallaCarga))
			{
				Gestion._pantallaCarga.SetActiveRecursively(false);
				gameObject.active = false;
			}
		}
	}
}
