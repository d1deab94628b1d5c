/*
 * Tests the actions a cutscene or level object runs. Each test starts a game, builds objects under
 * the level's NIVEL object inside an Escena callback, switches them on, and checks the scene after
 * a set wait or number of frames. The first two tests also switch on the loading screen. They
 * check that it stays up while a Delay action is still pending and goes off once the cutscene has
 * ended.
 */
using UnityEngine;
using Xunit;
using static Escenas;

public class AccionesTests : Juego
{
	/// <summary>
	/// The path is looked up again on every read, so it finds whichever NIVEL object the current
	/// level holds at that moment.
	/// </summary>
	static GameObject Nivel => GameObject.Find("/00 Gestion/NIVEL");

	[Fact]
	public void LasAccionesDeUnaCutSceneCambianLaEscena()
	{
		Gestion g = NuevaPartida();
		OTAnimatingSprite alicia = Busca("Alicia").GetComponent<OTAnimatingSprite>();
		g.pantallaCarga.SetActiveRecursively(true);
		EjecutaAnimacion anima = null;
		// All six actions hang under the cutscene, which the Arranque object's Inicio switches on.
		// The asserts after half a second expect each action's effect. The exception is the
		// one-second Delay, which keeps Espera and the loading screen active until it runs out.
		Escena(() =>
		{
			GameObject lampara = Objeto("Lampara", Nivel);
			Objeto("Bombilla", lampara);
			CutScene c = CutScene("Escena", Nivel);
			Objeto("Arranque", Nivel).AddComponent<Inicio>().ObjetoParaActivar = c.gameObject;
			ApagaEnciende apaga = Accion<ApagaEnciende>("Apaga", c.gameObject);
			apaga.Objeto = lampara;
			apaga.recursivo = true;
			CambiaValorVariable cambia = Accion<CambiaValorVariable>("Cambia", c.gameObject);
			cambia.NombreVariable = "CamaVista";
			cambia.Valor = true;
			Accion<Destruye>("Destruye", c.gameObject).ListaDestroy = new[] { Objeto("Jarron", Nivel) };
			Accion<SoundByDemand>("Suena", c.gameObject).sound = "Blep";
			anima = Accion<EjecutaAnimacion>("Anima", c.gameObject);
			anima.Actor = alicia;
			anima.NombreAnimacion = "UU";
			Accion<Delay>("Espera", c.gameObject).m_DelayTimeInSeconds = 1;
		});
		Espera(0.5f);
		Assert.False(Activo("Lampara") || Activo("Bombilla"));
		Assert.True(Estados._ListaEstados.Find(e => e.nombre == "CamaVista").valor);
		Assert.Null(Busca("Jarron"));
		Assert.Equal("Blep", g.AudioMenu.clip.name);
		Assert.Equal("UU", alicia.animationFrameset);
		Assert.True(Activo("Espera") && Activo("PantallaCarga"));
		Espera(1);
		Assert.False(Activo("Escena") || Activo("Arranque") || Activo("PantallaCarga"));
		// looping is set just before the animation action runs again with VolverAlEstadoAnterior
		// on, and the assert expects it to still be true afterwards.
		alicia.looping = true;
		anima.VolverAlEstadoAnterior = true;
		anima.gameObject.active = true;
		Espera(1);
		Assert.True(alicia.looping);
	}

	[Fact]
	public void UnInicioDeUnaCutSceneEsperaASuObjetoAntesDeQuitarLaPantallaDeCarga()
	{
		Gestion g = NuevaPartida();
		g.pantallaCarga.SetActiveRecursively(true);
		CutScene c = null;
		Escena(() =>
		{
			c = CutScene("Escena", Nivel);
			Accion<SoundByDemand>("Suena", c.gameObject).sound = "Blep";
			// Espera starts inactive and only the Inicio action switches it on. The test checks
			// that the Luz action after it waits for that one-second Delay before it runs.
			GameObject espera = Objeto("Espera", Nivel, 0, 0, 0, false);
			espera.AddComponent<Delay>().m_DelayTimeInSeconds = 1;
			Accion<Inicio>("Arranque", c.gameObject).ObjetoParaActivar = espera;
			ApagaEnciende enciende = Accion<ApagaEnciende>("Enciende", c.gameObject);
			enciende.Objeto = Objeto("Luz", Nivel, 0, 0, 0, false);
			enciende.Estado = true;
		});
		// Here the cutscene is switched on directly, with no Inicio outside it.
		c.gameObject.active = true;
		Espera(0.5f);
		Assert.True(Activo("Espera") && Activo("PantallaCarga") && !Activo("Luz"));
		Espera(1);
		Assert.False(Activo("Espera") || Activo("PantallaCarga") || Activo("Escena"));
		Assert.True(Activo("Luz"));
	}

	[Fact]
	public void BloqueoYRefrescoMientrasSeJuega()
	{
		NuevaPartida();
		Animations intro = null;
		Escena(() =>
		{
			intro = Objeto("Intro", Nivel).AddComponent<Animations>();
			OTAnimation a = Objeto("AnimacionIntro", Nivel).AddComponent<OTAnimation>();
			a.framesets = new[] { new OTAnimationFrameset { name = "A", startFrame = 2, endFrame = 5 } };
			// One animation whose frameset A spans frames 2 to 5 serves as logo, loading and loop
			// animation. carga starts on frame 4, so the check below can see it back at 2, the
			// frameset's start.
			intro.animationLogo = intro.animationCarga = intro.animationLoop = a;
			intro.carga = Objeto("Carga", Nivel, 0, 0, 0, false).AddComponent<OTAnimatingSprite>();
			intro.logo = Objeto("Logo", Nivel).AddComponent<OTAnimatingSprite>();
			intro.loop = Objeto("Loop", Nivel).AddComponent<OTAnimatingSprite>();
			intro.carga.animation = intro.logo.animation = intro.loop.animation = a;
			intro.carga.frameIndex = 4;
			Accion<Refresh>("Refresca", Nivel).animItem = intro;
			Accion<BloqueoPantalla>("Bloqueo", Nivel);
		});
		Busca("Refresca").active = true;
		// Refresca is expected to have switched itself off again after a single activation.
		Assert.True(Activo("Carga") && intro.carga.isPlaying && !Activo("Logo") && !Activo("Loop") && !Activo("Refresca"));
		Assert.Equal(2, intro.carga.frameIndex);
		Busca("Bloqueo").active = true;
		// Screen state 100 is only expected after a frame has run, while switching Bloqueo off
		// clears bloqueoPantalla at once.
		Frames(1);
		Assert.Equal(100, Gestion.EstadoPantalla);
		Busca("Bloqueo").active = false;
		Assert.False(Gestion.bloqueoPantalla);
	}

	[Fact]
	public void CargadorYVolverInicioCambianDeNivel()
	{
		NuevaPartida();
		Escena(() => Accion<CargardorDeNivel>("Carga", Nivel).Nivel = "VideoInicio");
		Busca("Carga").active = true;
		// Two frames are run before the loaded level's name is read; the way back to the menu is
		// given three.
		Frames(2);
		Assert.Equal("VideoInicio", Application.loadedLevelName);
		Escena(() => Accion<volverInicio>("Vuelve", Nivel));
		Busca("Vuelve").active = true;
		Frames(3);
		Assert.Equal("MENU_INICIO", Application.loadedLevelName);
		Assert.True(Activo("Nueva partida"));
	}
}
