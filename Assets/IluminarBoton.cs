/*
 * Highlights slot numero in Pulsaciones while the mouse is over this collider.
 */
using UnityEngine;

public class IluminarBoton : MonoBehaviour {
	
	public Pulsaciones gestor;
	public int numero;
	
	void OnMouseEnter()
	{
		gestor.resaltar(numero);
	}
	
	void OnMouseExit()
	{
		gestor.desResaltar(numero);
	}
}
