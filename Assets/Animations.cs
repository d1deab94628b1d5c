/*
 * Runs a startup sequence made of three OT animating sprites. clean rewinds all three sprites to
 * the start of their first frameset and plays them. prepare then leaves only the loading sprite
 * visible. While that sprite is active, Update shows the logo at frame frameCypher if frameJump is
 * set. In either mode, once the loading sprite reaches its end frame, Update shows the loop sprite
 * and rewinds and hides the loading sprite.
 */
using UnityEngine;

/// <summary>
/// // Se encarga de las animaciones de inicio
/// </summary>
public class Animations : MonoBehaviour 
{
	public OTAnimation animationLogo;
	public OTAnimation animationCarga;
	public OTAnimation animationLoop;

	public OTAnimatingSprite logo;
	public OTAnimatingSprite carga;
	public OTAnimatingSprite loop;

	public bool frameJump;
	
	public int frameCypher;// frame en donde aparece el logo de cypher en la secuencia de carga

	void OnEnable()
	{
	}

	public void clean()
	{
		carga.frameIndex = animationCarga.framesets[0].startFrame;
		loop.frameIndex = animationLoop.framesets[0].startFrame;
		logo.frameIndex = animationLogo.framesets[0].startFrame;

		carga.Play();
		logo.Play();
		prepare();
	}

	/// <summary>
	/// All three are switched off first, so the logo and loop sprites start hidden and only the
	/// loading sprite comes back on.
	/// </summary>
	void prepare()
	{
		this.carga.gameObject.active = false;
		this.logo.gameObject.active = false; 
		this.loop.gameObject.active = false;
		this.carga.gameObject.active = true;
	}

	void Update()
	{
		if(this.carga.gameObject.active)
		{
			if(frameJump)
			{
				// The check is an exact match, so if Update never runs while frameIndex equals
				// frameCypher, the logo stays hidden.
				if(carga.frameIndex == frameCypher)
				this.logo.gameObject.active = true;

			}

			if(frameJump && carga.frameIndex >= animationCarga.framesets[0].endFrame)
				this.loop.gameObject.active = true;

			if(frameJump && carga.frameIndex >= animationCarga.framesets[0].endFrame)
			{
				carga.frameIndex = animationCarga.framesets[0].startFrame;
				this.carga.gameObject.active = false;
			}

			if(!frameJump && carga.frameIndex >= animationCarga.framesets[0].endFrame)
				this.loop.gameObject.active = true;
			
			if(!frameJump && carga.frameIndex >= animationCarga.framesets[0].endFrame)
			{
				carga.frameIndex = animationCarga.framesets[0].startFrame;
				this.carga.gameObject.active = false;
			}
				
		}
	}
}
