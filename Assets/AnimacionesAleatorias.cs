using UnityEngine;

// las variables NumeroDeVeces y Sonidos son OPCIONALES,  si no se le pasan, se crean del tamaño que la animacion, y se rellenan de 0s y nuls
// Si le pasamos solo una de ellas, la otra quedara en blanco y fuciona sin sonidos o siempe con 0s, respectivamente
// Si no queremos sonidos, pero si repeticiones de la animacion, tenra que haber un 0 en el clip, por cada repeticion que tengamos
// Siempre se lo bollo a un elememto vacio, asi que no se que problemas dara pasarle el mismo objeto.
public class AnimacionesAleatorias : MonoBehaviour 
{
	/// <summary>
	/// Framesets are picked by index, so NumeroDeVeces and Sonidos must have at least as many
	/// entries as this has framesets.
	/// </summary>
	public OTAnimation AnimacionAleatoria;
	public int[] NumeroDeVeces;
	public AudioClip[] Sonidos;
	
	OTAnimatingSprite SpriteAnim;
	int Veces;
	int ProximaAnima;
	GameObject ObjetoDeSonido;
	AudioSource AudioDeOrigen;
	
	// Use this for initialization
	void Start ()
	{
		
		// Integer Random.Range excludes its upper bound. With 5 framesets the inner call gives 0
		// to 3, so the first animation plays at most 2 times.
		Veces =	Random.Range(1,Random.Range(0,AnimacionAleatoria.framesets.Length-1));
		// Needs an OTAnimatingSprite on this same object.
		SpriteAnim = gameObject.GetComponent<OTAnimatingSprite>();
		SpriteAnim.numberOfPlays = Veces;
		SpriteAnim.looping = false;
		// Aqui asignamos la primera animacion aleatoria
		SpriteAnim.animation = AnimacionAleatoria;
		
		
		// An empty inspector array becomes one zero per frameset.
		if(NumeroDeVeces.Length==0)
		{
			NumeroDeVeces = new int[AnimacionAleatoria.framesets.Length];
			NumeroDeVeces.Initialize();
		}
		
		// The audio object is only created when clips were given. Otherwise Sonidos is filled with
		// nulls, and the null check in Update never reaches AudioDeOrigen.
		if(Sonidos.Length>0)
		{
		// Esto lo usamos para poder tocar sonidos alatorios (no queremos escuchar todos juagos.
		ObjetoDeSonido = new GameObject();
		AudioDeOrigen = ObjetoDeSonido.AddComponent<AudioSource>();
		// Placed at the camera with a large maxDistance so distance rolloff does not mute it.
		ObjetoDeSonido.transform.position = Camera.mainCamera.transform.position;
		AudioDeOrigen.maxDistance = 5000;
		}	
		else
		{
			Sonidos = new AudioClip[AnimacionAleatoria.framesets.Length];
			Sonidos.Initialize();
			
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// si hay algun error en este script es que Sonidos , tiene mas cosas que AnimacionAleatoria
		// y me falla a aver el get framset del vacio.
		if(!SpriteAnim.isPlaying)
		{
			// The upper bound is excluded, so Sel runs from 0 to framesets.Length-1.
			int Sel = Random.Range(0,AnimacionAleatoria.framesets.Length);
			if(Sel != AnimacionAleatoria.framesets.Length )
			{
				
				SpriteAnim.spriteContainer=AnimacionAleatoria.framesets[Sel].container;
				SpriteAnim.animationFrameset = AnimacionAleatoria.framesets[Sel].name;
				SpriteAnim.frameIndex = AnimacionAleatoria.framesets[Sel].startFrame;
				Veces = Random.Range(1,NumeroDeVeces[Sel]);
				SpriteAnim.numberOfPlays = Veces;
				SpriteAnim.Play();
				
				if(Sonidos[Sel]!=null)
				{
				AudioDeOrigen.clip = Sonidos[Sel];
				AudioDeOrigen.Play();	
				}
			}
		}
	} // end Update()
} // end AnimacionesAleatorias
