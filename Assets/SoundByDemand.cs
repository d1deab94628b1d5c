/*
 * Each time it is enabled, it asks Gestion to play the named sound, then disables itself.
 */
using UnityEngine;

public class SoundByDemand : MonoBehaviour 
{
	
	public string sound;
	void OnEnable()
	{
		Gestion.objGestion.SendMessage("PlayAudioEffect", sound);
		this.gameObject.active = false;
	}
}
