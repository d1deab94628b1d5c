/*
 * Loads the language file for currentLanguage during Awake, before any Start runs.
 */
using UnityEngine;

public class LanguageController : MonoBehaviour 
{
	public Language currentLanguage = Language.English;

	void Awake(){
	
		LanguageManager.LoadLanguageFile(currentLanguage);
		Debug.Log("Cargo los idiomas para el idioma");
	}
	
}
