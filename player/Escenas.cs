// The build's levels, made in code in the plainest form that the scripts need (no scene files).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registra adds the three level builders with their names, in this order. Program loads level 0 by
/// index, and CargardorDeNivel asks for HabitacionBlaine by name. The helpers build objects,
/// sprites, cutscenes and their actions as the game scripts read them.
/// </summary>
public static class Escenas
{
	/// <summary>The walk layer: the floor that MoveConDedo looks for.</summary>
	public const int CapaSuelo = 8;

	public static void Registra()
	{
		Engine.Levels.Add(("MENU_INICIO", MenuInicio));
		Engine.Levels.Add(("VideoInicio", VideoInicio));
		Engine.Levels.Add(("HabitacionBlaine", HabitacionBlaine));
	}

	public static GameObject Objeto(string nombre, GameObject padre, float x = 0, float y = 0, float z = 0, bool activo = true)
	{
		GameObject g = new GameObject(nombre);
		// A null parent leaves the object at the root. The position is set after parenting, so x,
		// y and z are world coordinates even for children.
		if (padre) g.transform.parent = padre.transform;
		g.transform.position = new Vector3(x, y, z);
		g.active = activo;
		return g;
	}

	/// <summary>A sprite that takes clicks: a box collider of its size.</summary>
	public static T Sprite<T>(string nombre, GameObject padre, float x, float y, float z, float ancho, float alto, string tag = "Untagged") where T : OTSprite
	{
		GameObject g = Objeto(nombre, padre, x, y, z);
		g.tag = tag;
		// The collider is added before the sprite, so setting size can fit it: OTObject.Fit does
		// nothing without a collider.
		g.AddComponent<BoxCollider>();
		T s = g.AddComponent<T>();
		s.size = new Vector2(ancho, alto);
		// A text sprite shows its own name, which is what lets Program find buttons by their text.
		if (s is OTTextSprite t) t.text = nombre;
		return s;
	}

	/// <summary>An inactive action of a cutscene, as a child of it.</summary>
	public static T Accion<T>(string nombre, GameObject cutscene) where T : MonoBehaviour
	{
		// Actions start inactive. When the object has a CutScene, the action joins its
		// ListaAcciones in the order created. Without one, the action is only a child.
		T a = Objeto(nombre, cutscene, 0, 0, 0, false).AddComponent<T>();
		cutscene.GetComponent<CutScene>()?.ListaAcciones.Add(a.gameObject);
		return a;
	}

	public static CutScene CutScene(string nombre, GameObject padre)
	{
		return Objeto(nombre, padre, 0, 0, 0, false).AddComponent<CutScene>();
	}

	/// <summary>A conversation whose lines are voice clips under Resources/Voces.</summary>
	public static Conversacion Conversacion(string nombre, GameObject cutscene, params string[] clips)
	{
		Conversacion c = Accion<Conversacion>(nombre, cutscene);
		foreach (string clip in clips)
			c.Linea.Add(new Conversacion.LineaConversacion { IdActor = Actores.Alicia, Texto = clip, Audio = (AudioClip)Resources.Load("Voces/" + clip, typeof(AudioClip)) });
		return c;
	}

	static ShadeButton Boton(string nombre, GameObject menu, float y, AudioSource audio)
	{
		// The text sprite is 1 by 1 in size, which OTTextSprite turns into a collider 16 units per
		// character wide and 32 high, at depth -50.
		OTTextSprite t = Sprite<OTTextSprite>(nombre, menu, 0, y, -50, 1, 1);
		ShadeButton b = t.gameObject.AddComponent<ShadeButton>();
		b.audio = audio;
		b.audionombre = "Blep";
		b.audionombre2 = "resalte";
		b.limit = 1;
		// The highlight target is a child at the same x and y, at depth -40, with a MeshRenderer.
		b.target = Objeto(nombre + " Resalte", t.gameObject, 0, y, -40);
		b.target.AddComponent<MeshRenderer>();
		return b;
	}

	static ObjetoBolso ObjetoBolso(string nombre, GameObject bolso, float x)
	{
		// Bag items are tagged ItemBolso and sit at y -200. They start inactive with Activo false.
		// The returned ObjetoBolso points at the same GameObject.
		OTSprite s = Sprite<OTSprite>(nombre, bolso, x, -200, -30, 80, 80, "ItemBolso");
		s.gameObject.AddComponent<PulsoObjBolso>();
		s.gameObject.active = false;
		return new ObjetoBolso { NombreObjeto = nombre, Activo = false, Objeto = s.gameObject };
	}

	static PulsoObjBolso.InteraccionObjetoBolso Interaccion(GameObject destino, GameObject resultante, string destinoNombre, string cutscene)
	{
		// Escena is left empty, and both Nombre and ObjDestinoNombre hold the target's name.
		return new PulsoObjBolso.InteraccionObjetoBolso { Nombre = destinoNombre, ObjDestino = destino, ObjResultante = resultante, Escena = string.Empty, ObjDestinoNombre = destinoNombre, CutScene = cutscene };
	}

	static void MenuInicio()
	{
		GameObject camara = Objeto("Main Camera", null, 0, 0, -500);
		// The tag makes this camera Camera.main, which both OTView and Program's pointer commands
		// use.
		camara.tag = "MainCamera";
		Camera cam = camara.AddComponent<Camera>();

		GameObject ot = Objeto("OT", null);
		ot.AddComponent<OT>();
		OTView vista = Objeto("View", ot).AddComponent<OTView>();
		Objeto("Animations", ot);
		GameObject contenedores = Objeto("Containers", ot);
		// Both fonts are plain containers. The first serves as both the normal menu font and the
		// questionnaire font.
		OTSpriteAtlasCocos2DFnt fuente = Objeto("Fuente Cuestionario", contenedores).AddComponent<OTSpriteAtlasCocos2DFnt>();
		OTSpriteAtlasCocos2DFnt seleccion = Objeto("Fuente Seleccion Preguntas", contenedores).AddComponent<OTSpriteAtlasCocos2DFnt>();

		GameObject raiz = Objeto("00 Gestion", null);
		AudioSource audio = raiz.AddComponent<AudioSource>();
		raiz.AddComponent<LanguageController>();
		Estados estados = raiz.AddComponent<Estados>();
		// Two starting state flags, both false.
		foreach (string estado in new[] { "CamaVista", "MesaServida" })
			estados.ListaEstados.Add(new Estados.EstadosData { nombre = estado, valor = false });
		ActivaPDA pda = raiz.AddComponent<ActivaPDA>();
		Gestion g = raiz.AddComponent<Gestion>();
		g.AudioMenu = audio;
		g.CamaraOriginal = cam;
		g.Vista = vista;
		g.GuiOBJ = raiz;
		g._FuenteMenuNormal = fuente;
		g._FuenteMenuResalte = seleccion;
		g._FuenteCuestionario = fuente;
		g.ListaColoresTextos = new[] { new ListaColoresTextos { Name = Actores.Alicia, ColorTexto = new Color(1, 0.8f, 0.8f) } };
		foreach (string textura in new[] { "RatonOn", "RatonOff", "Perra", "LetraCogidaC", "LetraCogidaI", "LetraCogidaN", "LetraCogidaO" })
			typeof(Gestion).GetField(textura).SetValue(g, new Texture2D { name = textura });

		// Menus
		GameObject menu = Objeto("MenuInicio", raiz, 0, 150);
		// banderas and nombres pair by index. The button labelled nombres[n] gets the ShadeButton
		// bool field banderas[n] set to true by reflection, so "Continuar" gets ContinuarPartida.
		string[] banderas = { "NuevaPartida", "ContinuarPartida", "ComoJugar", "Salir" };
		string[] nombres = { "Nueva partida", "Continuar", "Como jugar", "Salir" };
		GameObject[] textos = new GameObject[nombres.Length];
		for (int n = 0; n < nombres.Length; n++)
		{
			// All four buttons are made at y 0. JustificaTextosVetical receives them in this order
			// with distancia 60.
			ShadeButton b = Boton(nombres[n], menu, 0, audio);
			typeof(ShadeButton).GetField(banderas[n]).SetValue(b, true);
			textos[n] = b.gameObject;
		}
		JustificaTextosVetical justifica = menu.AddComponent<JustificaTextosVetical>();
		justifica.ListaObjetos = textos;
		justifica.distancia = 60;
		g.MenuInicio = menu;

		GameObject instrucciones = Objeto("MenuInstrucciones", raiz, 0, 0, 0, false);
		GameObject pagina1 = Sprite<OTSprite>("Instrucciones 1", instrucciones, 0, 50, -10, 800, 400).gameObject;
		GameObject pagina2 = Sprite<OTSprite>("Instrucciones 2", instrucciones, 0, 50, -10, 800, 400).gameObject;
		ShadeButton siguiente = Boton("Siguiente", instrucciones, -250, audio);
		siguiente.Siguiente = true;
		siguiente.FondoA = pagina1;
		siguiente.FondoB = pagina2;
		Boton("Anterior", instrucciones, -300, audio).Anterior = true;
		// The pages and buttons were created active, so the whole menu is switched off after they
		// are added.
		instrucciones.SetActiveRecursively(false);
		g.MenuInstrucciones = instrucciones;

		GameObject pausa = Objeto("MenuPausa", raiz, 0, 0, 0, false);
		Boton("Volver", pausa, 50, audio).Volver = true;
		Boton("Ir al menu principal", pausa, -50, audio).IrAlMenuPrincipal = true;
		pausa.SetActiveRecursively(false);
		g.MenuPausa = pausa;

		GameObject carga = Objeto("MenuCarga", raiz, 0, 0, 0, false);
		Boton("Volver", carga, -250, audio).Volver = true;
		carga.SetActiveRecursively(false);
		g.MenuCarga = carga;

		// This button template sits at the root and is passed to Engine.Prefab. CreaMenuIdiomas
		// receives it as InstSpriteTexto.
		GameObject plantilla = Objeto("BotonIdioma", null);
		plantilla.AddComponent<BoxCollider>();
		plantilla.AddComponent<OTTextSprite>();
		plantilla.AddComponent<BotoneMenuIdioma>();
		Engine.Prefab(plantilla);
		GameObject idiomas = Objeto("MenuIdiomas", raiz, 450, -250);
		CreaMenuIdiomas crea = idiomas.AddComponent<CreaMenuIdiomas>();
		crea.distancia = 40;
		// Desfase repeats the menu's own position, 450, -250, at depth -50.
		crea.Desfase = new Vector3(450, -250, -50);
		crea.InstSpriteTexto = plantilla;
		crea.FuenteTexto = fuente;
		g.MenuIdiomas = idiomas;

		// Icon bar, bag, PDA and the texts on screen
		GameObject barra = Objeto("BarraIconos", raiz, 0, 0, 0, false);
		g.BarraIconos = barra;
		g.IconoSalirMenu = Sprite<OTSprite>("BotonMenu", barra, 580, -330, -20, 60, 60).gameObject;
		g.IconoBolso = Sprite<OTSprite>("BotonBolso", barra, 500, -330, -20, 60, 60).gameObject;
		// The icon bar starts hidden, with its two icons at the bottom right.
		barra.SetActiveRecursively(false);

		GameObject bolso = Sprite<OTSprite>("Bolso", raiz, 0, -200, -20, 600, 200).gameObject;
		bolso.active = false;
		// The same bag sprite is both Gestion.BolsoObj and ActivaPDA.Bolso, so AbreBolso toggles
		// what Gestion holds.
		g.BolsoObj = pda.Bolso = bolso;
		ObjetoBolso hamburguesa = ObjetoBolso("Hamburguesa", bolso, -200);
		ObjetoBolso tabasco = ObjetoBolso("Tabasco", bolso, -100);
		ObjetoBolso completa = ObjetoBolso("HamburguesaConTodo", bolso, 0);
		g.ObjetosBolso = new[] { hamburguesa, tabasco, completa };
		// Estados gets one bag flag per item, keyed by item name, all false.
		foreach (ObjetoBolso o in g.ObjetosBolso)
			estados.ListaBolso.Add(new Estados.EstadosData { nombre = o.NombreObjeto, valor = false });
		// Hamburguesa and Tabasco mirror each other: each names the other as target and
		// HamburguesaConTodo as the result.
		hamburguesa.Objeto.GetComponent<PulsoObjBolso>().ListaInteracciones = new[] { Interaccion(tabasco.Objeto, completa.Objeto, "Tabasco", string.Empty) };
		tabasco.Objeto.GetComponent<PulsoObjBolso>().ListaInteracciones = new[] { Interaccion(hamburguesa.Objeto, completa.Objeto, "Hamburguesa", string.Empty) };
		// The Mesa and Alicia targets match the Mesa sprite and Alicia built in HabitacionBlaine,
		// and the CutSceneMesa and CutSceneAlicia objects built there.
		completa.Objeto.GetComponent<PulsoObjBolso>().ListaInteracciones = new[] {
			Interaccion(null, null, "Mesa", "CutSceneMesa"), Interaccion(null, null, "Alicia", "CutSceneAlicia") };

		GameObject aparato = Objeto("PDA", raiz, 0, 0, -60, false);
		pda.PDA = aparato;
		pda.Pagina1 = Objeto("Pagina1", aparato, -300, 0, -70, false);
		pda.Pagina2 = Objeto("Pagina2", aparato, 300, 0, -70, false);
		int i = 0;
		foreach (string nombre in Enum.GetNames(typeof(ObjetosPDA)))
			Sprite<OTSprite>(nombre, pda.Pagina1, -400 + 160 * (i % 4), 250 - 50 * (i++ / 4), -70, 150, 40, "ObjetosPDA").gameObject.AddComponent<PulsoObjPDA>().gameObject.active = false;
		i = 0;
		foreach (string nombre in Enum.GetNames(typeof(TextosPDA)))
			Sprite<OTSprite>(nombre, pda.Pagina2, 200 + 160 * (i % 2), 250 - 50 * (i++ / 2), -70, 150, 40, "TextosPDA").gameObject.AddComponent<PulsoObjPDA>().gameObject.active = false;
		pda.BotonApaga = Objeto("BotonApaga", aparato, 0, -300, -70, false);
		pda.BotonDerecho = Objeto("BotonDerecho", aparato, 100, -300, -70, false);
		pda.BotonIzquierdo = Objeto("BotonIzquierdo", aparato, -100, -300, -70, false);

		// The mouse text, mouse sprite and dialogue text sit at depth -90. The loading screen sits
		// at -100 and starts hidden.
		g.TextoRaton = Objeto("TextoRaton", raiz, 0, 0, -90).AddComponent<OTTextSprite>();
		g.SpriteRaton = Objeto("SpriteRaton", raiz, 0, 0, -90).AddComponent<OTSprite>();
		g.TextoDialogoBase = Objeto("TextoDialogoBase", raiz, 0, 300, -90);
		g.TextoDialogoBase.AddComponent<OTTextSprite>();
		g.pantallaCarga = Objeto("PantallaCarga", raiz, 0, 0, -100, false);
		g.pantallaCarga.AddComponent<OTSprite>();

		CutScene respuestas = CutScene("RespuestasDrop", raiz);
		Conversacion("RespuestaDrop", respuestas.gameObject, "A005", "A006").m_RandomText = true;
		g.RespuestasDrop = respuestas.gameObject;
	}

	/// <summary>Every level past 0 has a root NIVEL; its opening (Inicio) runs a cutscene.</summary>
	static GameObject Nivel(out CutScene apertura)
	{
		GameObject nivel = Objeto("NIVEL", null);
		nivel.AddComponent<ConfigVista>();
		apertura = CutScene("CutSceneInicio", nivel);
		// The opening cutscene is created inactive and is handed to Inicio as ObjetoParaActivar.
		Objeto("Inicio", nivel).AddComponent<Inicio>().ObjetoParaActivar = apertura.gameObject;
		return nivel;
	}

	static void VideoInicio()
	{
		Nivel(out CutScene apertura);
		// The opening lists a one-second Delay, then a CargardorDeNivel that asks for
		// HabitacionBlaine by name.
		Accion<Delay>("Video", apertura.gameObject).m_DelayTimeInSeconds = 1;
		Accion<CargardorDeNivel>("CargaHabitacion", apertura.gameObject).Nivel = "HabitacionBlaine";
	}

	static OTAnimation Animacion(string nombre, GameObject padre, OTContainer sprites, int frames)
	{
		GameObject g = Objeto(nombre, padre);
		g.tag = "ObjAnimations";
		OTAnimation a = g.AddComponent<OTAnimation>();
		string[] lados = { "RR", "LL", "UU", "DD" };
		a.framesets = new OTAnimationFrameset[lados.Length];
		for (int i = 0; i < lados.Length; i++)
			a.framesets[i] = new OTAnimationFrameset { name = lados[i], container = sprites, startFrame = i * frames, endFrame = i * frames + frames - 1 };
		return a;
	}

	static OTContainer Contenedor(string nombre, GameObject padre)
	{
		GameObject g = Objeto(nombre, padre);
		g.tag = "ObjContainers";
		return g.AddComponent<OTContainer>();
	}

	static void HabitacionBlaine()
	{
		GameObject nivel = Nivel(out CutScene apertura);
		Accion<Delay>("Entrada", apertura.gameObject).m_DelayTimeInSeconds = 0.5f;

		OTContainer andar = Contenedor("SpritesAndar", nivel), quieta = Contenedor("SpritesQuieta", nivel), habla = Contenedor("SpritesHabla", nivel);
		OTAnimatingSprite alicia = Sprite<OTAnimatingSprite>("Alicia", nivel, -300, -250, -5, 60, 150);
		MoveConDedo mover = alicia.gameObject.AddComponent<MoveConDedo>();
		alicia.gameObject.AddComponent<WayPointWalk>();
		mover.walkSprites = andar;
		mover.standSprites = quieta;
		mover.talkSprites = habla;
		mover.walkAnimacion = Animacion("AnimacionAndar", nivel, andar, 4);
		mover.standAnimacion = Animacion("AnimacionQuieta", nivel, quieta, 1);
		mover.talkAnimacion = Animacion("AnimacionHabla", nivel, habla, 2);
		mover.AnimacionPorDefecto = "DD";
		// Destino starts at Alicia's own x and y. A walk started before Destino moves finishes at
		// once, because WayPointWalk stops when the distance is within one step.
		mover.Destino = Objeto("Destino", nivel, -300, -250);
		// This mask has only bit 8 set (256), which matches the floor's layer below.
		mover.CapaAreaWayPoint = 1 << CapaSuelo;
		alicia.animation = mover.standAnimacion;
		alicia.spriteContainer = quieta;
		IdentificaActores actores = nivel.AddComponent<IdentificaActores>();
		actores.ActorData.Add(new IdentificaActores.DatosActor { IdActor = Actores.Alicia, StrIdActor = "Alicia", SpriteActor = alicia, AnimacionHabla = mover.talkAnimacion, AnimacionStand = mover.standAnimacion });

		GameObject suelo = Objeto("Suelo", nivel, 0, -250, 0);
		suelo.tag = "WayPoints";
		suelo.layer = CapaSuelo;
		// The floor spans 1280 by 260 around y -250, that is from y -380 to -120.
		suelo.AddComponent<BoxCollider>().size = new Vector3(1280, 260, 1);

		GameObject cama = Objeto("Cama", nivel, -400, 100, -1);
		cama.tag = "Resaltes";
		cama.AddComponent<BoxCollider>().size = new Vector3(240, 140, 1);
		cama.AddComponent<MeshRenderer>();
		// The bed's PulsoObjeto points at CutSceneCama. Its actions are listed in this order: the
		// conversation, then the two CambiaValorBolso actions that set the Hamburguesa and Tabasco
		// bag flags to true.
		PulsoObjeto pulso = cama.AddComponent<PulsoObjeto>();
		pulso.ToolTip = "Cama";
		CutScene escenaCama = CutScene("CutSceneCama", cama);
		pulso.CutSceneObjeto = escenaCama.gameObject;
		Conversacion("ConversacionCama", escenaCama.gameObject, "A001", "A002");
		foreach (string objeto in new[] { "Hamburguesa", "Tabasco" })
		{
			CambiaValorBolso da = Accion<CambiaValorBolso>("Da" + objeto, escenaCama.gameObject);
			da.NombreVariable = objeto;
			da.Valor = true;
		}

		Sprite<OTSprite>("Ambar", nivel, -150, -280, -4, 80, 60, "Perra");
		Sprite<OTSprite>("Mesa", nivel, 350, 0, -2, 160, 100);
		// CutSceneMesa and CutSceneAlicia are plain objects whose child named Accion holds the
		// CutScene. These are the names that the HamburguesaConTodo interactions give.
		Conversacion("ConversacionMesa", CutScene("Accion", Objeto("CutSceneMesa", nivel)).gameObject, "A003");
		Conversacion("ConversacionAlicia", CutScene("Accion", Objeto("CutSceneAlicia", nivel)).gameObject, "A004");
	}
}
