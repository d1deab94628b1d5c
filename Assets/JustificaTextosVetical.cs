/*
 * At Awake, lines up ListaObjetos vertically below the first entry, each distancia further down,
 * skipping null entries. For example, with distancia 0.5, entry 3 lands 1.5 units below entry 0.
 * ParseText refills every entry's text from LanguageManager.
 */
using UnityEngine;
public class JustificaTextosVetical : MonoBehaviour {		

	// Use this for initialization
	void Awake () {
		for (int i=1 ; i <ListaObjetos.Length; i++){
			if (ListaObjetos[i] != null)
			ListaObjetos[i].transform.position=ListaObjetos[0].transform.position+(Vector3.down)*(distancia*i);
		}
	}
		
	void ParseText() { TraduceTextos(); }
	private void TraduceTextos(){
		
		for (int i=0 ; i <ListaObjetos.Length; i++){
			OTTextSprite texto=ListaObjetos[i].GetComponent<OTTextSprite>();
			// The object's name serves as the translation key, so renaming a text object changes
			// which string it shows.
			texto.text=LanguageManager.GetText(texto.name);
			
		}
		
		
		
		
	}
	
	
	public float distancia;
	public GameObject[] ListaObjetos;
}
