/*
 * Fades the alpha of fondoRojo each frame. If the sprite was already showing when this is enabled,
 * it fades out and the sprite is hidden; otherwise it is shown at alpha 0 and fades in. The
 * component switches itself off when the fade ends.
 */
using UnityEngine;

public class ControlFondoRojo : MonoBehaviour 
{
	public OTSprite fondoRojo;
	private bool calor;
	
	
	void OnEnable()
	{
		if (fondoRojo.gameObject.active)
		{
			calor = true;
		}
		else
		{
			calor = false;
			fondoRojo.tintColor = new Color(fondoRojo.tintColor.r, fondoRojo.tintColor.g,
				fondoRojo.tintColor.b, 0);
			fondoRojo.gameObject.active = true;
		}
	}
	
	void Update()
	{
		if (calor)
		{
			if (fondoRojo.tintColor.a > 0)
			{
				fondoRojo.tintColor = new Color(fondoRojo.tintColor.r, fondoRojo.tintColor.g,
					fondoRojo.tintColor.b, fondoRojo.tintColor.a-0.001f);
			}
			else
			{
				fondoRojo.gameObject.active = false;
				// Switching off here stops Update, so the fade runs only once per enable.
				active = false;
			}
		}
		else
		{
			// The fade-in adds 0.001 per frame, so going from 0 to 0.05 takes about 50 frames.
			if (fondoRojo.tintColor.a < 0.05f)
			{
				fondoRojo.tintColor = new Color(fondoRojo.tintColor.r, fondoRojo.tintColor.g,
					fondoRojo.tintColor.b, fondoRojo.tintColor.a+0.001f);
			}
			else
			{
				active = false;
			}
		}
	}
}
