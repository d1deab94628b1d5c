using UnityEngine;

// Cambia el valor de una variable en el inspector a traves de un evento. Puedo meterle un sonido o mediante .SCENEVENTS se lo cargo pasado
// el tiempo y el acta que quiero que meta.

public class CambiaValorBolso : MonoBehaviour 
{
	public int IndiceVariable;
	public string NombreVariable;
	public bool Valor;
	

	
	void OnEnable()
	{
		// Every entry whose name matches is set and reported to Gestion. The bag icon only changes
		// when the value is true. No match changes nothing.
		foreach(Estados.EstadosData e in Estados._ListaBolso)
		{
			if(e.nombre==NombreVariable)
			{
				e.valor=Valor;
				Gestion.CambiaEstadoObjBolso(NombreVariable,Valor);
				if(Valor){Gestion.objGestion.SendMessage("SwapIconoBolso",true);}
			}
		}
		
		gameObject.active = false;
	}
	
	void OnDisable()
	{
		
	}
}
