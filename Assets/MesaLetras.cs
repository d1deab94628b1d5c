/*
 * Shares the held letter between LetraPuzzle, which sets it, and PositionMesaLetras, which takes
 * it. Start hides every Polygon mesh in the scene. Update polls the three slot sprites each frame
 * and activates cutsceneFinal once all their image names match the expected ones.
 */
using UnityEngine;
public class MesaLetras : MonoBehaviour {
	[HideInInspector]
	public letras letraActual;
	[HideInInspector]
	public GameObject resalteLetraActual;
	[HideInInspector]
	public GameObject spriteLetraActual;

	public GameObject p1, p2, p3;
	public string p1Correcta = "letra_c_angulo_2";
	public string p2Correcta =  "letra_i_angulo_2";
	public string p3Correcta =  "letra_c_angulo_0";
	public GameObject cutsceneFinal;

	Gestion objGestion;

	// Use this for initialization
	void Start () {
		objGestion = FindObjectOfType(typeof(Gestion)) as Gestion;

		Polygon[] allPolys = FindObjectsOfType<Polygon>();
		foreach (Polygon poly in allPolys) {
			poly.GetComponent<MeshRenderer>().enabled = false; 
		}
	}

	public void DeseleccionaLetra() {		
		letraActual = letras.NA;
		objGestion.SpriteRaton.image = objGestion.RatonOff;
	}

	void Update () {
		// Expected names follow the texture naming in PositionMesaLetras, so letra_c_angulo_2
		// means letter c turned twice after being dropped.
		if (p1.GetComponent<OTSprite>().image.name == p1Correcta && p2.GetComponent<OTSprite>().image.name == p2Correcta && p3.GetComponent<OTSprite>().image.name == p3Correcta && cutsceneFinal != null) {
			cutsceneFinal.active = true; 
		}
	}
}
