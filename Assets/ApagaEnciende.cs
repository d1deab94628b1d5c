using UnityEngine;

// Este script Enciende o Apaga recursivamente ( TAMBIEN  DENTRO DE LOS HIJOS )', un objeto pasado desde el editor
public class ApagaEnciende : MonoBehaviour {
	
	[SerializeField]public GameObject Objeto;
	[SerializeField]public bool Estado;
	[SerializeField]public bool recursivo;
	
	void  OnEnable () 
	{
		// Recursive also sets every child of Objeto. Otherwise only Objeto itself changes.
		if(recursivo)
		{
			Objeto.SetActiveRecursively(Estado);
		}
		else
		{
			Objeto.active = Estado;
		}
		
		// Turns itself off so enabling it again repeats the switch.
		gameObject.active = false;
	}
	
	void  OnDisable () 
	{
		
	}
	
}
