/*
 * Shows and hides the bag and the PDA screens. Opening the bag sets each entry of
 * Gestion._ObjetosBolso to its own Activo flag. Closing it hides every entry and sets
 * Gestion.EstadoPantalla back to 0. Opening the PDA first gives every PulsoObjPDA button on both
 * pages its conversation from CuestionarioPDA, then turns on the PDA with its pages and buttons.
 */
using UnityEngine;

// Abre y cierra el bolso y el PDA (en "00 Gestion").
public class ActivaPDA : MonoBehaviour {

	public GameObject PDA;
	public GameObject Pagina1;
	public GameObject Pagina2;
	public GameObject BotonApaga;
	public GameObject BotonDerecho;
	public GameObject BotonIzquierdo;
	public GameObject Bolso;
	public Cuestionario CuestionarioPDA;

	public void AbreBolso()
	{
		// A call while the bag is showing closes it instead, so the same call toggles the bag.
		if (Bolso.active)
		{
			CierraBolso();
			return;
		}
		MarcaBolsoOff();
		Bolso.SetActiveRecursively(true);
		for (int i = 0; i < Gestion._ObjetosBolso.Length; i++)
		{
			Gestion._ObjetosBolso[i].Objeto.active = Gestion._ObjetosBolso[i].Activo;
		}
	}

	public void CierraBolso()
	{
		Bolso.SetActiveRecursively(false);
		for (int i = 0; i < Gestion._ObjetosBolso.Length; i++)
		{
			Gestion._ObjetosBolso[i].Objeto.active = false;
		}
		Gestion.EstadoPantalla = 0;
	}

	public void MarcaBolsoOff()
	{
		Gestion.objGestion.SendMessage("SwapIconoBolso", false);
	}

	public void AbrePDA()
	{
		AsignaBotones(Pagina1);
		AsignaBotones(Pagina2);
		EnciendePDA(true);
	}

	public void CierraPDA(bool cerrar)
	{
		EnciendePDA(false);
	}

	// Cada boton recibe la conversacion que responde CuestionarioPDA para su nombre, o null.
	void AsignaBotones(GameObject pagina)
	{
		// Passing true includes inactive buttons, and MenuInicio creates all the PDA buttons
		// inactive.
		foreach (PulsoObjPDA boton in pagina.GetComponentsInChildren<PulsoObjPDA>(true))
		{
			boton.conversacionPDA = null;
			int i = CuestionarioPDA.ListaObjetosPDA.IndexOf(boton.name);
			if (i >= 0)
			{
				boton.conversacionPDA = CuestionarioPDA.ListaObjetosPDAOk[i];
			}
			// The text list is searched after the object list, so a name found in both ends with
			// the text entry. A name in neither keeps the null set above.
			i = CuestionarioPDA.ListaTextosPDA.IndexOf(boton.name);
			if (i >= 0)
			{
				boton.conversacionPDA = CuestionarioPDA.ListaTextosPDAOk[i];
			}
			boton.cuestionario = CuestionarioPDA.gameObject;
		}
	}

	void EnciendePDA(bool estado)
	{
		PDA.SetActiveRecursively(estado);
		Pagina1.SetActiveRecursively(estado);
		Pagina2.SetActiveRecursively(estado);
		BotonApaga.SetActiveRecursively(estado);
		BotonDerecho.SetActiveRecursively(estado);
		BotonIzquierdo.SetActiveRecursively(estado);
	}
}
