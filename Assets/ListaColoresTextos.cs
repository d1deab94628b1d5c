using UnityEngine;

// Color del texto de cada actor (Gestion.ListaColoresTextos).
[System.Serializable]
public class ListaColoresTextos
{
	public Actores Name;
	public Color ColorTexto;
}
