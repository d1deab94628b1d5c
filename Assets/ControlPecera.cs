/*
 * Runs the tank sequence: on enabling it disables colliderBoton, plays empanhamiento from its
 * first frame, and shows vapor, fading in if it was hidden or out if it was visible. When
 * empanhamiento reaches frameCambioPeceras, the visible tank is swapped once. After the fade ends
 * and empanhamiento is inactive, the object turns off, and OnDisable restores the collider.
 */
using UnityEngine;

public class ControlPecera : MonoBehaviour
{
	public MeshCollider colliderBoton;
	public OTAnimatingSprite peceraBase;
	public OTAnimatingSprite peceraMuerta;
	public OTAnimatingSprite empanhamiento;
	public OTAnimatingSprite peceraHirviendo;
	public OTAnimatingSprite vapor;
	public int frameCambioPeceras;
	private bool calor;
	/// <summary>
	/// Set after the first swap so the swap fires only once per enable, even if frameIndex stays on
	/// frameCambioPeceras for several Updates.
	/// </summary>
	private bool cambio;
	
	void OnEnable()
	{
		cambio = false;
		if (!vapor.gameObject.active)
		{
			vapor.tintColor = new Color(vapor.tintColor.r, vapor.tintColor.g,
				vapor.tintColor.b, 0.0f);
			vapor.frameIndex = vapor.animation.framesets[0].startFrame;
			calor = false;
		}
		else
		{
			vapor.tintColor = new Color(vapor.tintColor.r, vapor.tintColor.g,
				vapor.tintColor.b, 1);
			calor = true;
		}
		vapor.gameObject.active = true;
		colliderBoton.enabled = false;
		empanhamiento.gameObject.active = true;
		empanhamiento.Play(empanhamiento.animation.framesets[0].startFrame);
	}
	
	void Update()
	{
		if ((empanhamiento.frameIndex == frameCambioPeceras) && !cambio)
		{
			// peceraMuerta or peceraBase turns into peceraHirviendo, and peceraHirviendo turns
			// into peceraMuerta.
			if (peceraMuerta.active)
			{
				peceraMuerta.active = false;
				peceraHirviendo.active = true;
				cambio = true;
			}
			else
			{
				if (peceraBase.active)
				{
					peceraBase.active = false;
					peceraHirviendo.active = true;
					cambio = true;
				}
				else
				{
					if (peceraHirviendo.active)
					{
						peceraHirviendo.active = false;
						peceraMuerta.active = true;
						cambio = true;
					}
				}
			}
		}
		
		if (calor)
		{
			if (vapor.tintColor.a > 0)
			{
				vapor.tintColor = new Color(vapor.tintColor.r, vapor.tintColor.g,
					vapor.tintColor.b, vapor.tintColor.a-0.01f);
			}
			else
			{
				// The object turns off only after empanhamiento has also gone inactive.
				if (!empanhamiento.gameObject.active) gameObject.active = false;
			}
		}
		else
		{
			if (vapor.tintColor.a < 1)
			{
				vapor.tintColor = new Color(vapor.tintColor.r, vapor.tintColor.g,
					vapor.tintColor.b, vapor.tintColor.a+0.01f);
			}
			else
			{
				if (!empanhamiento.gameObject.active) gameObject.active = false;
			}
		}
	}
	
	void OnDisable()
	{
		// After a fade-in, vapor stays active, so the next enable finds it visible and fades it
		// out.
		if (calor)
		{
			vapor.gameObject.active = false;
		}
		colliderBoton.enabled = true;
		// Rewinding here makes the next enable start empanhamiento from its first frame.
		empanhamiento.frameIndex = empanhamiento.animation.framesets[0].startFrame;
	}
}
