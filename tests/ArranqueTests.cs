/*
 * Tests start-up and the main menu. They cover the saved fullscreen setting, the menu shown when
 * there is no saved game, starting straight from a level, quitting with or without a played game,
 * the language menu, and the instruction pages.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ArranqueTests : Juego
{
	[Fact]
	public void ArrancaEnElMenuSinContinuarCuandoNoHayPartida()
	{
		// A fullscreen file holding 1 in the working directory is expected to start the game in
		// fullscreen. The finally deletes it so later tests start without it, even if Arranca
		// throws.
		File.WriteAllText("fullscreen", "1\n");
		try { Arranca(); }
		finally { File.Delete("fullscreen"); }
		Assert.True(Screen.fullScreen);
		Assert.Equal("MENU_INICIO", Application.loadedLevelName);
		Assert.True(Activo("Nueva partida"));
		Assert.False(Activo("Continuar"));
		Assert.Equal(Language.English, LanguageManager.CurrentLanguage);
		Assert.Contains("A001", Gestion.ListaAudioClips);
	}

	[Fact]
	public void EmpezarDesdeUnNivelCargaEseNivelUnaVez()
	{
		Gestion.KGStartGameFromLevel("HabitacionBlaine");
		Frames(3);
		Assert.Equal("HabitacionBlaine", Application.loadedLevelName);
		// The level's NIVEL object is expected to end up under 00 Gestion, and sending
		// IrAlMenuPrincipal to the Gestion object returns to the menu.
		Assert.Equal("00 Gestion", Busca("NIVEL").transform.parent.name);
		Gestion.objGestion.SendMessage("IrAlMenuPrincipal");
		Frames(3);
		Assert.Equal("MENU_INICIO", Application.loadedLevelName);
	}

	[Fact]
	public void SalirGuardaSoloSiSeHaJugado()
	{
		Arranca();
		Player("click Salir");
		Assert.True(Engine.QuitRequested);
		// Quitting from the menu with no game played writes no datos file. After a fresh run and a
		// new game, Application.Quit is expected to write it, which is why the file is deleted
		// first.
		Assert.False(File.Exists(Fichero("datos")));
		NuevaEjecucion();
		NuevaPartida();
		File.Delete(Fichero("datos"));
		Application.Quit();
		Assert.True(File.Exists(Fichero("datos")));
	}

	[Fact]
	public void ElMenuDeIdiomasTraduceTextosYTranscripciones()
	{
		Arranca();
		Player("click Spanish");
		Assert.Equal(Language.Spanish, LanguageManager.CurrentLanguage);
		Assert.Equal("Cómo jugar", Busca("Como jugar").GetComponent<OTTextSprite>().text);
		Assert.Equal("Vaya cama más grande.<p1>", Gestion.ListaAudioTraduccion[0]);
	}

	[Fact]
	public void ComoJugarCambiaLasPaginasYVuelve()
	{
		Arranca();
		Player("click Como jugar");
		Assert.True(Activo("MenuInstrucciones"));
		Assert.False(Activo("MenuInicio"));
		Assert.True(Activo("Instrucciones 1"));
		Assert.False(Activo("Instrucciones 2"));
		Player("click Siguiente");
		Assert.True(Activo("Instrucciones 2"));
		Assert.False(Activo("Instrucciones 1"));
		// The highlight's tint alpha is read now and compared after five frames, to show the fade
		// keeps changing it.
		Material fundido = Busca("Siguiente Resalte").renderer.material;
		float alfa = fundido.GetColor("_TintColor").a;
		Frames(5);
		Assert.NotEqual(alfa, fundido.GetColor("_TintColor").a);
		Busca("Anterior").GetComponent<ShadeButton>().audio = null;
		Player("point Anterior", "click Anterior");
		Assert.True(Activo("MenuInicio"));
		Assert.False(Activo("MenuInstrucciones"));
	}
}
