using UnityEngine;

/// <summary>
/// Plays one named frameset on Actor with an optional sound, then disables itself when the
/// animation stops. OnDisable can restore the previous animation.
/// </summary>
public class EjecutaAnimacion:MonoBehaviour
{
	[UnityEngine.SerializeField]
	public OTAnimatingSprite Actor;
	GameObject soundTemp;
	[UnityEngine.SerializeField]
	public string NombreAnimacion;
	[UnityEngine.SerializeField]
	public AudioClip SonidoParaAnimacion;
	[UnityEngine.SerializeField]
	public int indiceAnimacion;
	// Variable usada para comprobar si es animación o para establecer el tipo de animación
	OTAnimatingSprite AniActorObj;
	[UnityEngine.SerializeField]
	public OTAnimation AnimacionBase;
	[UnityEngine.SerializeField]
	public bool VolverAlEstadoAnterior = false;
	// Flag para invertir la animación
	[UnityEngine.SerializeField]
	public bool AnimacionInvertida = false;
	// Flag que controla el retorno de cada animación a estado bucle.
	[UnityEngine.SerializeField]
	public bool PonerLoop = false;
	// Flag que establece la animación deja el objeto quieto en el último frame
	[UnityEngine.SerializeField]
	public bool PonerStop = false;
	// Flag usado si nos atancan y hay que ponerle en miniobras a la animación en curso
	[UnityEngine.SerializeField]
	public bool EsperarFinAnimacion = true;
	// Desbloqueamos pantalla
	[UnityEngine.SerializeField]
	public bool BloquearEstadoPantalla = true;
	// Variables de almacenamiento previo de valores
	OTContainer ContainerAnterior;
	OTAnimation AnimacionAnterior;
	string NombreAnimacionAnterior;
	bool Vamos;
	bool estadoLoop;
	bool estadoPlay;
	int FrameInicial;
	
	// Update is called once per frame
	void Update ()
	{
		if(EsperarFinAnimacion)
		{
			if( (Vamos==true) && (Actor.isPlaying==false))
			{
				Vamos = false;
				// Desactivamos el objeto al finalizar la animación
				gameObject.active = false;
			}
		}
	}

	// Actuaciones al activar la función
	void OnEnable()
	{
		if(BloquearEstadoPantalla)
		{
			Gestion.EstadoPantalla = 80; 
		}
		else
		{
			Gestion.EstadoPantalla = 0;
		}
		//Comprobamos el tipo de contenedor
		if(SonidoParaAnimacion!=null)
		{
			// Adicionamos sonido de forma predeterminada en las animaciones en toque al personaje.
			soundTemp = new GameObject();
			soundTemp.active = true;
			soundTemp.name = "SonidoTemporal";
			AudioSource a = soundTemp.AddComponent<AudioSource>();
			// Within minDistance the sound plays at full volume, so distance from the listener
			// does not fade it.
			a.minDistance = 2000f;
			a.clip = SonidoParaAnimacion;
			a.Play();
		}
		// The previous container, animation, frameset and play state are saved before PlayAccion
		// changes them, so OnDisable can restore them.
		ContainerAnterior = Actor.spriteContainer;
		AnimacionAnterior = Actor.animation;
		NombreAnimacionAnterior = Actor.animationFrameset;
		// Buscamos el frame inicial para volver al final de la animación
		for(int i = 0;i<AnimacionAnterior.framesets.Length;i++)
		{
			if(AnimacionAnterior.framesets[i].name == NombreAnimacionAnterior)
			{
				FrameInicial = AnimacionAnterior.framesets[i].startFrame;
			}
		}
		estadoLoop = Actor._looping ;
		estadoPlay = Actor.isPlaying;
		// Looping is turned off so isPlaying becomes false at the end and Update can detect
		// completion.
		Actor.looping = false;
		PlayAccion();
		// Si eliges falso en esta función la animación dura un frame
		if(EsperarFinAnimacion==false)
		{
			// Despojamos la animación para evitar conflictos.
			Vamos = false;
			// Disabling runs OnDisable at once, so any restore happens in this same call.
			gameObject.active = false;
		}
	}
	// Actuaciones al desactivar la función
	void OnDisable()
	{
		Vamos = false;
		if(SonidoParaAnimacion!=null)
		{
			// The sound stops when this disables, even if the clip is longer than the animation.
			Destroy(soundTemp);
		}
		// Al acabar volvemos al estado anterior.
		if(VolverAlEstadoAnterior)
		{
			Actor.animationFrameset=NombreAnimacionAnterior;
			Actor.spriteContainer = ContainerAnterior;
			Actor.animation = AnimacionAnterior;
			Actor.looping = estadoLoop;
			Actor.frameIndex = FrameInicial;
			if(estadoPlay)
			{
				Actor.Play();
			}
			else
			{
				Actor.Stop();
			}
		}
		// Hacemos el loop deseado si el flag esta activo en este caso PingPong
		if(PonerLoop)
		{
			// PonerLoop is applied after the restore, so it overrides the restored looping.
			Actor.looping = PonerLoop;
			Actor.Play();
		}
		else if(!VolverAlEstadoAnterior)
		{
			Actor.looping = false;
		}
	}
	
	// Lanza la animación
	private void PlayAccion()
	{
		// Si me dan una animación en lugar de un contenedor
		if(AnimacionBase)
		{
			// The container and start frame come from the frameset with this name. When none
			// matches, Actor keeps its current container.
			for(int i =0; i < AnimacionBase.framesets.Length;i++)
			{
				if(AnimacionBase.framesets[i].name == NombreAnimacion)
				{
					Actor.spriteContainer = AnimacionBase.framesets[i].container;
					Actor.animation = AnimacionBase;
					Actor.frameIndex = AnimacionBase.framesets[i].startFrame;
				}
			}
		}
		Actor.animationFrameset=NombreAnimacion;
		if(AnimacionInvertida)
		{
			Actor.PlayBackward(NombreAnimacion);
		}
		else
		{
			Actor.Play(NombreAnimacion);
		}
		Vamos = true;
	}

}
