/*
 * Tints modelo while it is inside this trigger and fades it back afterwards. The trigger callbacks
 * react only to modelo's own collider and flip two flags, each cancelling the other, so only one
 * fade runs at a time. Update moves _tintColor toward ColorTinta or colorRegreso every frame until
 * it arrives.
 */
using UnityEngine;

public class Ilumina : MonoBehaviour {

    public Color colorRegreso = Color.gray;
	public OTAnimatingSprite modelo;
	public Color ColorTinta;
	public float VelocidadFade;
	private Color colorTemp;
	bool FadeIn=false;
	bool FadeOut=false;
	
    void OnTriggerEnter(Collider other) {
 
        if(other.gameObject== modelo.gameObject)
		{FadeIn=true;
			FadeOut=false;}
    }

    void OnTriggerExit(Collider other) {
 
        if(other.gameObject== modelo.gameObject)
		{FadeOut=true;
		FadeIn=false;}
    }
	
	void Update()
    {
        if( FadeIn ){
            // Each frame Lerp closes a fixed share of the remaining gap. At 50 fps and
            // VelocidadFade 5 that share is 0.02 × 5 = 0.1, so the fade slows as it nears the
            // target.
            modelo._tintColor = Color.Lerp(modelo._tintColor, ColorTinta,Time.deltaTime*VelocidadFade);
        if(modelo._tintColor==ColorTinta)
        {
            FadeIn = false;
        }
        }
        if( FadeOut ) {
            modelo._tintColor = Color.Lerp(modelo._tintColor, colorRegreso, Time.deltaTime * VelocidadFade);
            if ( modelo._tintColor == colorRegreso ) {
                FadeOut = false;
            }
        }
    }
}
