/*
 * Makes a puzzle letter pickable with the mouse. Start looks up the scene's Gestion and
 * MesaLetras, which every handler then uses. Clicking stores this letter, its backing sprite and
 * its own object in MesaLetras as the held letter. It also hides the backing sprite, disables this
 * collider, swaps the cursor image and plays sonido. Hovering shows tooltip, and leaving clears
 * it.
 */
using UnityEngine;

public class LetraPuzzle : MonoBehaviour {
	public letras letra;
	public GameObject letra_bk;
	public Texture2D letraMouse;
	public string tooltip;
	public string sonido;

	Gestion objGestion;
	MesaLetras objMesa;

	/// <summary>
	/// A held letter counts as placed when some PositionMesaLetras slot has recorded its backing
	/// sprite as oldSprite.
	/// </summary>
	bool IsOnTable() {
		PositionMesaLetras[] allTablePositions = FindObjectsOfType<PositionMesaLetras>();
		foreach (PositionMesaLetras t in allTablePositions) {
			if (t.oldSprite == objMesa.spriteLetraActual) {
				return true; 
			}
		}
		return false; 
	}

	void OnMouseDown() {
		// Picking a letter while an earlier one is held but not placed returns the earlier one:
		// its sprite shows again and its highlight can be clicked.
		if (objMesa.spriteLetraActual != null && !IsOnTable ()) {
			objMesa.spriteLetraActual.GetComponent<MeshRenderer>().enabled = true;
			objMesa.resalteLetraActual.GetComponent<MeshCollider>().enabled = true;
		}

		objGestion.SpriteRaton.image = letraMouse;
		letra_bk.GetComponent<MeshRenderer>().enabled = false;
		transform.GetComponent<MeshCollider>().enabled = false;
		objMesa.letraActual = letra;
		objMesa.spriteLetraActual = letra_bk;
		objMesa.resalteLetraActual = transform.gameObject;

		objGestion.SendMessage("PlayAudioEffect", sonido);
	}

	void OnMouseOver() {
		objGestion.SendMessage("PonToolTip", tooltip);
	}

	void OnMouseExit() {
		objGestion.SendMessage("PonToolTip", string.Empty);
	}

	// Use this for initialization
	void Start () {
		objGestion = FindObjectOfType(typeof(Gestion)) as Gestion;
		objMesa = FindObjectOfType(typeof(MesaLetras)) as MesaLetras;
	}
}
