// Cambia el valor de una variable en el inspector a traves de un evento.
using UnityEngine;

public class CambiaValorVariable : MonoBehaviour {

	 
	public int IndiceVariable;
	public string NombreVariable;
	public bool Valor;
	public Estados estadosComp;

	void OnEnable()
	{
		// Every state with a matching name is set. No match changes nothing, and nothing else is
		// notified.
		foreach(Estados.EstadosData e in Estados._ListaEstados)
		{
			if(e.nombre==NombreVariable)
			{
				e.valor=Valor;	
			}
		}
		
		gameObject.active = false;
	}
	
	void OnDisable()
	{
		
	}
}
