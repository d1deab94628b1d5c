using UnityEngine;
using System.Collections.Generic; // List

/// <summary>
/// Builds an on-screen question menu from LineaC. Each line gets one text sprite under a parent
/// tagged "Finish", plus a background mesh sized to the shown lines. Clicking a line plays its
/// conversation, which later calls VolverAlCuestionario or closes the menu.
/// </summary>
public class Cuestionario : MonoBehaviour
{
	
	// Declaración pública de cada línea de cuestionario La gestión de la superior es la inferior obligatoriamente.
	// Ej. Preguntas sobre los objetos hay que crear una ListaTextosPDA una ListaObjetosPDA la misma cadena en ListaObjetosPDAOk
	// La misma cadena en lista TextosPDAOk
	[UnityEngine.SerializeField]
	public GameObject[] ObjetosPDA;
	[UnityEngine.SerializeField]
	public GameObject[] TextosPDA;
	[UnityEngine.SerializeField]
	public GameObject[] ObjetosPDAOk;
	[UnityEngine.SerializeField]
	public GameObject[] TextosPDAOk;
	// Objeto Relacionado con funciones de volver atrás
	[UnityEngine.SerializeField]
	public GameObject Volver;
	// Padre del objeto Cuestionario que debe activarse en separate
	public GameObject Padre;
	[UnityEngine.SerializeField]
	public List <string> ListaObjetosPDA = new List<string>();
	[UnityEngine.SerializeField]
	public List <string> ListaTextosPDA = new List<string>();
	[UnityEngine.SerializeField]
	public List <GameObject> ListaObjetosPDAOk = new List<GameObject>();
	[UnityEngine.SerializeField]
	public List <GameObject> ListaTextosPDAOk = new List<GameObject>();
	// Lista de Líneas que componen el cuestionario en el setting
	public Cuestionario.LineaCuestionario a;
	public List <LineaCuestionario> LineaC = new List<LineaCuestionario>();
	GameObject[] LineaTexto;
	// Flag que controla el lanzamiento automático de la redirección a nivel cuestionario superior
	bool continua = false;
	// Flag que controla la carga correcta de los textos dinámicos
	bool volvimos = false;
	// Gameobject que redirige los textos en nivel superior
	GameObject ObjPadre;
	// Gameobject que representa el fondo del cuestionario.
	GameObject ObjBackground;
	
    // Representa una línea de texto del cuestionario
	[System.Serializable]
	public class LineaCuestionario
	{
		public string Texto;
		public GameObject ConversacionGO;
		// El objeto ya se mostro y no volvemos a mostrarlo
		public bool SeMostro;
		// Borra todo el cuestionario.
		public bool BorraAlAcabar;
		public bool VolverNivelAnterior;
		public bool SalirDelCuestionario;
		// Condiciones asociadas a que el texto se debe representar en función de variables de acción
		public bool UsamosVariable;
		public string Variable;
		public int IndiceVariable;
		public bool EstadoVariable;
		// Condiciones asociadas a acciones relacionadas con conversacion (ej. que muestra el banner escuela)
		public GameObject Accion;
		public GameObject padre;
		public GameObject hijo;
    }

    void OnEnable()
    {
        Gestion.objGestion.SendMessage("ClearTextoRaton"); 
		// Clearing continua makes Update rebuild the menu on each activation.
		continua = false;
		// Bloqueamos la pantalla al lanzar cuestionario
		Gestion.EstadoPantalla = 80; 
	}

	void OnDisable()
	{
		// Desbloqueamos la pantalla al salir del cuestionario
		Gestion.EstadoPantalla = 0;
	}
	// Update is called once per frame
	void Update()
	{
		// Esperamos el idioma para poder lanzarlo
		if(continua==false && LanguageManager.PackLoaded)
		{
			// The menu is built only after the language pack is loaded, because line texts come
			// from the translation table.
			continua = true;
			PlayAccion();
			Gestion.EstadoPantalla = 80; 
		}
	}

    // Función que posiciona las líneas en un cuestionario creando los objetos necesarios para ello.
	void PlayAccion()
	{
		bool First = true;
		float firstText = 0.0f;
		float lastText = 0.0f;
		float Separacion = 40.0f;
		// Only a top-level menu, one without Padre, registers as root. Conversacion hides that
		// root when a line closes the questionnaire.
		if(!Padre)
		{
			Gestion.CuestionarioActivoRaiz = gameObject;
		}
		// Posicion Maxima Rama Derecha
		Vector3 posIni = Camera.mainCamera.ViewportToWorldPoint(new Vector3(0.05f,0.42f,0));
		int indiceLinea = 0;
		// Creamos un gameobject padre que unificará todas las líneas
		ObjPadre = new GameObject();
		ObjPadre.name = "Padre";
		ObjPadre.tag = "Finish";
		ObjPadre.transform.position = posIni+new Vector3(0f,0f,500f);
		// Comprobamos la colección de los elementos Asociados a los listados de preguntas por si está en estado NULL abortamos 
		// la rama asociada a esas preguntas
		bool borradoBoton = false;
		// The "PreguntaPor" line is added only when at least one Ok entry is non-null.
		for(int i = 0; i < ListaObjetosPDAOk.Count;i++)
		{
			if(ListaObjetosPDAOk[i] != null)
			{
				borradoBoton = true;
			}
		}
		for(int i = 0; i < ListaTextosPDAOk.Count;i++)
		{
			if(ListaTextosPDAOk[i] != null)
			{
				borradoBoton = true;
			}
		}
		if(borradoBoton && !LineaC.Exists(l => l.Texto == "PreguntaPor"))
		{
			// Creamos la opción de "preguntar por" que implica mostrar la gestión por objetos.
			a = new Cuestionario.LineaCuestionario();
			a.ConversacionGO = gameObject;
			a.Texto = "PreguntaPor";
			a.UsamosVariable = false;
			a.Accion = null;
			a.hijo = null;
			a.padre = gameObject;
			a.SalirDelCuestionario = false;
			a.VolverNivelAnterior = false;
			LineaC.Add(a);
		}
		// Comprobamos que el último objeto de la lista no es un desplazamiento de nivel anterior.
		if(LineaC[LineaC.Count-1].ConversacionGO.tag != "Volver" && Volver != null)
		{
			// Indicamos el objeto asociado al tag volver al final de la lista de la siguiente manera.
			// Buscamos el texto de la conversación para ponerlo en el PDA, hablamos de una parte casi predetermina unos cuantos textos buscados en el Setting
			// Que son obligatorios meter en un volver.
			Volver.tag = "Volver";
			a = new Cuestionario.LineaCuestionario();
			a.ConversacionGO = Volver;
			Conversacion con = Volver.GetComponent<Conversacion>();
			a.Texto = con.Linea[0].Texto;
			AddRegistro(a);
		}
		// LineaTexto is parallel to LineaC by index. Every line gets an object even when hidden,
		// so the indices still match in VolverAlCuestionario.
		LineaTexto = new GameObject[LineaC.Count];
		OTSpriteAtlasCocos2DFnt FontNormal = GameObject.Find("/OT/Containers/Fuente Cuestionario").GetComponent<OTSpriteAtlasCocos2DFnt>();
		OTSpriteAtlasCocos2DFnt FontResalte = GameObject.Find("/OT/Containers/Fuente Seleccion Preguntas").GetComponent<OTSpriteAtlasCocos2DFnt>();
		int indiceConv = 0;
		bool add = false;
		// Buscamos los cuestionaros y establecemos la conversación a relanzar en caso de pulsar sobre el texto
		foreach (Cuestionario.LineaCuestionario li in LineaC) 
		{
			LineaTexto[indiceLinea] = new GameObject();
			LineaTexto[indiceLinea].transform.parent = ObjPadre.transform;
			// Lanza la variable para la cual mira si se activa o no la rama en función de una variable type estado que es asociable en el editor de acciones
			if(li.UsamosVariable  == true)
			{
				// A gated line is shown only if a state with the same name holds the same value.
				// When nothing matches, the line stays hidden.
				add = false;
				// Buscamos en la base de datos de variables y establecemos si adicioamos el objeto
				for(int i = 0;i<Estados._ListaEstados.Count;i++)
				{
					if(Estados._ListaEstados[i].nombre == li.Variable && Estados._ListaEstados[i].valor == li.EstadoVariable)
					{
						// Activamos la rama de cuestionario
						add = true;
					}
				}
			}
			else
			{
				add = true;
			}
			// Comprobamos si tiene que adicionar o no las opciones de cuestionario en función de estado de variable asociado desde acciones
			if(add)
			{
				// Añadimos componente de texto al objeto
				OTTextSprite o = LineaTexto[indiceLinea].AddComponent<OTTextSprite>();
				o.text = " ";
				// Shown lines are placed 40 units above posIni and then 65 lower each time: 40,
				// -25, -90. Hidden lines take no slot.
				LineaTexto[indiceLinea].transform.position = posIni+Vector3.up*Separacion;
				if(First)
				{
					firstText = Separacion;
					First = false;
				}
				else
				{
					lastText = Separacion;
				}
			    LineaTexto[indiceLinea].tag = "LineaCuestionario";
				//Añadimos comportamientos
				o.registerInput = true;
				o.wordWrap = 1450;
				o.size = new Vector2(0.8f,0.85f);
				o.pivot=OTObject.Pivot.Left;
				o.depth=-200;
				o.tintColor = Color.white;
				Separacion = Separacion-65f;
				pulsoPregunta pull = LineaTexto[indiceLinea].AddComponent<pulsoPregunta>();
				pull.FuenteNormal = FontNormal;
				pull.FuenteResalte = FontResalte;
				pull.ConversacionPlay = li.ConversacionGO;
				pull.CuestionarioOrigen = gameObject.GetComponent<Cuestionario>();
				// indiceConv counts hidden lines too, so it matches the LineaC index passed back
				// to ConversacionEjecutada.
				pull.indiceConversacion = indiceConv;
				// Calculamos si el texto dice algo de pregunta por para añadirlo
				// Comprobamos si es un final de conversación y no tiene audio
				// Además borramos los items activos de cuestionario de nivel superior
				Conversacion cv = li.ConversacionGO.GetComponent<Conversacion>();
				if(cv)
				{
					// El padre de todo cuestionario.
				  	cv.padre = Padre;
					//El hijo de la ventana actual
					cv.hijo = li.hijo;
					cv.Cierro = li.SalirDelCuestionario;
					// CuestionarioBase debe ser el padre actual
					cv.CuestionarioBase = gameObject;
					// Control de bajar de nivel en Cuestionario
					cv.BajarNivel = li.VolverNivelAnterior;
					// Controlamos los posibles eventos no triviales para el sistema de volver a pintar el cuestionario
					// El gameobjet lanzará el evento si lo hubiese al final del setting
					if(li.Accion)
					{
						cv.AccionEvento = li.Accion;
					}
				}
				// Ocultamos todas las líneas del cuestionario que se han mostrado hasta el momento
				li.SeMostro = false;
				if(li.Texto == "PreguntaPor")
				{
					o.text = "Preguntar por";
					LineaTexto[indiceLinea].tag = "PreguntaPor";
					if(cv)
					{
						// "Preguntar por" always closes the menu. The closing path never reads the
						// Cuestionario component, so pointing at ObjPadre is enough.
						cv.Cierro = true;
						cv.CuestionarioBase = ObjPadre;
					}
				}
				else
				{
					// Buscamos el texto y mostramos la conversación activa hasta que no escuchamos todas no mostramos el resto.
					if(cv.Linea.Count>0)
					{
						// This uses the same translation-key rule as Conversacion, so the first
						// line needs an Audio. Pause tags are stripped for the menu text.
						string nombreAudio = cv.Linea[0].Audio.name.Split(new string[]{" "},System.StringSplitOptions.None)[0];
						int indiceAudio = Gestion.ListaAudioClips.IndexOf(nombreAudio);
						o.text = limpiaCadena(Gestion.ListaAudioTraduccion[indiceAudio]);
					}
					else
					{
						o.text = "No hay texto";
					}
                }
				o.spriteContainer = FontNormal;
			}
			indiceLinea++;
			indiceConv++;
		}
		
		// ADD OBJETO Matriz
		// Creamos un objeto en pantalla que haga las veces de cuadro de texto de fondo para el panel de pistas
		ObjBackground = new GameObject();
		ObjBackground.name = "FondoTexto";
		ObjBackground.tag = "Finish";
		ObjBackground.transform.parent = ObjPadre.transform;
		ObjBackground.transform.position = posIni+new Vector3(220f,10f,380f);
		ObjBackground.transform.Rotate(180f,0f,0f);
        // Change translation deponding on the size of the object on OT
        // El texto no está centrado con lo que necesito corregir la posición.
        ObjBackground.transform.position = ObjBackground.transform.position + Vector3.up*((firstText+lastText)/2+10f)+Vector3.right*390f;
		MeshFilter meshFilter = ObjBackground.AddComponent<MeshFilter>();
		// CreateMesh spans minus width to plus width, so these are half sizes. After 3 shown lines
		// Separacion is -155, giving a half-height of (155+40)/2+75 = 172.5.
		meshFilter.mesh = CreateMesh(655f, (-Separacion+40f)/2+75);
		ObjBackground.AddComponent<MeshRenderer>();
		ObjBackground.renderer.material = Resources.Load("BackgroundDialog",typeof(Material)) as Material;
		Gestion.EstadoPantalla = 80; 
	}
	
	public void BorraConversaciones()
	{
		// Only the generated objects are destroyed; LineaC is kept.
		Destroy(ObjPadre);
		Destroy(ObjBackground);
	}
	
	public void OcultaCuestionario()
	{
		// Items are hidden, not destroyed, so VolverAlCuestionario can show them again.
		ObjBackground.active = false;
		for (int i = 0; i < LineaTexto.Length;i++)
		{
			LineaTexto[i].active = false;
		}
	}
	
	public void ConversacionEjecutada(int indice)
	{
		LineaC[indice].SeMostro = true;
	}
	public void VolverAlCuestionario()
	{
		// Una vez acaba una conversación, desactivamos el objeto actual y mostramos el cuestionario correspondiente
        Gestion.EstadoPantalla = 80;
		// Volvimos desde conversación activamos flag
		volvimos = true;
		// Activamos el cuadro del cuestionario desde setting ya que esta desactivado
		ObjBackground.active = true;
		// lineasVisibles counts the lines left visible. When none remain, the menu destroys its
		// items and disables itself.
		int lineasVisibles = 0;
		// Activamos solo los textos que podemos y debemos escuchar
		for(int i = 0; i <LineaTexto.Length;i++)
		{
			Debug.Log("Voy a ver si activo la linea "+LineaC[i].Texto+LineaC[i].UsamosVariable+LineaC[i].BorraAlAcabar+LineaC[i].SeMostro);
			// Desactivamos las conversaciones
			if(LineaC[i].ConversacionGO.active==true && LineaC[i].ConversacionGO != gameObject)
			{
				LineaC[i].ConversacionGO.SetActiveRecursively(false);
			}
			// Elegimos si el texto se muestra o no en función de la variable type estado
			if(LineaC[i].UsamosVariable)
			{
				// Here the state is looked up by IndiceVariable, while PlayAccion matches it by
				// name. Both must refer to the same state.
				if(Estados._ListaEstados[LineaC[i].IndiceVariable].valor == LineaC[i].EstadoVariable)
				{
					// Mostramos el texto solo si es textos que no nos marcaron para borrar o los que nos marcaron que estan por mostrar.
					if(LineaC[i].BorraAlAcabar==false || LineaC[i].SeMostro==false)
					{
						if(LineaTexto[i])
						{
							LineaTexto[i].active = true;
						}
						lineasVisibles++;
					}
				}
			}
			else
			{
				// Mostramos el texto solo si es textos que no nos marcaron para borrar o los que nos marcaron que estan por mostrar.
				if(LineaC[i].BorraAlAcabar==false || LineaC[i].SeMostro==false)
				{
					if(LineaTexto[i])
					{
						LineaTexto[i].active = true;
						Debug.Log("Activo-> "+LineaC[i].Texto+LineaTexto[i].name);
					}
					lineasVisibles++;
				}
			}
		}
		if(lineasVisibles==0)
		{
			Destroy(ObjPadre);
			gameObject.active = false;
			return;
	    }
		Gestion.EstadoPantalla = 80; 
	}
	private string limpiaCadena(string cadena)
	{
		// This keeps the text chunks and drops the pause tags. "Hola<p1.5>adios<p2>" becomes
		// "Holaadios", and text without tags is returned unchanged.
		string[] lineaTextosYPausas = cadena.Split(new char[] { '<', '>' });
		string Linea = string.Empty;
		if(lineaTextosYPausas.Length>1)
		{
			for(int i = 0;i<lineaTextosYPausas.Length;i=i+2)
			{
				Linea = Linea + lineaTextosYPausas[i];
			}
		}
		if(lineaTextosYPausas.Length==1)
		{
			Linea = cadena;
		}
		return Linea;
	}

	public void AddRegistro(Cuestionario.LineaCuestionario lc)
	{
	    LineaC.Add(lc);
	}
	public void MoveUp(int indice)
	{
	    if (indice > 0 && indice < LineaC.Count)
	    {
	        Cuestionario.LineaCuestionario obj = LineaC[indice];
	        LineaC.RemoveAt(indice);
	        LineaC.Insert(indice - 1, obj);
	    }
	}
	public void MoveDown(int indice)
	{
	    if (indice >= 0 && indice < LineaC.Count - 1)
	    {
	        Cuestionario.LineaCuestionario obj = LineaC[indice];
	        LineaC.RemoveAt(indice);
	        LineaC.Insert(indice + 1, obj);
	    }
	}
	public void BorraRegistro(int IndiceBorraLinea)
    {
        // Removing a line also destroys its conversation object immediately.
        DestroyImmediate(LineaC[IndiceBorraLinea].ConversacionGO);
		LineaC.RemoveAt(IndiceBorraLinea);
    }
	// add a mesh programatically:
	Mesh CreateMesh(float width, float height)
	{
		
		Mesh m = new Mesh();
		m.name = "ScriptedMesh";
		// Quad at z 10; triangles 0-1-2 and 0-2-3 cover it.
		m.vertices = new Vector3[] {
			new Vector3(-width, -height, 10),
			new Vector3(width, -height, 10),
			new Vector3(width, height, 10),
			new Vector3(-width, height, 10)
		};
		
		// The UVs swap the texture axes on the quad: u runs up it and v runs across it.
		m.uv = new Vector2[] {
			new Vector2 (0, 0),
			new Vector2 (0, 1),
			new Vector2(1, 1),
			new Vector2 (1, 0)
		};
		m.triangles = new int[] { 0, 1, 2, 0, 2, 3};
		m.RecalculateNormals();
		
		return m;
	}
}
