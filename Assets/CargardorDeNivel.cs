using UnityEngine;

// Para cargar niveles de scene events
public class CargardorDeNivel : MonoBehaviour {
	
	public string Nivel;
	
	void OnEnable()
	{
		// Aqui llamo a la funcion de carga de nivel que esta integrada en ScreenMain
		SendMessageUpwards("CargaNivel", Nivel );
	}
	
	void OnDisable()
	{
		
	}
}
