/*
 * Data only: an inspector-edited array of InteraccionObjetoBolso entries that pair GameObject
 * references with name, scene and cutscene strings.
 */
using UnityEngine;

public class PulsoObjBolso : MonoBehaviour {

		
	[System.Serializable]
	public class InteraccionObjetoBolso
	{
		public string Nombre;
		public GameObject ObjDestino;
		public GameObject ObjResultante;	
		public string Escena;
		public string ObjDestinoNombre;
		public string CutScene;
		
	}
	
	public InteraccionObjetoBolso[] ListaInteracciones;
	
}
