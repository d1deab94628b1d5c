/*
 * Drives whole play sessions through player commands and Gestion messages to check starting,
 * continuing, pausing, saving and loading a game. Each test begins with NuevaPartida, which
 * reaches HabitacionBlaine. The continue test then quits, resets with NuevaEjecucion while keeping
 * the same save folder, and starts again to read back what was written.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PartidaTests : Juego
{
	/// <summary>
	/// First throws when no bag item has that name, so a misspelled name fails the test instead of
	/// reading false.
	/// </summary>
	static bool EnBolso(string nombre) => Gestion._ObjetosBolso.First(o => o.NombreObjeto == nombre).Activo;

	[Fact]
	public void NuevaPartidaLlegaALaHabitacionConElBolsoVacio()
	{
		Gestion g = NuevaPartida();
		Assert.Equal("HabitacionBlaine", Application.loadedLevelName);
		Assert.Equal("00 Gestion", Busca("NIVEL").transform.parent.name);
		Assert.True(Activo("BotonBolso"));
		Assert.False(Activo("PantallaCarga"));
		Assert.DoesNotContain(Gestion._ObjetosBolso, o => o.Activo);
		// Once the new game starts, the datos file holds a nivel 2 line and the screen state is 0.
		Assert.Contains("nivel 2", File.ReadAllLines(Fichero("datos")));
		Assert.Equal(0, Gestion.EstadoPantalla);
	}

	[Fact]
	public void ContinuarDevuelveNivelBolsoYContadores()
	{
		NuevaPartida();
		Player("click Cama");
		Espera(5);
		// Space, then dragging the burger onto the Tabasco, makes HamburguesaConTodo, which after
		// reloading replaces the plain burger in the bag.
		Player("key Space", "drag Hamburguesa Tabasco");
		Gestion.objGestion.GetComponent<Estados>().ActualizarLogroCompletado("sociable", true);
		Application.Quit();
		// NuevaEjecucion resets statics and the engine but keeps persistentDataPath, so the next
		// start sees the files written by the quit above.
		NuevaEjecucion();
		Arranca();
		Player("click Continuar");
		Espera(3);
		Estados estados = Gestion.objGestion.GetComponent<Estados>();
		Assert.Equal("HabitacionBlaine", Application.loadedLevelName);
		Assert.True(EnBolso("HamburguesaConTodo"));
		Assert.False(EnBolso("Hamburguesa"));
		Assert.Equal(1, estados.ObtenerValorLogro("nohaguardado2"));
		Assert.True(estados.esLogroCompletado("sociable"));
	}

	[Fact]
	public void SinPartidaLosEstadosVuelvenASusValoresDeInicio()
	{
		NuevaPartida();
		Estados estados = Gestion.objGestion.GetComponent<Estados>();
		Estados._ListaEstados[0].valor = true;
		estados.ActualizarValorLogro("latas", 3);
		estados.SalvaFichero("partida");
		// Reading a missing file is expected to clear _DatosLeidos and return states and counters
		// to their starting values. An unknown achievement reads as -1, and reading partida back
		// restores the saved values.
		estados.LeeFichero("no-existe", false);
		Assert.False(Estados._DatosLeidos);
		Assert.False(Estados._ListaEstados[0].valor);
		Assert.Equal(0, estados.ObtenerValorLogro("latas"));
		Assert.Equal(-1, estados.ObtenerValorLogro("desconocido"));
		estados.LeeFichero("partida", false);
		Assert.True(Estados._DatosLeidos);
		Assert.True(Estados._ListaEstados[0].valor);
		Assert.Equal(3, estados.ObtenerValorLogro("latas"));
	}

	[Fact]
	public void PausaVuelveAlJuegoYAlMenuPrincipal()
	{
		NuevaPartida();
		Player("click BotonMenu");
		Frames(2);
		Assert.True(Activo("MenuPausa"));
		// While paused the level sits at x -10000 and the screen state is 1000. Volver moves it
		// back to 0.
		Assert.Equal(-10000, Busca("NIVEL").transform.position.x);
		Assert.Equal(1000, Gestion.EstadoPantalla);
		Player("click Volver");
		Assert.False(Activo("MenuPausa"));
		Assert.Equal(0, Busca("NIVEL").transform.position.x);
		Assert.True(Activo("BotonMenu"));
		Player("click BotonMenu");
		Frames(2);
		Player("click Ir al menu principal");
		Frames(2);
		Assert.Equal("MENU_INICIO", Application.loadedLevelName);
		// Going to the main menu must leave exactly one 00 Gestion object.
		Assert.Single(Engine.Objects, o => o.name == "00 Gestion");
		Assert.True(Activo("Nueva partida"));
	}

	[Fact]
	public void GuardarYCargarUnaPartidaConNombre()
	{
		NuevaPartida();
		Player("click BotonMenu");
		Frames(2);
		// CargarMenu with Salva opens the menu for saving. Volver is expected to clear MenuGrabar
		// while the menu stays open.
		Gestion.objGestion.SendMessage("CargarMenu", "Salva");
		Assert.True(Activo("MenuCarga"));
		Player("click Volver");
		Assert.False(Gestion.MenuGrabar);
		Assert.True(Activo("MenuCarga"));
		Gestion.CambiaEstadoObjBolso("Tabasco", true);
		// The save is made with Tabasco held, and the item is dropped before loading, so only the
		// load can bring it back.
		Gestion.objGestion.SendMessage("SalvaPartida", "partida1");
		Assert.False(Activo("MenuCarga"));
		Gestion.CambiaEstadoObjBolso("Tabasco", false);
		Gestion.objGestion.SendMessage("CargarMenu", "Carga");
		Assert.True(Gestion.MenuCargar);
		Gestion.objGestion.SendMessage("CargaPartida", "partida1");
		Espera(3);
		Assert.True(EnBolso("Tabasco"));
		Assert.Equal("HabitacionBlaine", Application.loadedLevelName);
		Assert.Equal("00 Gestion", Busca("NIVEL").transform.parent.name);
		Assert.Equal(0, Gestion.EstadoPantalla);
	}
}
