/*
 * Web link button: a click plays clip1 and opens a web page, and hovering plays clip2 and shows
 * the brillico sprite until the pointer leaves.
 */
using UnityEngine;

/// <summary>
/// Boton que envía a la página web
/// </summary>
public class Botonweb : MonoBehaviour 
{
	public OTAnimatingSprite brillico;
	public AudioSource audio;
	public string clip1;
	public string clip2;
	void OnMouseDown()
	{
		PlayAudioEffect(clip1);
		Application.OpenURL("www.studio-site.example/");
	}

	void OnMouseEnter()
	{		
		PlayAudioEffect(clip2);
		brillico.gameObject.active = true;
	}

	void OnMouseExit()
	{	
		brillico.gameObject.active = false;
	}

	/// <summary>
	/// Loads Sfx/&lt;nombre&gt; from Resources; a missing clip is only logged as an error.
	/// </summary>
	private void PlayAudioEffect(string nombre)
	{			
		AudioClip tempClip = Resources.Load("Sfx/" + nombre) as AudioClip;
		if (tempClip)
		{	
			audio.clip = tempClip;
			audio.Play();
		}else{
			
			Debug.LogError("Audio not played! Name: " + nombre);
		}
	}
}
