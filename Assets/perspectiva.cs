/*
 * Each frame, this scales the object by its vertical viewport position and, once it leaves the
 * middle band of the screen, eases the shared view horizontally toward it. Awake caches the start
 * scale and sets Vista from Gestion._Vista.
 */
using UnityEngine;

public class perspectiva : MonoBehaviour {
	private Vector2 escalaInicio;
	private Vector2 PosicionInicio;	
	private OTAnimatingSprite scrAS;

	public float yPerspectiva;
	private OTView Vista;
	private OTAnimatingSprite Personaje;
	private GameObject PersonajeGO;
	public TextMesh posi;
	private bool ScrollActivo;
	public float factor = 300;
	private Vector3 destino;
	private float VelocidadScroll = 100;
	private bool Llegue = true;

	void Awake () {
		Personaje = transform.GetChild(0).GetComponent<OTAnimatingSprite>();
		PersonajeGO = transform.GetChild(0).gameObject;
		escalaInicio = transform.localScale;
		PosicionInicio = Camera.mainCamera.WorldToScreenPoint(transform.position);	
		if (Gestion._Vista)
		{
			Vista = Gestion._Vista;
		}
	
	}
	
	void OnDrawGizmosSelected() {
		Vista = GameObject.Find ("View").GetComponent<OTView>();
        Gizmos.color = Color.white;
        Gizmos.DrawLine(new Vector2(Vista.worldRect.xMin,Screen.height*yPerspectiva),new Vector2(Vista.worldRect.xMax,Screen.height*yPerspectiva));
    }
	
	// Update is called once per frame
	void Update () {
		Vector3 posScreen = Camera.mainCamera.WorldToViewportPoint(transform.position);
		//EFECTO SCROLL
		if(Gestion._Vista) {
			Vector2 posicionVista = Gestion._Vista.position;
			// Between 0.4 and 0.6 of the viewport width scrolling stops; outside it, the target
			// becomes this object's current position.
			if (posScreen.x < 0.6f && posScreen.x > 0.4f){
				ScrollActivo = false;
			}else{
				destino = transform.position;
				ScrollActivo = true;
				Llegue = false;
			}
			if (ScrollActivo == true){
				
				// Each frame covers a fraction of the remaining gap: at 60 fps, 2.8/60 is about
				// 4.7%.
				posicionVista.x = Mathf.Lerp (posicionVista.x,destino.x,Time.deltaTime*2.8f);
				if (posicionVista.x == destino.x){
					Llegue = true;
				}
			}
			Vista.position = posicionVista;

		}
		//EFECTO SCROLL
		
		Vector3 nuevaEscala = Vector2.Scale(escalaInicio, Vector2.one * (0.5f - posScreen.y + yPerspectiva) * factor);

		nuevaEscala.z = 0;
	
		transform.localScale = nuevaEscala;
	}
}
