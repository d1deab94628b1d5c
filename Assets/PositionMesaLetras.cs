/*
 * Makes a table slot where the held letter is dropped and then rotated. Start finds MesaLetras and
 * Gestion and caches the OTSprite of position, which displays the letter. A click while a letter
 * is held takes it, clears the held letter and shows it at angle 0. A click on a filled slot with
 * nothing held cycles the angle, and every click plays sonido. oldResalte and oldSprite remember
 * the dropped letter's source objects, so LetraPuzzle can tell the letter is placed and a
 * replacement can return it.
 */
using UnityEngine;
public class PositionMesaLetras : MonoBehaviour {
	public GameObject position; 
	public string tooltipSoltar;
	public string tooltipRotar;
	public string sonido;
	[HideInInspector]
	public GameObject oldResalte;
	[HideInInspector]
	public GameObject oldSprite;

	/// <summary>
	/// Folder path relative to a Resources directory, holding the per-angle letter textures.
	/// </summary>
	static string pathToRotar = "06 Textures/Escenarios/Habitacion/puzzleLetras/rotar/";
	
	private letras letra;
	private MesaLetras objMesa;
	private Gestion objGestion; 

	private int angle;
	private OTSprite sprite;

	void OnMouseDown() {

		if (objMesa.letraActual != letras.NA ) {
			letra = objMesa.letraActual; 
			objMesa.DeseleccionaLetra();
			ShowLetter();
		}else if (letra != letras.NA) {
			TurnLetter(); 
		}

		objGestion.SendMessage("PlayAudioEffect", sonido);
	}

	/// <summary>
	/// With nothing held and an empty slot, no tooltip is sent, so whatever was shown stays.
	/// </summary>
	void OnMouseOver() {
		if (objMesa.letraActual != letras.NA ) {
			objGestion.SendMessage("PonToolTip", tooltipSoltar);
		} else if (objMesa.letraActual == letras.NA && letra != letras.NA) {
			objGestion.SendMessage("PonToolTip", tooltipRotar);
		}
	}

	void OnMouseExit() {
		objGestion.SendMessage("PonToolTip", string.Empty);
	}

	void ShowLetter(){
		// Dropping onto a filled slot returns the previous letter to the pool by re-enabling its
		// highlight collider and its sprite.
		if (oldResalte != null) {
			oldResalte.GetComponent<MeshCollider>().enabled = true;  
			oldSprite.GetComponent<MeshRenderer>().enabled = true; 
		}
		
		oldResalte = objMesa.resalteLetraActual; 
		oldSprite = objMesa.spriteLetraActual; 
		angle = 0;
		// The texture path ends in "letra_<letter>_angulo_<n>". A fresh drop always starts at
		// angle 0, e.g. letra_c_angulo_0.
		sprite.image = Resources.Load(pathToRotar+"letra_"+letra.ToString()+"_angulo_"+angle, typeof(Texture2D)) as Texture2D;
		sprite.transform.GetComponent<MeshRenderer>().enabled = true; 
		sprite.ForceUpdate();
	}

	void TurnLetter(){
		// The angle cycles 0, 1, 2, 3 and wraps: from 3, (3 + 1) % 4 = 0.
		angle = (angle +1) % 4; 
		sprite.image = Resources.Load(pathToRotar+"letra_"+letra.ToString()+"_angulo_"+angle, typeof(Texture2D)) as Texture2D;
		sprite.ForceUpdate ();
	}

	// Use this for initialization
	void Start () {
		objMesa = FindObjectOfType(typeof(MesaLetras)) as MesaLetras;
		objGestion =  FindObjectOfType(typeof(Gestion)) as Gestion;
		sprite = position.GetComponent<OTSprite>();
		Debug.Log(objMesa);
	}
	
}
