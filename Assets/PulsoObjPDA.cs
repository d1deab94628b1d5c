using UnityEngine;

public class PulsoObjPDA : MonoBehaviour {

	public GameObject conversacionPDA;
	public GameObject cuestionario;
	
	void OnEnable ()
	{
		// A button with no conversation assigned hides itself as soon as it is enabled.
		if (conversacionPDA == null)
		{
			gameObject.active = false;
			return;
		}
	}
	
	public void Ejecuta()
	{
		
		if (conversacionPDA) 
		{
			// 2- Apagador del PDA que manda mensaje a el PDA principal.
			SendMessageUpwards("CierraPDA",false);
			conversacionPDA.active = true;
		}
		
	}// Ejecuta
	
	// End Class
}
