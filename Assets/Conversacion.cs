using UnityEngine;
using System.Collections;
using System.Collections.Generic; // List

/// <summary>
/// Plays the lines in Linea one at a time. The next line starts only when both the audio and the
/// timed subtitle chunks of the current one have finished. After the last line it fires the end
/// event, then either hands over to a child conversation or returns to the questionnaire, and
/// finally disables itself.
/// </summary>
public class Conversacion : MonoBehaviour {
	
	// Declaración pública de cada línea de conversación (personaje, texto en pantalla, audio oido)
	[System.Serializable] //Le da la tipicidad de Serializable para poder sea una array serializable
	public class  LineaConversacion
	{
	    public Actores IdActor;
	    public string Texto;
	    public AudioClip Audio;
	}
	
	// Declaración de variables y objetos
	AudioSource AudioPersonaje;
	GameObject gestionAudioPersonaje;
	public Conversacion.LineaConversacion a;
	public List <LineaConversacion> Linea = new List<LineaConversacion>();
	List<string> cadDesc = new List<string>();
	List<float> cadDescPausas = new List<float>();
	bool PlayConv = false;
	bool UltimaFrase = false;
	int l = 0;
	OTTextSprite SpriteTexto;
	bool acabePonerTexto = true;
	public GameObject CuestionarioBase;
	public GameObject padre;
	public GameObject hijo;
	public bool ActivoHijo = false;
	public bool BajarNivel = false;
	public bool ActivoEvento = false;
	public GameObject AccionEvento;
	public bool Cierro = false;
	public bool FinAccion = false;
	public bool FinConversacion = false;
	public bool Off = false;
	public bool m_RandomText = false;
	public bool m_DesbloqueaPantalla = false;
	
	void Awake()
	{
		
	}
	/// <summary>
	/// PlayAccion runs first so the audio source and subtitle box exist before Update reads them.
	/// The screen is locked with state 100 only when m_DesbloqueaPantalla is false.
	/// </summary>
	void OnEnable()
	{
		PlayAccion();
		if(!m_DesbloqueaPantalla)
		{
			// Bloqueamos la pantalla al lanzar conversación
			Gestion.EstadoPantalla = 100; 
		}
	}
	
	/// <summary>
	/// Resetting every flag here is what lets the same object be enabled again and replay from the
	/// first line.
	/// </summary>
	void OnDisable()
	{
		if(AudioPersonaje)
		{
		 	AudioPersonaje.Stop();
		}
		if(SpriteTexto)
		{
			if(!m_DesbloqueaPantalla)
			{
				// Borramos el texto
				SpriteTexto.text=string.Empty;
			}
		}
		// Destruimos el objeto que permite reproducir los audios
		Destroy(gestionAudioPersonaje);
		// Reset flags
		PlayConv = false;
		UltimaFrase = false;
		l = 0;
		ActivoHijo = false;
		BajarNivel = false;
		ActivoEvento = false;
		Cierro = false;
		FinAccion = false;
		FinConversacion = false;
	}

	// Función de comodidad a la hora de programar
	public void Guarda()
	{
	}
	
	// Función usada para arrancar la conversación
	public void PlayAccion()
	{
		// A new holder object is created on every activation and destroyed in OnDisable, so each
		// run owns one AudioSource.
		gestionAudioPersonaje = new GameObject();
		AudioPersonaje = gestionAudioPersonaje.AddComponent<AudioSource>();
		l = 0;
		PlayConv = true;
		acabePonerTexto = true;
		UltimaFrase= false;
		ActivoHijo = false;
		SpriteTexto = Gestion._TextoDialogoBase.GetComponent<OTTextSprite>();
		// Posicionamos el contenedor de textos en su sitio
		SpriteTexto.text = string.Empty;
		Gestion._TextoDialogoBase.transform.position = Camera.mainCamera.ViewportToWorldPoint(new Vector3(0.13f,0.9f,0));
	}

	/// <summary>
	/// Splitting on '&lt;' and '&gt;' alternates text and pause tokens.
	/// "Hola&lt;p1.5&gt;adios&lt;p2&gt;" gives the texts "Hola" and "adios" with pauses 1.5 and 2.
	/// The first character of each pause token is dropped before parsing, and every text chunk must
	/// be followed by a pause tag. A string without tags becomes one chunk with a zero pause.
	/// </summary>
	void descompone(string cadena)
	{
		string[] lineaTextosYPausas = cadena.Split(new char[] { '<', '>' });
		cadDesc.Clear();
		cadDescPausas.Clear();
		if(lineaTextosYPausas.Length>1)
		{
			for(int i = 0;i<lineaTextosYPausas.Length-1;i=i+2)
			{
				cadDesc.Add(lineaTextosYPausas[i]);
				cadDescPausas.Add(float.Parse(lineaTextosYPausas[i+1].Substring(1)));
			}
		}
		if(lineaTextosYPausas.Length==1)
		{
			cadDesc.Add(lineaTextosYPausas[0]);
			cadDescPausas.Add(0.0f);
		}
	}
	
	IEnumerator PonTextos() {
		// While this is false, Update will not start the next line. Setting it to true from
		// outside ends the loop at the next chunk.
		acabePonerTexto = false;
		for(int i = 0; i <cadDesc.Count;i++)
		{
			if(acabePonerTexto)
	        {
	            break;
	        }
			SpriteTexto.text = cadDesc[i];
			Gestion.objGestion.SendMessage("IncrementarVariablesLogro","sociable");
			yield return new WaitForSeconds(cadDescPausas[i]);
		}
		acabePonerTexto = true;
    }
	
	// Update is called once per frame
	void Update () 
	{
		// Escape skips the current line. With the audio and its subtitle chunks stopped and the flag
		// set, the following line starts at once.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			AudioPersonaje.Stop();
			StopAllCoroutines();
			acabePonerTexto = true;
		}
		
		////////////////////////////////////////////////////////////////////////////////////
		/// Sección que describe la reproducción de los audios y los textos
		////////////////////////////////////////////////////////////////////////////////////
		if(PlayConv && AudioPersonaje.isPlaying == false && acabePonerTexto)
		{
			if( m_RandomText )
			{
				// Si la conversación es Aleatoria 
				l = (int)(Random.value*(Linea.Count))%(Linea.Count);
			}
			// The subtitle comes from the translation table, not from Texto. The clip name up to
			// its first space is looked up in ListaAudioClips, and that index selects the entry in
			// ListaAudioTraduccion, so every clip needs an entry there.
			string nombreAudio = Linea[l].Audio.name.Split(new string[]{" "},System.StringSplitOptions.None)[0];
			int indiceAudio = Gestion.ListaAudioClips.IndexOf(nombreAudio);
			this.descompone(Gestion.ListaAudioTraduccion[indiceAudio]);
			AudioPersonaje.clip = Linea[l].Audio;
			AudioPersonaje.Play();
			// Ponemos color al cuadro de texto, en función del personaje que habla.
			for(int i=0;i < Gestion._ListaColoresTextos.Length;i++)
			{
				if(Gestion._ListaColoresTextos[i].Name == Linea[l].IdActor)
				{
					SpriteTexto.gameObject.active = true;
					Gestion._ListaColoresTextos[i].ColorTexto.a = 128;
					SpriteTexto.tintColor = Gestion._ListaColoresTextos[i].ColorTexto;
				}
			}
			if (Off == false)
			{
				// Off suppresses the speaking-actor message. DontRequireReceiver avoids an error
				// when no parent handles it.
				gameObject.SendMessageUpwards("PonActorHablar",Linea[l].IdActor.ToString(),SendMessageOptions.DontRequireReceiver);
			}
			StartCoroutine(PonTextos());
			l = l+1;
			// In random mode only one line is played per activation.
			if( m_RandomText )
			{
				l = Linea.Count;
			}
			if (l == Linea.Count)
			{
				PlayConv = false;
				UltimaFrase = true;
			}
		}
		////////////////////////////////////////////////////////////////////////////////////
		/// Sección que controla la finalización de la conversación
		/// Dependiendo si la conversación es normal o es desde cuestionario NO VUELVE AL Cuestionario
		/// Se debe entonces finalizar la conversación
		////////////////////////////////////////////////////////////////////////////////////
		if(FinConversacion == false)
		{
			// The ending waits for both the audio and the subtitles of the last line.
			if(UltimaFrase && AudioPersonaje.isPlaying == false  && acabePonerTexto)
			{
				if(m_DesbloqueaPantalla==false)
				{
					// Desbloqueo siempre y cuando bloquea pantalla indcie que esta activo el bloqueo de pantalla
					gameObject.SendMessageUpwards("CallarActores", SendMessageOptions.DontRequireReceiver);
				}
				FinConversacion = true;
			}
		}
		else
		{
			/////////////////////////////////////////////////////////////////////////////////
			/// Sección asociada a eventos de final de conversación
			/// Si la conversación tiene un evento asociado al finalizar cuando se acaba
			/// Dispara ese evento.
			/////////////////////////////////////////////////////////////////////////////////
			if(FinAccion == false)
			{
				// The end event is activated once and then polled every frame. The conversation
				// moves on only after the event object deactivates itself.
				if(AccionEvento)
				{
					if(ActivoEvento == false)
					{
						AccionEvento.active = true;
						ActivoEvento = true;
					}
					else
					{
						if(AccionEvento.active == false)
						{
							FinAccion = true;
						}
					}
				}
				else
				{
					FinAccion = true;
				}
			}
			else
			{
				/////////////////////////////////////////////////////////////////////////////////
				/// Sección que comprueba conversaciones con objetos hijo 
				/////////////////////////////////////////////////////////////////////////////////
				if(hijo)
				{
					// With a child set, this object stays enabled and reactivates the child every
					// frame, and the questionnaire return below is skipped.
					hijo.active = true;
				}
				else
				{
					/////////////////////////////////////////////////////////////////////////////////
					/// Sección que restaura los cuestionarios
					/////////////////////////////////////////////////////////////////////////////////
					if(CuestionarioBase)
					{
						Cuestionario cu = CuestionarioBase.GetComponent<Cuestionario>();
						if(Cierro==true)
						{
							if(Gestion.CuestionarioActivoRaiz)
							{
								// Desactivamos los cuestionarios y sus hijos
								Gestion.CuestionarioActivoRaiz.SetActiveRecursively(false);
							}
							// Borramos todos los items del cuestionario que estan agrupados en un gameobject padre
							GameObject[] Borro;
							// Menu items are grouped under objects tagged "Finish", so this
							// removes every menu currently on screen.
							Borro = GameObject.FindGameObjectsWithTag("Finish");
							foreach(GameObject BorroGO in Borro)
							{
								Destroy(BorroGO);
							}
				        }
						else
						{
							// Comprueba si el cuestionario actual hay que eliminarlo y eso me provoca que debemos bajar un nivel 
							// en el cuestionario antes de mandar la posibilidad de elegir otro cuestionario
							if(BajarNivel)
							{
								// This removes the current menu's items and redisplays the parent
								// menu. padre must carry a Cuestionario.
								Cuestionario cp = padre.GetComponent<Cuestionario>();
								cu.BorraConversaciones();
								cp.VolverAlCuestionario();
							}
							else
							{
								// Vuelve al cuestionario activo en función del objeto que tenga relacionado en el individual
								cu.VolverAlCuestionario();
							}
						}
					}
					// Desactivamos la conversación
					gameObject.active = false;
				}
			}
		}
	}
	/// <summary>
	/// Función que permite a la clase Editor añadir linea de texto y audio en modo juego
	/// </summary>
	public void AddRegistro()
	{
	    // Default for a line added from the editor. Its Audio must be set before play, because
	    // Update reads Audio.name.
	    a = new Conversacion.LineaConversacion();
		a.IdActor = Actores.Alicia;
		a.Texto = string.Empty;
	    a.Audio = null;
	    Linea.Add(a);
	}
	public void MoveUp(int indice)
	{
	    // An out-of-range index leaves the list unchanged.
	    if (indice > 0 && indice < Linea.Count)
	    {
	        Conversacion.LineaConversacion obj = Linea[indice];
	        Linea.RemoveAt(indice);
	        Linea.Insert(indice - 1, obj);
	    }
	}
	public void MoveDown(int indice)
	{
	    if (indice >= 0 && indice < Linea.Count - 1)
	    {
	        Conversacion.LineaConversacion obj = Linea[indice];
	        Linea.RemoveAt(indice);
	        Linea.Insert(indice + 1, obj);
	    }
	}
	public void BorraRegistro(int IndiceBorraLinea)
	{
		// An invalid index throws.
		Linea.RemoveAt(IndiceBorraLinea);
	}
}
