using UnityEngine;

// Objeto del bolso. Clase, no struct: Gestion._ObjetosBolso comparte las entradas de ObjetosBolso.
[System.Serializable]
public class ObjetoBolso
{
	public string NombreObjeto;
	public bool Activo;
	public GameObject Objeto;
}
