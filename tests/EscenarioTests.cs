/*
 * Builds small scenes by hand through Juego's Escena helper and the Escenas factory methods, then
 * checks how individual components behave as frames pass or as player commands arrive. The
 * components covered are triggers, animations, fades, perspective, camera-following, screen setup
 * and a web button. Each test declares its objects as null locals and fills them inside the Escena
 * lambda, so every object exists before Awake and OnEnable run. The helpers at the top build a
 * two-frameset animation, a sprite on a fresh object, a trigger box, and a capture of console
 * output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Escenas;

public class EscenarioTests : Juego
{
	/// <summary>
	/// The two framesets end at 5 and run from 6 to 9, which gives the components under test two
	/// distinct animations to pick from or move between.
	/// </summary>
	static OTAnimation Anim(GameObject g)
	{
		OTAnimation a = g.AddComponent<OTAnimation>();
		a.framesets = new[] { new OTAnimationFrameset { endFrame = 5 }, new OTAnimationFrameset { startFrame = 6, endFrame = 9 } };
		return a;
	}

	/// <summary>
	/// Every position argument to Objeto is zero, so the sprite sits at the origin. Passing activo
	/// as false lets a test create hidden sprites that the component under test is expected to
	/// switch on.
	/// </summary>
	static T Dibujo<T>(string nombre, bool activo = true) where T : OTSprite => Objeto(nombre, null, 0, 0, 0, activo).AddComponent<T>();

	/// <summary>
	/// The trigger box is 50 by 50 and 100 deep, centred at x. Moving the tested sprite to that x
	/// therefore puts it inside the box.
	/// </summary>
	static T Disparador<T>(string nombre, float x) where T : MonoBehaviour
	{
		GameObject g = Objeto(nombre, null, x);
		BoxCollider c = g.AddComponent<BoxCollider>();
		c.isTrigger = true;
		c.size = new Vector3(50, 50, 100);
		return g.AddComponent<T>();
	}

	/// <summary>
	/// Console.Out is restored in finally, so a failing assertion inside hacer still leaves the
	/// console as it was. The captured text is returned only when hacer finishes normally.
	/// </summary>
	static string Salida(Action hacer)
	{
		TextWriter antes = Console.Out;
		StringWriter s = new StringWriter();
		Console.SetOut(s);
		try { hacer(); }
		finally { Console.SetOut(antes); }
		return s.ToString();
	}

	/// <summary>
	/// Alicia starts at x -600, away from the triggers at 0, 200 and 400. Each Va step moves her
	/// and then lets two frames pass so the enter and exit events can be handled.
	/// </summary>
	[Fact]
	public void LosDisparadoresMuevenEncendenEIluminan()
	{
		OTAnimatingSprite moto = null;
		CambiaZ puerta = null;
		Escena(() =>
		{
			moto = Sprite<OTAnimatingSprite>("Alicia", null, -600, 0, 0, 10, 10);
			puerta = Disparador<CambiaZ>("Puerta", 0);
			puerta.distancia = 5;
			Disparador<TocaMoto>("Moto", 200).queactivo = Objeto("MotoEncendida", null, 0, 0, 0, false);
			Ilumina luz = Disparador<Ilumina>("Farola", 400);
			luz.modelo = moto;
			luz.ColorTinta = new Color(1, 0, 0);
			luz.VelocidadFade = 50;
		});
		void Va(float x) { moto.position = new Vector2(x, 0); Frames(2); }
		Va(0);
		// Entering the door trigger is expected to move the door to z equal to distancia, 5.
		// Moving on to 200 brings it back to 0.
		Assert.Equal(5, puerta.transform.position.z);
		Va(200);
		Assert.Equal(0, puerta.transform.position.z);
		// The bike trigger swaps itself for its queactivo object: the hidden MotoEncendida comes
		// on and Moto goes off.
		Assert.True(Activo("MotoEncendida"));
		Assert.False(Activo("Moto"));
		Va(400);
		// Under the streetlight her tint becomes ColorTinta. Two frames after she returns to -600,
		// the tint is expected to be gray.
		Assert.Equal(new Color(1, 0, 0), moto._tintColor);
		Va(-600);
		Assert.Equal(Color.gray, moto._tintColor);
	}

	[Fact]
	public void LasAnimacionesSeRepitenAlAzarYLaIntroPasaAlBucle()
	{
		// Arranca loads level 0 first so Gestion exists. The blop clip comes from Resources and is
		// given as both random-animation sounds.
		Arranca();
		OTAnimatingSprite pez = null;
		Animations intro = null;
		AudioClip blop = (AudioClip)Resources.Load("Sfx/Blop", typeof(AudioClip));
		Escena(() =>
		{
			pez = Dibujo<OTAnimatingSprite>("Pez");
			AnimacionesAleatorias al = pez.gameObject.AddComponent<AnimacionesAleatorias>();
			al.AnimacionAleatoria = Anim(pez.gameObject);
			al.NumeroDeVeces = new[] { 2, 3 };
			al.Sonidos = new[] { blop, blop };
			intro = Objeto("Intro", null).AddComponent<Animations>();
			// One animation object serves as the intro's load, logo and loop animation, and only
			// carga starts with it assigned.
			intro.animationCarga = intro.animationLogo = intro.animationLoop = Anim(intro.gameObject);
			intro.carga = Dibujo<OTAnimatingSprite>("Carga", false);
			intro.logo = Dibujo<OTAnimatingSprite>("Logo", false);
			intro.loop = Dibujo<OTAnimatingSprite>("Bucle", false);
			intro.carga.animation = intro.animationCarga;
			intro.frameJump = true;
			intro.frameCypher = 3;
		});
		// clean is sent before any frame runs. One frame later, some AudioSource is expected to be
		// playing blop.
		intro.SendMessage("clean");
		Frames(1);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioSource>(), a => a.clip == blop && a.isPlaying);
		// After six more frames the logo sprite is expected on. After 100 more, the loop sprite is
		// on, carga is off and the fish is still animating.
		Frames(6);
		Assert.True(Activo("Logo"));
		Frames(100);
		Assert.True(pez.isPlaying);
		Assert.True(Activo("Bucle"));
		Assert.False(Activo("Carga"));
	}

	[Fact]
	public void PeceraYFondoRojoSeFundenYSeApagan()
	{
		ControlPecera p = null;
		ControlFondoRojo calor = null;
		Escena(() =>
		{
			// Both controllers are built on inactive objects and switched on together at the next
			// step. They therefore start only when the test enables them.
			p = Objeto("Pecera", null, 0, 0, 0, false).AddComponent<ControlPecera>();
			p.colliderBoton = Objeto("Boton", null).AddComponent<MeshCollider>();
			p.peceraBase = Dibujo<OTAnimatingSprite>("Base");
			p.peceraMuerta = Dibujo<OTAnimatingSprite>("Muerta", false);
			p.peceraHirviendo = Dibujo<OTAnimatingSprite>("Hirviendo", false);
			p.empanhamiento = Dibujo<OTAnimatingSprite>("Empanhamiento", false);
			p.vapor = Dibujo<OTAnimatingSprite>("Vapor", false);
			p.empanhamiento.animation = p.vapor.animation = Anim(p.gameObject);
			p.frameCambioPeceras = 2;
			calor = Objeto("Calor", null, 0, 0, 0, false).AddComponent<ControlFondoRojo>();
			calor.fondoRojo = Dibujo<OTSprite>("FondoRojo", false);
		});
		p.gameObject.active = calor.gameObject.active = true;
		Frames(10);
		// After ten frames with frameCambioPeceras at 2, the button collider is off, the boiling
		// tank has replaced the base, and the steam alpha reads 0.1.
		Assert.False(p.colliderBoton.enabled);
		Assert.True(Activo("Hirviendo"));
		Assert.False(Activo("Base"));
		Assert.Equal(0.1f, p.vapor.tintColor.a, 3);
		// The test hides the fogging sprite before waiting 100 frames. By then the tank object has
		// switched itself off and the button collider is back on.
		p.empanhamiento.gameObject.active = false;
		Frames(100);
		Assert.False(p.gameObject.active);
		Assert.True(p.colliderBoton.enabled);
		// The red background has faded to an alpha near 0.05 and its controller is off. Enabling
		// the controller again for 60 frames ends with FondoRojo inactive.
		Assert.InRange(calor.fondoRojo.tintColor.a, 0.0499f, 0.051f);
		Assert.False(calor.gameObject.active);
		calor.gameObject.active = true;
		Frames(60);
		Assert.False(Activo("FondoRojo"));
	}

	[Fact]
	public void ProfundidadYEscalaSegunLaAltura()
	{
		Arranca();
		perspectiva paseante = null;
		PasaYaZ sombra = null;
		Escena(() =>
		{
			// The walker stands at y -192 with factor 2 and a child animating sprite. After one
			// frame its scale is expected to be 0.5 on x and y.
			paseante = Objeto("Paseante", null, 200, -192).AddComponent<perspectiva>();
			Objeto("Cuerpo", paseante.gameObject).AddComponent<OTAnimatingSprite>();
			paseante.factor = 2;
			sombra = Objeto("Sombra", null, 0, 100).AddComponent<PasaYaZ>();
			sombra.referencia = Objeto("Suelo", null, 0, 40).transform;
		});
		Frames(1);
		// The shadow at y 100 against a floor reference at y 40 ends at z 60, which is 100 minus
		// 40.
		Assert.Equal(60, sombra.transform.position.z);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0), paseante.transform.localScale);
		Assert.Equal(11.2f, Camera.main.transform.position.x, 3);
		// Moving the walker to x 50 at the same height leaves the camera at x 11.2 after five
		// frames.
		paseante.transform.position = new Vector3(50, -192, 0);
		Frames(5);
		Assert.Equal(11.2f, Camera.main.transform.position.x, 3);
	}

	[Fact]
	public void SiguenALaCamaraYAlRaton()
	{
		Arranca();
		// The view is set to (100, 50) before the scene exists. The Gui object fitted to it is
		// expected to stay at that position after the view goes back to the origin.
		OT.view.position = new Vector2(100, 50);
		Raton raton = null;
		Escena(() =>
		{
			Objeto("Nubes", null).AddComponent<SigueCamara>().zz = 30;
			Objeto("Marca", null).AddComponent<PosicionarEnPantalla>().PosicionRelativa = new Vector3(1, 0, 10);
			Objeto("Gui", null).AddComponent<AjustaAVista>().Vista = OT.view;
			raton = Objeto("Cursor", null).AddComponent<Raton>();
			raton.ots = Dibujo<OTSprite>("Flecha");
			raton.otts = Dibujo<OTTextSprite>("Pista");
			raton.RatonOn = new Texture2D();
			Dibujo<OTSprite>("Aguja").gameObject.AddComponent<TestRotateTowards>().target = Objeto("Norte", null, 0, 100).AddComponent<OTSprite>();
		});
		// Pointing at (300, 200) makes the arrow sprite show RatonOn and sit at the cursor. The
		// needle at the origin turns to 90 degrees, facing Norte straight above it at (0, 100).
		Player("point 300 200");
		Assert.Equal(raton.RatonOn, raton.ots.image);
		Assert.Equal(new Vector2(300, 200), raton.ots.position);
		Assert.Equal(90, Busca("Aguja").transform.rotation.eulerAngles.z, 3);
		OT.view.position = new Vector2();
		Frames(1);
		// With the view back at the origin, the clouds keep z 30 from zz and the marker, placed at
		// relative x 1, is expected at (640, -384, -490).
		Assert.Equal(new Vector3(0, 0, 30), Busca("Nubes").transform.position);
		Assert.Equal(new Vector3(640, -384, -490), Busca("Marca").transform.position);
		Assert.Equal(new Vector3(100, 50, 0), Busca("Gui").transform.position);
	}

	[Fact]
	public void AjustesDePantallaAlArrancar()
	{
		Arranca();
		OTSprite fondo = null;
		// The scene build and its first frame run under Salida, so anything printed while starting
		// is captured, including both data paths.
		string salida = Salida(() =>
		{
			Escena(() =>
			{
				Objeto("Aspecto", null).AddComponent<CamaraSetAspectRatio>();
				fondo = Dibujo<OTSprite>("Fondo");
				// With ImagenSize (1, 720), the background width is expected to become 1280.
				fondo.gameObject.AddComponent<EscalaObjetoSegunVista>().ImagenSize = new Vector2(1, 720);
				Objeto("Guia", null).AddComponent<MeshRenderer>().gameObject.AddComponent<ApagarEnPlay>();
				Objeto("Flechas", null).AddComponent<VisibleSegunPlataforma>();
				Objeto("Rutas", null).AddComponent<mierad>();
				JustificaTextosVetical j = Objeto("Textos", null, 0, 100).AddComponent<JustificaTextosVetical>();
				j.distancia = 30;
				// The list holds a null entry. The last object is expected at y 40, which is 100
				// minus 2 times 30, matching its index 2 with the null counted.
				j.ListaObjetos = new[] { j.gameObject, null, Objeto("Ultimo", null) };
			});
			Frames(1);
		});
		Camera cam = Camera.main;
		Assert.Equal(0.03125f, cam.rect.y, 4);
		Assert.Equal(1280, fondo.size.x, 2);
		Assert.True(Activo("BackgroundCam"));
		Assert.False(Busca("Guia").renderer.enabled);
		Assert.True(Activo("Flechas"));
		Assert.Contains(Application.persistentDataPath, salida);
		Assert.Contains(Application.streamingAssetsPath, salida);
		Assert.Equal(new Vector3(0, 40, 0), Busca("Ultimo").transform.position);
		// At 1600 by 768 the camera rect is offset on x by about 0.0733. At 1366 by 768 there is
		// no offset, and BackgroundCam, active before, switches off.
		Screen.SetResolution(1600, 768, false);
		Frames(1);
		Assert.Equal(0.0733f, cam.rect.x, 4);
		Screen.SetResolution(1366, 768, false);
		Frames(1);
		Assert.Equal(0, cam.rect.x);
		Assert.False(Activo("BackgroundCam"));
	}

	[Fact]
	public void BotonWebSeIluminaSuenaYAbreLaWeb()
	{
		Arranca();
		Botonweb web = null;
		Escena(() =>
		{
			web = Objeto("Web", null, -500, 300, -50).AddComponent<Botonweb>();
			web.gameObject.AddComponent<BoxCollider>();
			web.audio = web.gameObject.AddComponent<AudioSource>();
			web.brillico = Dibujo<OTAnimatingSprite>("Brillo", false);
			web.clip1 = "Blep";
			web.clip2 = "resalte";
		});
		string salida = Salida(() =>
		{
			// Pointing at the button turns on the glow and loads the clip2 sound. Clicking plays
			// clip1, and the OpenURL call shows up in the captured output.
			Player("point Web");
			Assert.True(Activo("Brillo"));
			Assert.Equal("resalte", web.audio.clip.name);
			Player("click Web");
		});
		Assert.True(web.audio.isPlaying);
		Assert.Equal("Blep", web.audio.clip.name);
		Assert.Contains("OpenURL: www.studio-site.example/", salida);
		// Pointing away at (0, -300) turns the glow off again.
		Player("point 0 -300");
		Assert.False(Activo("Brillo"));
	}
}
