/*
 * Clicking it asks Gestion to switch to the language in Idioma.
 */
using UnityEngine;

public class BotoneMenuIdioma : MonoBehaviour {

	public Language Idioma;

	void OnMouseDown()
	{
		Gestion.objGestion.SendMessage("CambiaIdioma", Idioma);
	}
}
