using UnityEngine;
using System.Collections.Generic;

// Script para identificar que animaciones son de hablar y cuales son de stand, asi como a que actor me refiero.
// Funciona en conjuncion con un script que toque en la mesa de props para se eliminado al final del nivel.
// y otro al final de cada nivel con un monton de friendos con nombre, indicandole con quienes cuenta de la peña y que hablen
// tambien su animacion de hablar y standby.
// AS3 style, casi no he modificado el script original, mantengo su velocidad de ejecucion.


/// <summary>
/// Looks up actors by enum and switches each one's sprite between its talk and stand
/// animations.
/// </summary>
public class IdentificaActores : MonoBehaviour 
{
	int IndiceStand;
	int IndiceTalk ;
	
	[System.Serializable]
	public class DatosActor
	{
		public Actores IdActor;
		public string StrIdActor;
		public OTAnimatingSprite SpriteActor;
		public OTAnimation AnimacionHabla;
		public OTAnimation AnimacionStand;
		
	}
	
	[SerializeField]public List<DatosActor>  ActorData = new List<DatosActor>();
	[SerializeField]public List<Actores> ListaActores = new List<Actores>();
		
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Nos da el alta con datos vacios en el inspector para identificacion.
	public void AltaDatos()
	{
		DatosActor Dato;
		bool Presente = false;
		
		// Adds one blank entry for each actor not already in ActorData. Existing entries are kept,
		// and repeated calls or repeated actors add no duplicates.
		for(int i = 0 ; i < ListaActores.Count ; ++i )
		{
			Presente = false;
			for(int j = 0 ; j < ActorData.Count ; ++j )
			{
				if(ActorData[j].IdActor==ListaActores[i])Presente=true;
			}
			
			if(Presente==false)
			{
				Dato = new DatosActor();	
				Dato.AnimacionHabla = null;	
				Dato.AnimacionStand = null;	
				Dato.IdActor = ListaActores[i];
				Dato.SpriteActor =null;
				Dato.StrIdActor = ListaActores[i].ToString();
				
				ActorData.Add(Dato);
			}
			
		}
		
	}
	
	// Pone a todos los actores que estan hablando en su animacion de stand
	public void CallarActores()
	{
		Debug.Log("Los actores se callan");
		// Only actors that have a stand animation and are currently on their talk animation are
		// switched. Any actor with a stand animation needs a SpriteActor.
		for(int i = 0 ; i < ActorData.Count ; ++i )
		{
			if((ActorData[i].AnimacionStand)!=null)
			{
				Debug.Log("Callando a "+ActorData[i].IdActor.ToString());
				if(ActorData[i].SpriteActor.animation==ActorData[i].AnimacionHabla)
				{
					// The frame is reset to the start of the current frameset before the animation
					// is swapped.
					string Frameset = ActorData[i].SpriteActor.animationFrameset;
					if(ActorData[i].AnimacionHabla.GetFrameset(Frameset)!=null)
					{
					ActorData[i].SpriteActor.frameIndex = ActorData[i].AnimacionHabla.GetFrameset(Frameset).startFrame;
					}
					
					ActorData[i].SpriteActor.animation = ActorData[i].AnimacionStand;
					ActorData[i].SpriteActor.ForceUpdate();
					ActorData[i].SpriteActor.Play();
					ActorData[i].SpriteActor.looping = true;
				}
			}
		}
	}
	
	public void PonActorHablar(string nombreActor)
	{
	for(int i = 0 ; i < ActorData.Count ; ++i )
	{
		// Matches on the enum name, so nombreActor must be spelled and cased exactly as the
		// Actores value.
		if(ActorData[i].IdActor.ToString()==nombreActor)
		{
			Debug.Log(nombreActor+ " empieza a Hablar");
			// A named actor without a talk animation is left untouched.
			if(ActorData[i].AnimacionHabla!=null)
			{	
				// Aqui simplemente le asigna la animacion de hablar
				
				if(ActorData[i].SpriteActor.animation!=ActorData[i].AnimacionHabla)
				{
					// The frameset name is read before the animation changes. The stand branch
					// below reads it after assigning the stand animation.
					string Frameset = ActorData[i].SpriteActor.animationFrameset;
					if(ActorData[i].AnimacionStand!=null&&ActorData[i].AnimacionStand.GetFrameset(Frameset)!=null)
					{
					ActorData[i].SpriteActor.frameIndex = ActorData[i].AnimacionStand.GetFrameset(Frameset).startFrame;
					}
					
					ActorData[i].SpriteActor.animation = ActorData[i].AnimacionHabla;
				}
				
				ActorData[i].SpriteActor.ForceUpdate();
				ActorData[i].SpriteActor.Play();
				ActorData[i].SpriteActor.looping = true;
		}
		}
		else
		{
			// Every other actor with a stand animation is sent back to stand on each call.
			Debug.Log(ActorData[i].IdActor.ToString()+ " espera por otro Actor");
			
			if(ActorData[i].AnimacionStand!=null)
			{
			ActorData[i].SpriteActor.animation = ActorData[i].AnimacionStand;
				string Frameset = ActorData[i].SpriteActor.animationFrameset;
				if(ActorData[i].AnimacionStand.GetFrameset(Frameset)!=null)
				{
				ActorData[i].SpriteActor.frameIndex = ActorData[i].AnimacionStand.GetFrameset(Frameset).startFrame;
				}
			ActorData[i].SpriteActor.ForceUpdate();
			ActorData[i].SpriteActor.Play();
			ActorData[i].SpriteActor.looping = true;
			}
		}
	}
	}
	
}
