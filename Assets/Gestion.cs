/*
 * Runs the game's persistent controller. It is one object kept across scene loads that turns
 * clicks, touches and the Space key into actions on what lies under the pointer, runs bag
 * drag-and-drop, opens and closes menus, and loads, saves and cleans up levels. EstadoPantalla is
 * the state number most of these paths share: 0 after a level loads, 70 with the bag open, 100
 * while the screen is locked and 1000 in a menu. Level changes go through CargaNivel and
 * OnLevelWasLoaded, and save data goes through the Estados component. Achievement counters live in
 * Estados and are checked every five seconds against a native library.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class Gestion : MonoBehaviour {
	
	//Sonidos Slider
	public AudioSource AudioMenu;
	
	private bool dragging;

	/// <summary>
	/// Set to this object in Start so other scripts can reach the controller without holding a
	/// reference; it is null until Start has run.
	/// </summary>
	public static GameObject objGestion;
	//Referencia FaseActual
	public int FaseActual;
	
	[SerializeField]
	public ListaColoresTextos[] ListaColoresTextos;
	/// <summary>
	/// Filled in Start with a new array holding the inspector entries, so putting a different entry
	/// into one array's slot does not change the other array.
	/// </summary>
	public static ListaColoresTextos[] _ListaColoresTextos;
	
		//Estados
	public static string NombreNivelAnteriorCargado;
	public static string NombreNivelActualCargado;
	/// <summary>
	/// Written only by CargaNivel, from the scene about to be left, so OnLevelWasLoaded can compare
	/// it with the scene that arrives.
	/// </summary>
	public static int NivelAnteriorCargado;
	public static int NivelActualCargado;
	public static string NombreFaseActual;
	
	//Bloqueo pantalla
	public static bool bloqueoPantalla = false;
	
	// Cuestionario Actual
	public static List<Color> _ListaSpritesTextos = new List<Color>();
	
	/// <summary>
	/// Shared with other scripts; nothing in this class reads or writes it after initialisation.
	/// </summary>
	public static GameObject CuestionarioActivoRaiz = null;
	
	public static int NumeroIngredientes = 0;
	//INIT
	private bool inicio;
	
	/// <summary>
	/// True from CargaNivel until the next OnLevelWasLoaded. It makes that handler run even when
	/// the same scene index is loaded again.
	/// </summary>
	private bool CargandoNivel;
	
	//PantallaCarga
	public GameObject pantallaCarga;
	public static GameObject _pantallaCarga;
	
	//S.Containers
	private GameObject[] ListaAnimationsBorrar;
	/// <summary>
	/// Tagged objects adopted by the last OnLevelWasLoaded, kept so that LimpiaNivel can destroy
	/// them before the next load. Start sets both to empty arrays, so LimpiaNivel can run before
	/// any level has loaded.
	/// </summary>
	private GameObject[] ListaContainersBorrar;
	
	/// <summary>
	/// When true, Update does not hide the icon bar in screen states of 11 and above.
	/// SetKeepBarraMenu changes it.
	/// </summary>
	private bool m_KeepBarraMenu = false;
	
	//GESTION DE ESTADOS
	private Estados objEstados;
	/// <summary>
	/// ModoMenu is true while the pause menu is up and ModoMenuPrincipal while on the main menu.
	/// Update resolves clicks only when both are false.
	/// </summary>
	public static bool ModoMenu = false;
	public static bool ModoMenuPrincipal = true; // pongo en True para que apague la barra de iconos al inicio.
	public static bool MenuGrabar = false;
	public static bool MenuCargar = false;
	public static string FicheroCarga = "datos";
	
	//Raton
	public static GameObject ObjetoRaton;
	/// <summary>
	/// pulse means this frame has a click to resolve. pulse2 means the click came from releasing
	/// the right button with the bag open. Both are cleared at the top of every Update.
	/// </summary>
	private bool pulse;
	private bool pulse2;
	private GameObject UltimoObjPulsado;
	private Vector3 PosPulsada;
	private Vector3 PosDestino;
	/// <summary>
	/// Update also uses this as a priority. A hit raises it only if its tag's level is higher, so
	/// the top-ranked hit decides the action: 1 waypoints; 10 highlights, NPCs, the dog and
	/// letters; 20 questionnaire lines and Volver; 30 PreguntaPor; 40 PDA texts; 50 PDA objects; 60
	/// bag items.
	/// </summary>
	private int ValorObjPulsado; // 0 ... no toco nada // 1 toco waypoint // 2 toco objeto 
	private GameObject ObjetoPulsado;
	/// <summary>
	/// Position of the item when its drag began. SolteSobre puts the item back here whatever the
	/// drop outcome.
	/// </summary>
	private Vector3 posicionObjetoOriginal;
	/// <summary>
	/// True while the cursor carries the dog picked up from a Perra-tagged object. The next click
	/// is then resolved as a delivery instead of a normal action.
	/// </summary>
	private bool AmbarSeleccionada;
	private PulsoObjBolso AmbarObj;
	
	//TEXTO A PANTALLA
	public bool ConversacionPlay;
	//Fuentes Menu Nomal y Resalte (Se pueden cambiar por prefabs de fuentes
	public OTSpriteAtlasCocos2DFnt _FuenteMenuNormal;
	public OTSpriteAtlasCocos2DFnt _FuenteMenuResalte;
	public static OTSpriteAtlasCocos2DFnt FuenteMenuNormal;
	public static OTSpriteAtlasCocos2DFnt FuenteMenuResalte;
	
	//CUESTIONARIOS
	public OTSpriteAtlasCocos2DFnt _FuenteCuestionario;
	public static OTSpriteAtlasCocos2DFnt FuenteCuestionario;
	
	
	//BOLSO
	public GameObject BolsoObj;
	[SerializeField]
	public ObjetoBolso[] ObjetosBolso;
	public static ObjetoBolso[] _ObjetosBolso;

	
	//Idiomas
	public static Language IdiomaActual;
	
	/// <summary>
	/// Folder under the project assets where language files are kept; LeeTranscripciones loads
	/// through Resources with its own path instead.
	/// </summary>
	public static string LanguagePackDirectory = "/Resources/Languages/";
	/// <summary>
	/// Filled together by LeeTranscripciones, so for a line that parses, entry i of the clip list
	/// pairs with entry i of the translation list.
	/// </summary>
	public static List<string> ListaAudioClips = new List<string>();
	public static List<string> ListaAudioTraduccion = new List<string>();
	
	public GameObject TextoDialogoBase;
	public static GameObject _TextoDialogoBase;
	//Menus
	public GameObject MenuInicio;
	public GameObject MenuPausa;
	public GameObject MenuInstrucciones;
	public GameObject MenuCarga;
	public GameObject MenuIdiomas;
	
	//Fuente Seleccionada General
	public OTContainer FuenteAlicia;
	
	//PDA
	private ActivaPDA scrActivaPDA;
	private OTView scrOTView;
	
	//Anmaciones y Containser
	public GameObject Animaciones;
	public GameObject Contenedores;
	
	//Recuperamos el OT-View
	public OTView Vista;
	public static OTView _Vista;
	
	public Camera CamaraOriginal;
	public Camera CamaraOriginalBackground;
	public GameObject GuiOBJ;
	
	

	
	public OTTextSprite TextoRaton;
	public OTSprite SpriteRaton;
	//IMAGENES DE RATON
	public Texture2D RatonOn;
	public Texture2D RatonOff;
	//Teextura de Ambar
	public Texture2D Perra;
	public Texture2D LetraCogidaC;
	public Texture2D LetraCogidaI;
	public Texture2D LetraCogidaN;
	public Texture2D LetraCogidaO;
	//Texturas Barra Iconos
	public GameObject BarraIconos;
	public GameObject IconoBolso;
	public GameObject IconoSalirMenu;
	
	//**************************
	//** DETECCION CLICK  RAYO *
	//**************************
	
	private RaycastHit[] hits;
    private Ray Rayo;
	
	private Vector2 PosicionVista;
	
	
	//Drag ObjetoRespuesta
	private int EstadoPantallaAnterior;
	
	/// <summary>
	/// Activated whenever a drop or a dog delivery finds no matching interaction.
	/// </summary>
	public GameObject RespuestasDrop;
	public bool NoCombinan;
	
	//Estados
	public static int EstadoPantalla;
	
	/// <summary>
	/// The current level's root object, reparented under this object by OnLevelWasLoaded. The menu
	/// code moves it off to the side and back.
	/// </summary>
	private GameObject NivelObjeto;
	public static GameObject _NivelObjeto;
	
	private Vector3 PosicionCamara;
	
	/// <summary>
	/// isEndOfGame is set by SetEndOfGame and makes ComprobarLogros run its end-of-game checks.
	/// m_SavePartidaAfterPlayedGame makes quitting write the "datos" save once a game has been
	/// continued or started.
	/// </summary>
	private bool isEndOfGame;
	private bool m_SavePartidaAfterPlayedGame = false;
	
	/// <summary>
	/// Item currently being dragged, or null. It lets the Space key close the bag in the middle of
	/// a drag.
	/// </summary>
	private OTObject owner_drag;
	
	//SteamINTEGRATION
	[DllImport("SteamConection")]
	private static extern int Echo(int echo);
	/// <summary>
	/// These imports bind to the native SteamConection library. Calling any of them throws at run
	/// time if the library cannot be loaded.
	/// </summary>
	[DllImport("SteamConection")]
	private static extern void PedirCallbacks();
	[DllImport("SteamConection")]
	private static extern bool PedirLogro(int num);
	[DllImport("SteamConection")]
	private static extern bool PedirInicializacion();
	[DllImport("SteamConection")]
	private static extern void PedirFinalizacion();
	[DllImport("SteamConection")]
	private static extern bool PedirStats();
	/// <summary>
	/// Gates every achievement routine and the read of the launcher resolution file. It starts
	/// true, and nothing in this class changes it.
	/// </summary>
	private bool UsarLogros = true;
	/// <summary>
	/// -10 means the play timer has not started. NuevaPartida sets it to the current time, and from
	/// then on ComprobarLogros adds elapsed seconds to the "rapido" counter.
	/// </summary>
	private float TimeAtStart = -10.0f;
	
	/// <summary>
	/// Unity calls this after each scene load. It adopts the new scene into the persistent
	/// hierarchy: stray cameras are removed, animations and containers are moved under persistent
	/// parents, and objects tagged Borrar are destroyed. The scene's NIVEL root becomes a child of
	/// this object, so it survives later loads until LimpiaNivel destroys it.
	/// </summary>
	private void OnLevelWasLoaded(int level)
	{
		//Cuando carga el nivel
		if (level > 0)
		{
			// Scene index 0 is skipped, and so is reloading the same index as before unless
			// CargaNivel asked for it, since LimpiaNivel has then destroyed the old NIVEL.
			if (level != NivelAnteriorCargado || CargandoNivel)
			{
				// Frees assets that are no longer referenced, such as those of the level
				// LimpiaNivel destroyed before this load.
				Resources.UnloadUnusedAssets();
				ModoMenuPrincipal = false;
				NivelActualCargado = Application.loadedLevel;
				NombreNivelActualCargado = Application.loadedLevelName;
				
				// Stored in fields, not locals, because LimpiaNivel destroys exactly these objects
				// before the next level is loaded.
				ListaAnimationsBorrar = GameObject.FindGameObjectsWithTag("ObjAnimations");
				ListaContainersBorrar = GameObject.FindGameObjectsWithTag("ObjContainers");
				
				GameObject[] ListaWayPointsBorrar = GameObject.FindGameObjectsWithTag("Borrar");
				
				// A scene may bring its own cameras. Only the two kept alive in Awake with
				// DontDestroyOnLoad survive this loop.
				Camera[] cams = UnityEngine.Object.FindObjectsOfType(typeof(Camera)) as Camera[];
				foreach (Camera cam in cams)
				{
					if ((cam != CamaraOriginal) && (cam != CamaraOriginalBackground))
					{
						Destroy(cam.gameObject);
					}
				}
				
				
				
				for (int i = 0; i < ListaAnimationsBorrar.Length; i++)
				{
					ListaAnimationsBorrar[i].transform.parent = Animaciones.transform;
				}
				
				for (int i = 0; i < ListaContainersBorrar.Length; i++)
				{
					ListaContainersBorrar[i].transform.parent = Contenedores.transform;
				}
				
				for (int i = 0; i < ListaWayPointsBorrar.Length; i++)
				{
					Destroy(ListaWayPointsBorrar[i]);
				}


				CargandoNivel = false;
				
				EstadoPantalla = 0;
				
				// Every scene above index 0 that reaches here needs a root object named NIVEL.
				// Without one, the next line throws and the rest of this setup, including the
				// autosave, does not run.
				NivelObjeto = GameObject.Find("/NIVEL");
				_NivelObjeto = NivelObjeto;
				NivelObjeto.transform.parent = this.gameObject.transform;
				
				// ConfigVista is optional. Without it, the view keeps its bounds, resolution and
				// position from the previous level.
				ConfigVista cf = NivelObjeto.GetComponent<ConfigVista>();
				
				if (cf != null)
				{
					Vista.worldBounds = cf.WorldView;
					Vista.pixelPerfectResolution = cf.PixelPerfect;
					Vista.position = cf.PosicionView;
				}
				
				ModoMenu = false;
				ModoMenuPrincipal = false;
				
				//Activamos la Barra de Iconos Abajo a la derecha
				BarraIconos.SetActiveRecursively(true);
				
				// Every processed level load autosaves the game state to "datos".
				objEstados.SalvaFichero("datos");
			}
		}
	}
	
	/// <summary>
	/// Keeps this object, the main camera and the view's root object alive across loads, opens the
	/// achievement connection and applies the launcher's fullscreen choice. If the fullscreen file
	/// is missing, the exception is swallowed and the resolution is left unchanged.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		DontDestroyOnLoad(CamaraOriginal.gameObject);
		DontDestroyOnLoad(Vista.transform.root.gameObject);
		LogrosInicializacion();
		try
		{
			CargaResolucionDeLauncher();
		}
		catch (FileNotFoundException ex)
		{
			//Fichero no encontrado!!!!
		}
		
		
		ApagarRaton();
	}
	
	/// <summary>
	/// Closes the native achievement connection, then saves "datos" only if ContinuarNivel or
	/// NuevaPartida ran in this session.
	/// </summary>
	void OnApplicationQuit()
	{
		LogrosFinalizacion();
		if (m_SavePartidaAfterPlayedGame)
		{
			objEstados.SalvaFichero("datos");
		}
	}
	
	/// <summary>
	/// Runs once for this persistent object. It loads the "datos" save, copies inspector values
	/// into statics for other scripts, restores bag flags, wires the drag callbacks, reads the
	/// transcripts for the current language and starts in the menu state. The achievement loop is
	/// started last.
	/// </summary>
	void Start()
	{
		objGestion = this.gameObject;
		
		//Registrar El objEstados 
		objEstados = this.gameObject.GetComponent<Estados>();
		// Must run before the bag loop below, which reads Estados._ListaBolso as filled by this
		// call.
		objEstados.LeeFichero("datos", false);
		
		//Init Vars
		ListaAnimationsBorrar = new GameObject[0];
		ListaContainersBorrar = new GameObject[0];
		
		_TextoDialogoBase = TextoDialogoBase;
		
		FuenteCuestionario = _FuenteCuestionario;
		
		_Vista = Vista;
		
		_pantallaCarga = pantallaCarga;
		
		_ObjetosBolso = new ObjetoBolso[ObjetosBolso.Length];
		ObjetosBolso.CopyTo(_ObjetosBolso,0);
		
		// Items are matched by NombreObjeto. A saved entry with no matching item is ignored, and
		// when a name repeats in the save, the last entry wins.
		for (int i = 0; i < ObjetosBolso.Length; i++)
		{
			//CARGAR OBJETOS DEL ESTADO DE BOLSO
			//Coger cada elemnto del bolso y buscar en 
			//el array _ListaBolso por el nombre objeto, 
			//luego asignarle el mismo valor al objeto del bolso
			//DEL gameObject
			for (int x = 0; x < Estados._ListaBolso.Count; x++)
			{
				if(Estados._ListaBolso[x].nombre == ObjetosBolso[i].NombreObjeto)
				{
					ObjetosBolso[i].Activo = Estados._ListaBolso[x].valor;
				}
			}
			// Every bag item needs an OTSprite. Its drag start, drop and exit events are sent to
			// EmpiezoDrag, SolteSobre and SaliDelBolso.
			OTSprite sprite = ObjetosBolso[i].Objeto.GetComponent<OTSprite>();
			sprite.onDragEnd = SolteSobre;
			sprite.onDragStart = EmpiezoDrag;
			sprite.onExit = SaliDelBolso;
			
		}
		
		_ListaColoresTextos = new ListaColoresTextos[this.ListaColoresTextos.Length];
		this.ListaColoresTextos.CopyTo(_ListaColoresTextos,0);
		
		FuenteMenuNormal = _FuenteMenuNormal;
		FuenteMenuResalte = _FuenteMenuResalte;
		
		// Outside the editor the system cursor is hidden, and SpriteRaton, moved every Update,
		// acts as the cursor.
		if (!Application.isEditor)
		{
		Screen.showCursor = false;
		}

		
		
		inicio = true;
		
		scrActivaPDA = this.gameObject.GetComponent<ActivaPDA>();
		
		// Replaces the inspector references with the objects at these fixed paths, which
		// OnLevelWasLoaded uses as parents.
		Animaciones = GameObject.Find("/OT/Animations");
		Contenedores = GameObject.Find("/OT/Containers");

		CargandoNivel = false;
		
		FaseActual = Application.loadedLevel;
		
		LeeTranscripciones();


		// Starts in the menu state. In this state clicks trigger no scene action and the icon bar
		// is hidden, until a level load sets 0.
		EstadoPantalla = 1000;
		
		// A level name left by KGStartGameFromLevel starts a new game in that scene. The name is
		// cleared either way, so it is used at most once.
		if (m_KGStartGameLevelNameFromLevel != string.Empty)
		{
			NuevaPartidaDesdeEscena(m_KGStartGameLevelNameFromLevel);
		}
		m_KGStartGameLevelNameFromLevel = string.Empty;


		StartCoroutine(ComprobarLogros());
	}
	/// <summary>
	/// Static so it survives the scene load that KGStartGameFromLevel starts. Only Start reads it,
	/// so it takes effect only in a Gestion instance that starts after that call.
	/// </summary>
	private static string m_KGStartGameLevelNameFromLevel = string.Empty;
	public static void KGStartGameFromLevel(string LevelName)
	{
		m_KGStartGameLevelNameFromLevel = LevelName;
		Application.LoadLevel("MENU_INICIO");
	}
	private void PulsoBotonBolso()
	{
		scrActivaPDA.AbreBolso();
	}
	
	private void PulsoBotonMenu()
	{
		//Apagamos la barra de iconos
		BarraIconos.SetActiveRecursively(false);
		
		ActivaMenu();
	}
	
	public void ActivaMenu()
	{		
		IrAlMenu();
	}
	
	/// <summary>
	/// An empty text clears the label and resets the cursor. A non-empty text is translated through
	/// LanguageManager and placed 10 units right of and 25 below the mouse in world space. Each
	/// such call adds one to the "observador" counter. Everything after the clear is skipped unless
	/// deboIluminar allows it, that is, in state 0 with no dog or letter on the cursor.
	/// </summary>
	public void PonToolTip(string textoToolTip)
	{
		if (textoToolTip == string.Empty)
		{
			TextoRaton.text = string.Empty;
			if (deboIluminar()) ApagarRaton();
		}
		if (deboIluminar())
		{
			TextoRaton.position = OT.view.mouseWorldPosition + Vector2.up * -25f + Vector2.right * 10f;
			if (textoToolTip == string.Empty)
			{
				TextoRaton.text = string.Empty;
			}
			else
			{
				TextoRaton.text = LanguageManager.GetText(textoToolTip);
				
				IncrementarVariablesLogro("observador");
			}
		}
	}
	
	
	//AQUI LOS MENUS ESTADOS
	//VER BARRA ICONOS
	//NORMAL 1
	//MENU 10
	//CARGANDO 100
	
	void Update()
	{
		// The lock check comes before the bag check, so an open bag (70) wins over a lock (100) in
		// the same frame. Both are re-applied every frame, and nothing here restores the previous
		// state when they end.
		if (bloqueoPantalla)
		{
			EstadoPantalla = 100;
		}
		if (BolsoObj.active ==  true)
		{
			EstadoPantalla = 70;
		}
		
		pulse = false;
		pulse2 = false;
		
		//Deteccion de Click y por lo tanto de RAYO
		
		if (Input.touchCount > 0)
		{
			// Only the first touch starts a click, and only in the frame it begins.
			if (Input.touches[0].phase == TouchPhase.Began)
			{
				pulse = true;
				PosPulsada = Input.touches[0].position;
				PosDestino = OT.view.fingerWorldPosition;
			}
		}
		
		SpriteRaton.position = OT.view.fingerWorldPosition;
		
		
        if (Input.GetMouseButtonDown(0))
        {
			pulse = true;
			PosPulsada = Input.mousePosition;
			PosDestino = OT.view.mouseWorldPosition;
		}
		// A right-button release counts only with the bag open, and it also sets pulse2, which
		// enables the use-on-Alicia path for bag items.
		if (Input.GetMouseButtonUp(1))
		{
			if (EstadoPantalla == 70)
			{
				pulse = true;
				pulse2 = true;
				PosPulsada = Input.mousePosition;
				PosDestino = OT.view.mouseWorldPosition;
			}
		}
		// In normal play Space opens the bag. In state 70 it closes the bag, through SaliDelBolso
		// when a drag is in progress so the dragged item stays visible.
		if (Input.GetKeyUp(KeyCode.Space))
		{
			if ((EstadoPantalla == 0) || (EstadoPantalla == 70))
			{
				if (EstadoPantalla == 0)
				{
					SwapIconoBolso(false);
					PlayAudioEffect("Blep");
					PonToolTip(string.Empty);
					ApagarRaton();
					BroadcastMessage("AbreBolso");					
				}
				else if (EstadoPantalla == 70)
				{
					PlayAudioEffect("Blop");
					if (owner_drag != null)
					{
						SaliDelBolso(owner_drag, true);
					}
					else
					{
						BroadcastMessage("AbreBolso");
					}
				}
			}
		}
		
		// The mouse position is applied last in the frame, so it wins over the touch position set
		// earlier.
		SpriteRaton.position = OT.view.mouseWorldPosition;
		
		if (!ModoMenuPrincipal)
		{
			if (!ModoMenu)
			{
				// The icon bar shows in states below 11 and in the bag state. In any other state
				// it hides, unless SetKeepBarraMenu asked to keep it.
				if ((EstadoPantalla < 11) || (EstadoPantalla == 70))
				{
					BarraIconos.SetActiveRecursively(true);
				}
				else
				{
                    if (!m_KeepBarraMenu)
                    {
	    				BarraIconos.SetActiveRecursively(false);
                    }
				}
				if (pulse)
				{
					//*******************************
					//Si el LEFT BUTTON ha sido PULSADO
					// pulse y pulse2 son para el drag and drop
					Rayo = Camera.main.ScreenPointToRay(PosPulsada);
					
					// All hits along the ray are examined. Physics.RaycastAll does not sort them
					// by distance, so the priority values, not nearness, pick the target.
					hits = Physics.RaycastAll(Rayo, 10000);
					ValorObjPulsado = 0;
					
					
					
					if(hits.Length > 0)
					{
						// A break inside the switch only leaves the switch. The foreach stops
						// early only for BotonMenu and BotonBolso.
						foreach(RaycastHit individualHit in hits)
						{
							//Usamos Break para que no siga detectado colision con otros objetos.
							if (!BolsoObj.active)
							{
								// The menu button is ignored while the bag is open.
								if (individualHit.collider.gameObject.name == "BotonMenu")
								{
									IrAlMenu();
									break;
								}
							}
							if (individualHit.collider.gameObject.name == "BotonBolso")
							{
								if (EstadoPantalla == 0)
								{
									SwapIconoBolso(false);
									PlayAudioEffect("Blep");
									PonToolTip(string.Empty);
									ApagarRaton();
								}
								if (EstadoPantalla == 70)
								{
									PlayAudioEffect("Blop");
								}
								scrActivaPDA.AbreBolso();
								break;
							}
							switch (individualHit.collider.gameObject.tag)
							{
								case "WayPoints":
								{
                                        // si es waypoints
                                        if (ValorObjPulsado < 1)
                                        {
                                            ValorObjPulsado = 1;
                                            UltimoObjPulsado = individualHit.collider.gameObject;
                                        }
                                        break;
								}
								//Nuevo de Bolso
								case "ItemBolso":
								{
									// A right click on a bag item looks for an interaction aimed
									// at Alicia. If that interaction's cutscene object exists in
									// the scene, its first child is activated and the bag is
									// closed with all its items.
									if (ValorObjPulsado < 60)
									{
										ValorObjPulsado = 60;
										UltimoObjPulsado = individualHit.collider.gameObject;
										if ((UltimoObjPulsado != null) && pulse2)
										{
											PulsoObjBolso tempObjBolso = UltimoObjPulsado.GetComponent<PulsoObjBolso>();
											for (int i = 0; i < tempObjBolso.ListaInteracciones.Length; i++)
											{
												if (tempObjBolso.ListaInteracciones[i].ObjDestinoNombre == "Alicia")
												{
													GameObject CutScene = GameObject.Find(tempObjBolso.ListaInteracciones[i].CutScene);
													if (CutScene)
													{
														CutScene.transform.GetChild(0).gameObject.active = true;
																			
														//Apagamos el marco bolso
														scrActivaPDA.MarcaBolsoOff();
														PlayAudioEffect("Blop");
														
														BolsoObj.active = false;
														UltimoObjPulsado.gameObject.active = false;
														for (int j = 0; j < ObjetosBolso.Length; j++)
														{
															ObjetosBolso[j].Objeto.active = false;
														}
													}
												}
											}
										}
									}
									break;
								}
								//FIN Nuevo de Bolso
								case "Resaltes":
								{
									// A highlight also replaces a 10 held by an NPC, so it wins in
									// either hit order. With NPC then Resaltes, the value ends on
									// the highlight. With Resaltes then NPC, the highlight stays,
									// because the NPC case needs a value below 10.
									if ((ValorObjPulsado < 10) || ((ValorObjPulsado == 10) && ((UltimoObjPulsado == null) || ((UltimoObjPulsado != null) && (UltimoObjPulsado.tag == "NPC")))))
									{
										ValorObjPulsado = 10;
										UltimoObjPulsado = individualHit.collider.gameObject;
									}
									
									break;
								}
								
								case "NPC":
								{
									if (ValorObjPulsado < 10)
									{
										ValorObjPulsado = 10;
										UltimoObjPulsado = individualHit.collider.gameObject;
									}
									break;
								}
								case "LineaCuestionario":
								{
									if (ValorObjPulsado < 20)
									{
										ValorObjPulsado = 20;
										UltimoObjPulsado = individualHit.collider.gameObject;
									}
									break;
								}
								case "Volver":
								{
									if (ValorObjPulsado < 20)
									{
										ValorObjPulsado = 20;
										UltimoObjPulsado = individualHit.collider.gameObject;
									}
									break;
								}
								case "PreguntaPor":
								{
									if (ValorObjPulsado < 30)
									{
										ValorObjPulsado = 30;
										UltimoObjPulsado = individualHit.collider.gameObject;
									}
									break;
								}
								case "TextosPDA":
								{
									
									if (ValorObjPulsado < 40)
									{
										ValorObjPulsado = 40;
										UltimoObjPulsado = individualHit.collider.gameObject;
									}
									break;
								}
								case "ObjetosPDA":
								{
									
									if (ValorObjPulsado < 50)
									{
										ValorObjPulsado = 50;
										UltimoObjPulsado = individualHit.collider.gameObject;
									}
									break;
								}
								
								case "Perra":
								{
									// Clearing pulse keeps the delivery branch below from running
									// in this same frame, so the dog is delivered on the next
									// click.
									if ((ValorObjPulsado < 10) && (EstadoPantalla == 0))
									{
										ValorObjPulsado = 10;
										AmbarSeleccionada = true;
										SpriteRaton.image = Perra;
										pulse = false;
									}
									break;
								}
								case "LetraC":
								case "LetraI":
								case "LetraN":
								case "LetraO":
								case "LetraOut":
								{
									// Works only in normal play. The cursor shows the picked
									// letter, and LetraOut restores the plain cursor. The hit then
									// competes at level 10 under the same rule as a highlight.
									if ((ValorObjPulsado < 10) && (EstadoPantalla == 0))
									{
										if ((individualHit.collider.gameObject.tag == "LetraC"))
										{
											SpriteRaton.image = LetraCogidaC;
										}
										if ((individualHit.collider.gameObject.tag == "LetraI"))
										{
											SpriteRaton.image = LetraCogidaI;
										}
										if ((individualHit.collider.gameObject.tag == "LetraN"))
										{
											SpriteRaton.image = LetraCogidaN;
										}
										if ((individualHit.collider.gameObject.tag == "LetraO"))
										{
											SpriteRaton.image = LetraCogidaO;
										}
										if ((individualHit.collider.gameObject.tag == "LetraOut"))
										{
											SpriteRaton.image = RatonOff;
										}
										
										if ((ValorObjPulsado < 10) || ((ValorObjPulsado == 10) && ((UltimoObjPulsado == null) || ((UltimoObjPulsado != null) && (UltimoObjPulsado.tag == "NPC")))))
										{
											ValorObjPulsado = 10;
											UltimoObjPulsado = individualHit.collider.gameObject;
										}
									}
									break;
								}
							}
						}
					}
					else // HITS = 0
					{
						// A click on empty space in normal play asks listeners to walk the player.
						// No receiver is required.
						if (!AmbarSeleccionada)
						{
							if (EstadoPantalla == 0)
							{
								BroadcastMessage("EjecutaMoverConDedos",SendMessageOptions.DontRequireReceiver);
							}
						}
					}

					//***********************
					//**COMPROBACION AMBAR***
					//***********************
					if (!AmbarSeleccionada)
					{
						// Value 60 is not dispatched here, because bag items act through the drag
						// callbacks or the right-click path. Waypoints walk the player in states
						// below 11, level 10 needs state 0, and 20 to 50 send Ejecuta in any state
						// below 100.
						if (ValorObjPulsado > 0)
						{
							if (EstadoPantalla < 100)
							{
								if ((ValorObjPulsado == 1) && (EstadoPantalla < 11))
								{
	                                // llamar a moveto -> quiere decir que hay que llamar a MoverConDedos
	                                BroadcastMessage("EjecutaMoverConDedos");
								}
								
								if ((ValorObjPulsado == 10) && (EstadoPantalla == 0)) 
								{
									UltimoObjPulsado.SendMessage("Ejecuta");
								}
								if (ValorObjPulsado == 20)
								{
									UltimoObjPulsado.SendMessage("Ejecuta");								
								}
								if (ValorObjPulsado == 30)
								{
									
									UltimoObjPulsado.SendMessage("Ejecuta");
								}
								if (ValorObjPulsado == 40)
								{
									UltimoObjPulsado.SendMessage("Ejecuta");
								}
								if (ValorObjPulsado == 50)
								{
									UltimoObjPulsado.SendMessage("Ejecuta");
								}
							}
						}

					}
					else if (pulse)
					{
						//Checkear que el movimiento es correcto 
						//para activar el siguiente cuento y apagar la ambar en el raton.
						if ((ValorObjPulsado == 10) && (EstadoPantalla == 0))
						{
							// With the dog carried, a level-10 click on a highlight or NPC
							// delivers it. An object with PulsoObjBolso runs its cutscenes, and
							// anything else shows RespuestasDrop. A level-10 letter only resets
							// the cursor.
							if (UltimoObjPulsado)
							{
								if ((UltimoObjPulsado.gameObject.tag == "Resaltes") || (UltimoObjPulsado.gameObject.tag == "NPC"))
								{
									//FUNCION QUE MIRA SI HAY LO NECESARIO PARA CONTINUAR LA HISTORIA.
									AmbarObj = UltimoObjPulsado.GetComponent<PulsoObjBolso>();
									if (AmbarObj)
									{
										SolteAmbarSobre(AmbarObj);
									}
									else
									{
										RespuestasDrop.active = true;
									}
								}
								//FIN DE PARTE DE CODIGO.	
								SpriteRaton.image = RatonOff;
								AmbarSeleccionada = false;
								ValorObjPulsado = 0;
								EstadoPantalla = 0;
							}
						}
						else if (EstadoPantalla == 0)
						{
							//Si no se combina vuelve al inical
							SpriteRaton.image = RatonOff;
							// Any other click in normal play drops the dog and shows the no-match
							// response.
							AmbarSeleccionada = false;
							ValorObjPulsado = 0;
							RespuestasDrop.active = true;
						}
					}
					
				}
			}
		}


	}

	/// <summary>
	/// Called by OTSprite when a bag item starts dragging. It records where the item was so
	/// SolteSobre can put it back.
	/// </summary>
	public void EmpiezoDrag(OTObject owner)
	{
		posicionObjetoOriginal = owner.transform.position;
		PlayAudioEffect("Coger_objeto");
		owner_drag = owner;
		dragging = true;
	}
	
	/// <summary>
	/// Called when a dragged bag item is released. Object-on-object interactions use ObjDestino,
	/// and scene interactions match ObjDestinoNombre within the current scene. A match updates the
	/// bag flags and runs a cutscene. Otherwise RespuestasDrop shows.
	/// </summary>
	public void SolteSobre(OTObject owner)
	{
		owner_drag = null;
		dragging = false;
		NoCombinan = true;
		
		if (owner.dropTarget)
		{
			PulsoObjBolso tempObjBolso = owner.GetComponent<PulsoObjBolso>();
			for (int i = 0; i < tempObjBolso.ListaInteracciones.Length; i++)
			{		
				// A drop onto the bag itself matches no interaction, so it ends as a failed
				// combination.
				if (owner.dropTarget.name == "Bolso")
				{
					continue;
				}
				//Caso un objeto contra otro objeto
				if (tempObjBolso.ListaInteracciones[i].ObjDestino)
				{
					// Object-on-object match: both objects are hidden, the cutscene's first child
					// is activated, and the bag flags are updated for source, target and result.
					if (tempObjBolso.ListaInteracciones[i].ObjDestino == owner.dropTarget.gameObject)
					{
						//Desactivamos el objeto destino y el origen en la escena
						tempObjBolso.ListaInteracciones[i].ObjDestino.active = false;
						owner.gameObject.active = false;
						GameObject CutScene = GameObject.Find(tempObjBolso.ListaInteracciones[i].CutScene);
						if (CutScene != null)
						{
							CutScene.transform.GetChild(0).gameObject.active = true;
						}
						
						//Estos objetos son los que se borran o se desactivan del bolso.
						for (int j = 0; j < ObjetosBolso.Length; j++)
						{
							if (ObjetosBolso[j].Objeto.name == tempObjBolso.ListaInteracciones[i].ObjDestino.name)
							{
								ObjetosBolso[j].Activo = false;
							}
							if (ObjetosBolso[j].Objeto.name == owner.gameObject.name)
							{
								ObjetosBolso[j].Activo = false;
							}
							// Every interaction with ObjDestino set also needs ObjResultante,
							// since its name is read here. NoCombinan turns false only when the
							// result is one of the bag items.
							if (ObjetosBolso[j].Objeto.name == tempObjBolso.ListaInteracciones[i].ObjResultante.name)
							{
								ObjetosBolso[j].Activo = true;
								tempObjBolso.ListaInteracciones[i].ObjResultante.active = true;
								NoCombinan = false;
							}
						}
					}
				}
				else if (tempObjBolso.ListaInteracciones[i].Escena == Application.loadedLevelName || tempObjBolso.ListaInteracciones[i].Escena == string.Empty)
				{
					//Caso otro objeto cutscene escene.
					if (tempObjBolso.ListaInteracciones[i].ObjDestinoNombre == owner.dropTarget.name)
					{
						// Scene interaction: it succeeds only when the named cutscene object
						// exists. The dragged item then leaves the bag and the bag closes.
						GameObject CutScene = GameObject.Find(tempObjBolso.ListaInteracciones[i].CutScene);
						if (CutScene)
						{
							for (int j = 0; j < ObjetosBolso.Length; j++)
							{
								if (ObjetosBolso[j].Objeto.name == owner.gameObject.name)
								{
									ObjetosBolso[j].Activo = false;	
									NoCombinan = false;
								}
							}
							CutScene.transform.GetChild(0).gameObject.active = true;
							
							BolsoObj.active = false;
							owner.gameObject.active = false;
						}
					}
				}
			}
			
			// When a successful scene interaction has closed the bag, the dragged item is hidden
			// as well.
			if (!BolsoObj.active)
			{
				owner.gameObject.active = false;
			}			
			owner.transform.position = posicionObjetoOriginal;
			
			// Each failed drop adds one to the "combinaciones" counter.
			if (NoCombinan)
			{
				RespuestasDrop.active = true;
				IncrementarVariablesLogro("combinaciones");
				PlayAudioEffect("Coger_objeto");
			}
		}
		//si no esta sobre nadad recuperar
		else
		{
			// Released over nothing: the bag and all its items close and play returns to state 0.
			EstadoPantalla = 0;
			BolsoObj.active = false;
			owner.transform.position = posicionObjetoOriginal;
			RespuestasDrop.active = true;
			for (int i = 0; i < ObjetosBolso.Length; i++)
			{
				ObjetosBolso[i].Objeto.active = false;
			}
		}
	}
	
	public void EstoyBolso(OTObject owner)
	{
	}
	
	/// <summary>
	/// Exit callback of a bag item. When it leaves the object named "Bolso", the bag closes and
	/// every other item hides, but the dragged one stays visible. The bag frame is switched off and
	/// the sound plays on every exit event, whatever the object left.
	/// </summary>
	public void SaliDelBolso(OTObject owner)
	{
		if (owner.collisionObject.name == "Bolso")
		{
			EstadoPantalla = 0;
			owner.collisionObject.gameObject.active = false;
			for (int i = 0; i < ObjetosBolso.Length; i++)
			{
				if (owner.name != ObjetosBolso[i].Objeto.name)
				{
					ObjetosBolso[i].Objeto.active = false;
				}
			}
		}
			scrActivaPDA.MarcaBolsoOff();
			PlayAudioEffect("Blop");
	}
	
	/// <summary>
	/// Same close as the callback, for the Space key. It skips the name check when control is true
	/// and closes BolsoObj directly.
	/// </summary>
	public void SaliDelBolso(OTObject owner, bool control)
	{
		if (control)
		{
			EstadoPantalla = 0;
			BolsoObj.active = false;
			for (int i = 0; i < ObjetosBolso.Length; i++)
			{
				if (owner.name != ObjetosBolso[i].Objeto.name)
				{
					ObjetosBolso[i].Objeto.active = false;
				}
			}
		}
			scrActivaPDA.MarcaBolsoOff();
			PlayAudioEffect("Blop");
	}
	
	
	//Este estado solo es para persecucion un objeto con la perra
	//En el Bolso hay otro par de funciones que son las que se metieron
	//con arrastrarlo y los objetos suelen ser diferenetes y complejos
	public void SolteAmbarSobre(PulsoObjBolso po)
	{
		//Cuando se suelta el objeto se activa la CutScene de cada interaccion
		if (po)
		{
			// Unlike SolteSobre, there is no target check: each interaction on the object fires
			// its cutscene, if a GameObject with that name exists, by activating its first child.
			for(int i = 0; i < po.ListaInteracciones.Length; i++)
			{
				GameObject CutScene = GameObject.Find(po.ListaInteracciones[i].CutScene);
				if (CutScene)
				{
					CutScene.transform.GetChild(0).gameObject.active = true;
				}
			}
		}
		SpriteRaton.image = RatonOff;
		AmbarSeleccionada = false;
	}
	
	
	//Comprueba la el estado de Alicia (Hablando o no), Por defecto a True hablando
	public bool EjecutaConversacion(GameObject objeto)
	{
		// Sets ConversacionPlay and returns it, so every caller gets true whatever object it
		// passes.
		ConversacionPlay = true;
		return ConversacionPlay;
	}
	
		
	
	/// <summary>
	/// Reads the chosen save, copies its bag flags onto the items by name, closes all UI and loads
	/// the level number stored in Estados.
	/// </summary>
	public void CargaPartida(string FicheroCargar)
	{
		MenuCargar = false;
		MenuGrabar = false;
		objEstados.LeeFichero (FicheroCargar,false);
		
		//CARGAR OBJETOS DEL ESTADO DE BOLSO
		//Coger cada elemnto del bolso y buscar en 
		//el array _ListaBolso por el nombre objeto, 
		//luego asignarle el mismo valor al objeto del bolso
		//DEL gameObject
		for (int i = 0; i < ObjetosBolso.Length; i++)
		{
			for (int x = 0; x < Estados._ListaBolso.Count; x++)
			{
				if(Estados._ListaBolso[x].nombre == ObjetosBolso[i].NombreObjeto)
				{
					ObjetosBolso[i].Activo = Estados._ListaBolso[x].valor;
				}
			}
		}
		
		CierraTodo();
		
		CargaNivel (Estados.NumeroNivel);
	}
	
	/// <summary>
	/// Closes the UI and writes the save file. IrAlMenu then toggles the pause menu according to
	/// ModoMenu.
	/// </summary>
	public void SalvaPartida(string FicheroSalvar)
	{
		CierraTodo();
		MenuCargar = false;
		MenuGrabar = false;
		objEstados.SalvaFichero (FicheroSalvar);
		
		IrAlMenu();
	}
	
	/// <summary>
	/// Continues from the "datos" autosave. The level loads only if Estados reports that data was
	/// read. The "nohaguardado2" counter is raised even when nothing loads.
	/// </summary>
	public void ContinuarNivel()
	{
		m_SavePartidaAfterPlayedGame = true;
		objEstados.LeeFichero ("datos",false);
		
		//CARGAR OBJETOS DEL ESTADO DE BOLSO
		//Coger cada elemnto del bolso y buscar en 
		//el array _ListaBolso por el nombre objeto, 
		//luego asignarle el mismo valor al objeto del bolso
		//DEL gameObject
		for (int i = 0; i < ObjetosBolso.Length; i++)
		{
			for (int x = 0; x < Estados._ListaBolso.Count; x++)
			{
				if(Estados._ListaBolso[x].nombre == ObjetosBolso[i].NombreObjeto)
				{
					ObjetosBolso[i].Activo = Estados._ListaBolso[x].valor;
				}
			}
		}
		//***********************
		//INCREMENTAMOS EL LOGRO
		//No he guardado en toda la partida
		//***********************
		IncrementarVariablesLogro("nohaguardado2");
		// Without saved data the call stays on the current screen.
		if (Estados._DatosLeidos)
		{
			CargaNivel (Estados.NumeroNivel);
		}
	}
	
	/// <summary>
	/// Clears every bag flag, starts the play timer and loads the state in "datosgraba" before
	/// entering the first scene.
	/// </summary>
	public void NuevaPartida()
	{
		m_SavePartidaAfterPlayedGame = true;
		//***********
		//ELIMINO OBJETOS BOLSO
		//***********
		for (int i = 0; i < ObjetosBolso.Length; i++)
		{
			ObjetosBolso[i].Activo = false;
		}
		TimeAtStart = Time.time;
		objEstados.LeeFichero ("datosgraba",false);
		
		// The editor skips the intro scene and goes straight to the first playable room.
		if (Application.isEditor)
		{
			CargaNivel("HabitacionBlaine");
		}
		else
		{
            // va directamente al video
            CargaNivel("VideoInicio");
		}
	}
	
	/// <summary>
	/// Unlike NuevaPartida, it neither starts the play timer nor marks the game to be saved on
	/// quit.
	/// </summary>
	public void NuevaPartidaDesdeEscena(string Escena)
	{
		objEstados.LeeFichero ("datosNuevaPartida",false);
		CargaNivel (Escena);
	}
	
	/// <summary>
	/// The order matters. The old level is destroyed and the previous index recorded before
	/// loading, and CargandoNivel makes OnLevelWasLoaded handle the arrival even when the same
	/// index is reloaded. The tooltip and dialogue text are cleared on both sides of the load call.
	/// </summary>
	public void CargaNivel(string nivel)
	{
		pantallaCarga.SetActiveRecursively(true);
		CierraTodo();
        LimpiaNivel();
		NivelAnteriorCargado = Application.loadedLevel;
		NombreNivelAnteriorCargado = Application.loadedLevelName;
		
		CargandoNivel = true;
		ClearTextoRaton();
		
		Application.LoadLevel(nivel);
		
		ClearTextoRaton();
	}
	
	/// <summary>
	/// Same sequence as the overload that takes a scene name, with the scene chosen by build index.
	/// </summary>
	public void CargaNivel(int nivel)
	{
		pantallaCarga.SetActiveRecursively(true);
		CierraTodo();
        LimpiaNivel();
		NivelAnteriorCargado = Application.loadedLevel;
		NombreNivelAnteriorCargado = Application.loadedLevelName;
		
		CargandoNivel = true;
		ClearTextoRaton();
		
		Application.LoadLevel(nivel);
		
		ClearTextoRaton();
		
		
	}
	
	void LimpiaNivel()
	{
		// Finds NIVEL under "/00 Gestion", the path it has after OnLevelWasLoaded reparents it,
		// provided this object has that name.
		GameObject NivelBorrar = GameObject.Find("/00 Gestion/NIVEL");
		if (NivelBorrar)
		{
			Destroy(NivelBorrar);	
		}

		for (int i = 0; i < ListaAnimationsBorrar.Length; i++)
		{
			Destroy(ListaAnimationsBorrar[i]);
		}
		for (int i = 0; i < ListaContainersBorrar.Length; i++)
		{
			Destroy(ListaContainersBorrar[i]);
		}
	}
	
	
	//Metodo para cambiar los estados de los objetos del bolso
	public static void CambiaEstadoObjBolso(string nombre, bool estado)
	{
		// Every item with that name changes, so duplicate names all get the same flag.
		for (int i = 0; i < _ObjetosBolso.Length; i++)
		{
			if (_ObjetosBolso[i].NombreObjeto == nombre)
			{
				_ObjetosBolso[i].Activo = estado;
			}
		}
	}
	
	
	/// <summary>
	/// Hides every menu, the PDA and its controls, the bag and the icon bar. Menu opening and level
	/// loading call it first so that only one screen is up.
	/// </summary>
	void CierraTodo()
	{
		MenuPausa.SetActiveRecursively(false);
		MenuCarga.SetActiveRecursively(false);
		MenuInicio.SetActiveRecursively(false);
		MenuIdiomas.SetActiveRecursively(false);
		MenuInstrucciones.SetActiveRecursively(false);
		
		scrActivaPDA.PDA.SetActiveRecursively(false);
		
		scrActivaPDA.BotonApaga.SetActiveRecursively(false);
		scrActivaPDA.BotonDerecho.SetActiveRecursively(false);
		scrActivaPDA.BotonIzquierdo.SetActiveRecursively(false);
		
		scrActivaPDA.Pagina1.SetActiveRecursively(false);
		scrActivaPDA.Pagina2.SetActiveRecursively(false);
		
		scrActivaPDA.Bolso.SetActiveRecursively(false);
		
		BarraIconos.SetActiveRecursively(false);
	}
	
	//Cargar Menu en vez de paso de Niveles
	void CargarMenu(string NomMenu)
	{
		// Closes everything, then opens one menu. "Carga" and "Salva" share the MenuCarga panel
		// and are told apart by the MenuCargar and MenuGrabar flags. An unknown name leaves
		// everything closed.
		CierraTodo();
		
		switch (NomMenu)
		{
			case "Inicio":
				MenuInicio.SetActiveRecursively(true);
				break;
			case "Pausa":
				MenuPausa.SetActiveRecursively(true);
				break;
			case "Carga":
				MenuCargar = true;
				MenuGrabar = false;
				MenuCarga.SetActiveRecursively(true);
				break;
			case "Salva":
				MenuCargar = false;
				MenuGrabar = true;
				MenuCarga.SetActiveRecursively(true);
				break;
			case "Instrucciones":
				MenuInstrucciones.SetActiveRecursively(true);
				break;
			case "Idiomas":
				MenuIdiomas.SetActiveRecursively(true);
				break;
		}
	}
	
	/// <summary>
	/// Loads the new language and re-reads its transcripts, then asks every GUI object under GuiOBJ
	/// to re-parse its text.
	/// </summary>
	void CambiaIdioma(Language NuevoIdioma)
	{
		LanguageManager.LoadLanguageFile(NuevoIdioma);
		LeeTranscripciones();
		GuiOBJ.BroadcastMessage("ParseText",SendMessageOptions.DontRequireReceiver);
	}
	
	//Cargamos los textos de los audios
	//1 # audio # texto traduccion
	public void LeeTranscripciones()
	{
		// Each line is split on '#'. The clip name is the second field up to its first space, and
		// the translation is the third field. For example, "7#Hola01 x#Hello" gives clip "Hola01"
		// and text "Hello". A line with no '#' throws on the index, is logged with its number and
		// adds nothing.
		Debug.Log("Cargamos el fichero de idiomas " + LanguageManager.CurrentLanguage + " Languages/" + System.Enum.GetName(typeof(Language),LanguageManager.CurrentLanguage) + "_trans.txt");
		string auxTexto;
		
		//Texturas en Runtime: Resources.Load(path) 
		TextAsset LanguageTrans = (TextAsset)Resources.Load("Languages/"+System.Enum.GetName(typeof(Language),LanguageManager.CurrentLanguage) + "_trans", typeof(TextAsset));
		StringReader ListaTextosIdiomas = new StringReader(LanguageTrans.text); 
		ListaAudioClips.Clear();
		ListaAudioTraduccion.Clear();
		int num_linea = 0;
		while((auxTexto = ListaTextosIdiomas.ReadLine()) != null)
		{
			num_linea ++;
			try
			{
				string[] lineaTexto = auxTexto.Split(new string[] {"#"}, System.StringSplitOptions.None);
				ListaAudioClips.Add(lineaTexto[1].Split(new string[] {" "}, System.StringSplitOptions.None)[0]);
				ListaAudioTraduccion.Add(lineaTexto[2]);
			}
			catch
			{
				Debug.LogError("Problema en la linea " + auxTexto + " num linea : " + num_linea);
			}
		}
	}
	
	//Metodo para sacar en Foto las imagenes del PDAy Webs
	private IEnumerator SacaFoto()
	{
		// Requests a screenshot and yields before opening the pause menu, so the menu is activated
		// on a later frame than the capture request. The level is then moved 10000 units left, out
		// of view, and the view position is saved for when the menu is left.
		if (Application.isEditor)
		{
			Application.CaptureScreenshot (Application.persistentDataPath + @"/captemp.png");
		}
		else
		{
			Application.CaptureScreenshot("captemp.png");
		}
		yield return new WaitForSeconds(0.000f);
		if( File.Exists (Application.persistentDataPath + @"/captemp.png") )
		{
		}
		
		MenuPausa.SetActiveRecursively(true);
		
		// The saved view position is used by IrAlMenu and RecuperaEscena to put the view back.
		ModoMenu = true;
		
		//Guardamos la Posicion de la vista
		PosicionVista = Vista.position;
		//Mueve la escena para entrar en el Menu
		NivelObjeto.transform.position = new Vector3(-10000,00,00); 
	}
	
	/// <summary>
	/// MueveEscena and RecuperaEscena form a pair. RecuperaEscena restores the view position saved
	/// by the last MueveEscena or SacaFoto, and puts the level back at the origin.
	/// </summary>
	public void MueveEscena()
	{
		PosicionVista = Vista.position;
		NivelObjeto.transform.position = new Vector3(-10000,00,00); 		
	}
	
	public void RecuperaEscena()
	{
		Vista.position = PosicionVista;
		NivelObjeto.transform.position = Vector3.zero;
	}
	
	
	/// <summary>
	/// Leaves the game entirely. After closing the UI and the level, it destroys this persistent
	/// object, the camera, the OT root and every other GameObject found, then loads MENU_INICIO.
	/// Static fields keep their values across this reset.
	/// </summary>
	public void IrAlMenuPrincipal()
	{
		EstadoPantalla = 0;
		ModoMenuPrincipal = true;
		ModoMenu = false;
		CierraTodo();
		BarraIconos.SetActiveRecursively(false);
		LimpiaNivel ();
		
		//Destruimos los menus
		GameObject Destruir_MG = GameObject.Find ("/00 Gestion");
		GameObject Destruir_MG_MC = GameObject.Find ("Main Camera");
		GameObject Destruir_MG_M_OT = GameObject.Find ("OT");
		
		//Comprobamos que no son nulos sus valores
		if (Destruir_MG)Destroy (Destruir_MG);
		if (Destruir_MG_MC)Destroy (Destruir_MG_MC);
		if (Destruir_MG_M_OT)Destroy (Destruir_MG_M_OT);
		
	GameObject[] Destruir_MG_Objetos = (UnityEngine.GameObject[])UnityEngine.Object.FindObjectsOfTypeAll(typeof(UnityEngine.GameObject));			
		for (int i = 0; i < Destruir_MG_Objetos.Length; i++)
		{
			if (Destruir_MG_Objetos[i] != null)
			Destroy (Destruir_MG_Objetos[i]);
		}
		
		Application.LoadLevel("MENU_INICIO");
	}
	
	public void IrAlMenuPausa()
	{
		MenuCarga.SetActiveRecursively(false);
		MenuPausa.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Toggles the pause menu. Leaving it restores the view and level and ends in state 0. Entering
	/// it remembers the current state, switches to 1000, autosaves "datos" and starts SacaFoto.
	/// </summary>
	public void IrAlMenu()
	{
		if (ModoMenu)
		{
			PlayAudioEffect("B3");
			EstadoPantalla = EstadoPantallaAnterior;
			MenuPausa.SetActiveRecursively(false);
			ModoMenu = false;
			//Recupera la posicion de la vista y el nivel
			Vista.position = PosicionVista;
			
			NivelObjeto.transform.position = Vector3.zero;
			
			//Activamos la Barra de Iconos Abajo a la derecha
			BarraIconos.SetActiveRecursively(true);
			EstadoPantalla = 0;
		}
		else
		{
			PlayAudioEffect("A2");
			StartCoroutine(SacaFoto());
			EstadoPantallaAnterior = EstadoPantalla;
			EstadoPantalla = 1000;
			
			objEstados.SalvaFichero ("datos");
		}
	}
	
	void OnGUI()
	{
		Event e = Event.current;
		if (e.type == EventType.MouseDown)
		{
			if (e.button == 1)
			{
			}

		}
	}
	
	/// <summary>
	/// Always returns false.
	/// </summary>
	public static bool IsDebugMode()
	{
		return false;
	}

    /// <summary>
    /// Passing true shows the bar at once and keeps Update from hiding it. Passing false only lifts
    /// that hold, so the bar hides on the next Update in states of 11 and above.
    /// </summary>
    public void SetKeepBarraMenu(bool KeepBarraMenu)
    {
        if (KeepBarraMenu == true)
        {
            BarraIconos.SetActiveRecursively(true);
        }
        m_KeepBarraMenu = KeepBarraMenu;
    }
    public void ShowBarraMenu(bool Show)
    {
        BarraIconos.SetActiveRecursively(Show);
    }
	//Funcion Exportada
	public void ClearTextoRaton()
	{
		// Clears both the cursor tooltip and the dialogue text. CargaNivel calls it around each
		// load.
		TextoRaton.text = string.Empty;
		TextoDialogoBase.GetComponent<OTTextSprite>().text = string.Empty;
	}
	
	//FUNCIONES PARA LOGROS
	public void CargaResolucionDeLauncher()
	{
		/*
		 * Aplica la resolucion con el valor del fullscreen escrito en el fichero fullscreen
		 */
		string valorescogido = "fullscreen";
		// The width and height are fixed, and only the fullscreen flag comes from the file
		// "fullscreen" in the working directory. A first line of "1" gives fullscreen at 1280x768.
		// "0", an empty file or unparsable text gives 0 through TryParse, and so a window.
		int ancho = 1280;
		int alto = 768;
		int fullscreen = 1;
		
		if (UsarLogros)
		{
		using(StreamReader sr = new StreamReader(valorescogido))
        {	
			
			int.TryParse(sr.ReadLine(), out fullscreen);
			Screen.SetResolution(ancho, alto, fullscreen == 1);
		}
		}
	}
	
	/// <summary>
	/// Only the listed counter names are raised, each by one. A value of -1 from Estados means the
	/// counter is not available, and it is left unchanged.
	/// </summary>
	public void IncrementarVariablesLogro(string nombrevar)
	{
		/*
		 * "nohaguardado":
		 * "combinaciones":
		 * "latas":
		 * "pirata":
		 * "sociable":
		 * "observador":
		 * "bromas":
		 * 
		 */
		if (UsarLogros)
		{
		if(	nombrevar == "nohaguardado" ||
			nombrevar == "nohaguardado2" ||
			nombrevar == "combinaciones" ||
			nombrevar == "latas" ||
			nombrevar == "pirata" ||
			nombrevar == "sociable" ||
			nombrevar == "observador" ||
			nombrevar == "bromas")
		{
			int valor = objEstados.ObtenerValorLogro(nombrevar);
			if (valor != -1)
			{
				objEstados.ActualizarValorLogro(nombrevar, valor + 1);
			}
		}
		}
	}
	
	/// <summary>
	/// Runs for the life of this object, waking every five seconds. It adds play time when the
	/// timer has started, and it starts an unlock for each counter at its threshold whose
	/// achievement is not yet marked complete. An achievement is marked complete only after a
	/// successful native call, so a failed unlock is tried again on later ticks.
	/// </summary>
	public IEnumerator ComprobarLogros()
	{
		if (UsarLogros)
		{
		
		while(true)
		{
	
			if (TimeAtStart != -10)
			{
				IncrementarTiempo();
			}
			
			// The checks run only while Estados reports its data as accessible.
			if (objEstados.DatosAccesibles())
			{
				if (	(objEstados.ObtenerValorLogro("combinaciones") >= 100) &&
						(!objEstados.esLogroCompletado("combinaciones")))
				{
					ActivarLogro(8);
				}
				
				if (	(objEstados.ObtenerValorLogro("latas") >= 10) &&
						(!objEstados.esLogroCompletado("latas")))
				{
					ActivarLogro(9);
				}
				
				if (	(objEstados.ObtenerValorLogro("pirata") >= 3) &&
						(!objEstados.esLogroCompletado("pirata")))
				{
					ActivarLogro(10);
				}
				
				if (	(objEstados.ObtenerValorLogro("sociable") >= 600 ) &&
						(!objEstados.esLogroCompletado("sociable")))
				{
					ActivarLogro(13);
				}
				
				if (	(objEstados.ObtenerValorLogro("observador") >= 108000 ) &&
						(!objEstados.esLogroCompletado("observador")))
				{
					ActivarLogro(14);
				}
				
				if (	(objEstados.ObtenerValorLogro("bromas") >= 3 ) &&
						(!objEstados.esLogroCompletado("bromas")))
				{
					ActivarLogro(15);
				}
				
				// After SetEndOfGame, each tick also checks the save-free run, read from the
				// "nohaguardado2" counter, and the total play seconds in "rapido".
				if (isEndOfGame)
				{
					if (	(objEstados.ObtenerValorLogro("nohaguardado2") == 0) && 
							(!objEstados.esLogroCompletado("nohaguardado")))
						{
							
							ActivarLogro(6);
						}
						
					if (	(objEstados.ObtenerValorLogro("rapido") <= 1800) &&
							(!objEstados.esLogroCompletado("rapido")))
						{
							ActivarLogro(4);
						}

				}
			}
			yield return new WaitForSeconds(5);
		}
		}
	}
	
	public void LogrosInicializacion()
	{
		if (UsarLogros)
		{
			StartCoroutine(CoroutineInicializacionLogro());
		}
	}
	
	public void ActivarLogro(int numero)
	{
		if (UsarLogros)
		{
			StartCoroutine(CoroutineActivacionLogro(numero));
		}
	}
	public void LogrosFinalizacion()
	{
		if (UsarLogros)
		{
			PedirFinalizacion();
		}
	}
	
	/// <summary>
	/// Requests stats, pumps callbacks and then asks for the unlock, with one-second waits between
	/// the native calls. On success the matching Estados entry is marked complete. An unknown
	/// number is ignored.
	/// </summary>
	public IEnumerator CoroutineActivacionLogro(int numero)
	{
		if (UsarLogros)
		{
			PedirStats();
			yield return new WaitForSeconds(1);
			PedirCallbacks();
			yield return new WaitForSeconds(1);
			bool templogro = PedirLogro(numero);
				if (templogro)
				{
				//Activacion correcta decimos que los logros estan logrados!!!
				switch (numero)
				{
				case 4:
					objEstados.ActualizarLogroCompletado("rapido", templogro);
					break;
				case 6:
					objEstados.ActualizarLogroCompletado("nohaguardado", templogro);
					break;
				case 7:
					objEstados.ActualizarLogroCompletado("nohaguardado2", templogro);
					break;
				case 8:
					objEstados.ActualizarLogroCompletado("combinaciones", templogro);
					break;
				case 9:
					objEstados.ActualizarLogroCompletado("latas", templogro);
					break;
				case 10:
					objEstados.ActualizarLogroCompletado("pirata", templogro);
					break;
				case 13:
					objEstados.ActualizarLogroCompletado("sociable", templogro);
					break;
				case 14:
					objEstados.ActualizarLogroCompletado("observador", templogro);
					break;
				case 15:
					objEstados.ActualizarLogroCompletado("bromas", templogro);
					break;
				default:
					break;
				}
				}
			yield return new WaitForSeconds(1);
			PedirCallbacks();
			
		}
	}
	
	public IEnumerator CoroutineInicializacionLogro()
	{
		if (UsarLogros)
		{
            // Echo returning its argument shows the native library is reachable. Each result is
            // only printed, and the sequence goes on either way.
            if (Echo(42) == 42)
				{
					print("Logros: DLL OK");
				}
				else
				{
					print("Logros: DLL Inaccesible");
				}
			
			yield return new WaitForSeconds(1);
			
			if(PedirInicializacion())
			{
				print("Logros: Conexion a steam OK");
			}
			else
			{
				print("Logros: Conexion a steam NOK");
			}
			
            yield return new WaitForSeconds(1);
            
            PedirCallbacks();
		}
	}
	
	public void IncrementarTiempo()
	{
		if (UsarLogros)
		{
			// The elapsed time is cut to whole seconds and the mark moves to now. For example,
			// with 5.9 seconds since the last tick, 5 is added and the 0.9 seconds are not carried
			// over.
			int elapsedtime = (int)(Time.time - TimeAtStart);
			TimeAtStart = Time.time;
			
			int valor = objEstados.ObtenerValorLogro("rapido");
			if (valor != -1)
			{
				objEstados.ActualizarValorLogro("rapido", valor + elapsedtime);
			}
		}
	}
	
	/// <summary>
	/// The flag is only set while achievements are enabled, and nothing in this class clears it.
	/// </summary>
	public void SetEndOfGame()
	{
		if (UsarLogros)
		{
		isEndOfGame = true;
		}
	}
	
	//Sonidos
	
	private void PlayAudioEffect(string nombre)
	{
		// Loads the clip from Resources/Sfx by name on every call. All effects share one
		// AudioSource, so a new effect cuts off the one playing.
		AudioClip MiSonido = Resources.Load("Sfx/" + nombre) as AudioClip;
		if (MiSonido)
		{
			AudioMenu.clip = MiSonido;
	        AudioMenu.Play();
		}
		else
		{
			Debug.LogError("Audio not played! Name: " + nombre);
		}
	}

	//GESTIÓN DEL ICONO DEL RATÓN
	void EncenderRaton()
	{
		// Lights the cursor and plays the highlight sound, only when deboIluminar allows it.
		if (deboIluminar())
		{
			SpriteRaton.image = RatonOn; 
			PlayAudioEffect("resalte");
		}
	}
	void ApagarRaton()
	{
		if (deboIluminar())
		{
			SpriteRaton.image = RatonOff; 
		}
	}
	/// <summary>
	/// True only in state 0 while the cursor is not showing the dog or a letter, so hover effects
	/// cannot overwrite a carried item's image.
	/// </summary>
	bool deboIluminar()
	{
		if ((EstadoPantalla == 0) && (SpriteRaton.image != Perra) && (SpriteRaton.image != LetraCogidaC) &&  (SpriteRaton.image != LetraCogidaI)  &&  (SpriteRaton.image != LetraCogidaN)  &&  (SpriteRaton.image != LetraCogidaO))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Loads the on or off material from Resources on each call and assigns it to the bag icon.
	/// </summary>
	void SwapIconoBolso(bool accion)
	{
		if (accion == true)
		{
			IconoBolso.renderer.material = Resources.Load("BolsoOnMat", typeof(Material)) as Material;
		}
		else
		{
			IconoBolso.renderer.material = Resources.Load("BolsoOffMat", typeof(Material)) as Material;
		}
	}
}
