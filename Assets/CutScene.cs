using UnityEngine;
using System.Collections.Generic;//List

/// <summary>
/// Activates the objects in ListaAcciones one at a time, waiting for each to deactivate itself.
/// Random and sequential modes play only one per activation.
/// </summary>
public class CutScene : MonoBehaviour
{
	public bool EjecucionAleatoria = false;
	public string CutsceneName=string.Empty;
	public List<GameObject> ListaAcciones = new List<GameObject>();
    public List <Accion> TipoAccion = new List<Accion>();

	Conversacion ConverComp;
	bool PulsoBoton = false;
	bool IniciamosListaEjecucion = false;
	int indiceAccion = 0;
	public int NumVeces = 0;
	public bool Secuencial = false;
	Video VideoComp = null;
	bool HayVideo = false;
	public bool m_DesbloqueaCutscene = false;
	Conversacion cv;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnEnable()
	{
		// Nothing runs while a level is loading.
		if(Application.isLoadingLevel==true)
		{
			return;
		}
		// Bloqueamos la pantalla al lanzar conversación si esta bloqueada
		if(!m_DesbloqueaCutscene)
		{
			Gestion.EstadoPantalla = 100; 
		}
		VideoComp = gameObject.GetComponent<Video>();
		HayVideo = false;
		if(VideoComp)
		{
			HayVideo = true;
		}
		// Reproducción de cut scene
		StartCutScene();
	}
	
	void OnDisable()
	{
		// Desbloqueamos la pantalla al salir de la conversación si esta bloqueada
		if(!m_DesbloqueaCutscene)
		{
			Gestion.EstadoPantalla = 0; 
		}
		// Usamos un desbloqueo a nivel de pantalla siempre actualizar la cutscene
		if(m_DesbloqueaCutscene)
		{
			for (int i = 0;i<ListaAcciones.Count;i++)
			{
				ListaAcciones[i].active = false;
			}
		}
	}

	void StartCutScene()
	{
		if(ListaAcciones.Count > 0)
		{
			IniciamosListaEjecucion = true;
			PulsoBoton =  false;
			indiceAccion =  0;
			if( EjecucionAleatoria == true )
			{
				// With 3 actions, a value of 0.6 gives (int)1.8 = 1.
				indiceAccion =  (int)(Random.value*ListaAcciones.Count)%ListaAcciones.Count;
			}
			if( Secuencial == true )
			{
				// Each activation plays index NumVeces and then moves it on, stopping at the last.
				// With 3 actions: 0, 1, 2, 2.
				indiceAccion = NumVeces;
				if( NumVeces < ListaAcciones.Count-1 )
				{
					NumVeces++;
				}
				else
				{
					NumVeces = ListaAcciones.Count-1;
				}
			}
		}
		else
		{
			// Si no tiene conversaciones simplemente se salta la cutscene, podemos meter texto no implementado.
			GameObject goTemp = GameObject.Find(CutsceneName);
			if(goTemp!=null)
			{
				// El primer hijo debe ser la animación o conversación que hace el icono parpadeando
				goTemp.transform.GetChild(0).gameObject.active = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		Gestion.objGestion.SendMessage("PonToolTip",string.Empty);
		if(IniciamosListaEjecucion == true)
		{
			// Si no esta activa activo el objeto indexado
			if(PulsoBoton == false)
			{
				PulsoBoton =  true;
				// Each action must deactivate itself when done, or the cutscene waits
				// indefinitely.
				ListaAcciones[indiceAccion].active = true;
			}
			else
			{
				// Si el objeto esta inactivo paso al siguiente objeto o me salgo si no tengo más
				if(ListaAcciones[indiceAccion].active == false)
				{
					PulsoBoton =  false;
					indiceAccion++;
					if( indiceAccion == ListaAcciones.Count || EjecucionAleatoria == true || Secuencial )
					{
						IniciamosListaEjecucion =  false;
						// Desactivamos la cutscene
						if(HayVideo==false)
						{
							gameObject.active =  false;
						}
					}
				}
			}
		}
	}
	// Interface lado servidor de adicción de actores y eventos.
	public void AddAccion(GameObject act, Accion ac)
	{
	    ListaAcciones.Add(act);
		TipoAccion.Add(ac);
	}
	public void MoveUp(int indice)
	{
	    if (indice > 0 && indice < ListaAcciones.Count)
	    {
	        GameObject Acc = ListaAcciones[indice];
	        ListaAcciones.RemoveAt(indice);
	        ListaAcciones.Insert(indice - 1, Acc);
	    }
	}
	public void MoveDown(int indice)
	{
	    if (indice >= 0 && indice < ListaAcciones.Count - 1)
	    {
	        GameObject Acc = ListaAcciones[indice];
	        ListaAcciones.RemoveAt(indice);
	        ListaAcciones.Insert(indice + 1, Acc);
	    }
	}
    public void DeleteAct(int indice)
	{
		DestroyImmediate(ListaAcciones[indice]);
		ListaAcciones.RemoveAt(indice);
	}
}
