/*
 * Tests the bag (Bolso): opening and closing it, combining two objects, dropping an object on the
 * scene, on nothing or back on the bag, and using Ambar as a cursor object. Most tests first reach
 * a state where Alicia holds two objects, by clicking the bed and waiting for its cutscene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BolsoTests : Juego
{
	/// <summary>
	/// First throws InvalidOperationException when no bag entry has that name, rather than giving
	/// false.
	/// </summary>
	static bool EnBolso(string nombre) => Gestion._ObjetosBolso.First(o => o.NombreObjeto == nombre).Activo;

	/// <summary>A new game whose highlight's cutscene has given Alicia the two objects.</summary>
	Gestion ConDosObjetos()
	{
		Gestion g = NuevaPartida();
		Player("click Cama");
		Espera(5);
		return g;
	}

	[Fact]
	public void ElBolsoSeAbreConLosObjetosQueSeTienenYSeCierra()
	{
		Gestion g = ConDosObjetos();
		Assert.Equal("BolsoOnMat", g.IconoBolso.renderer.material.name);
		Player("key Space");
		Assert.True(Activo("Bolso"));
		Assert.True(Activo("Hamburguesa") && Activo("Tabasco"));
		Assert.False(Activo("HamburguesaConTodo"));
		Assert.Equal("BolsoOffMat", g.IconoBolso.renderer.material.name);
		Frames(1);
		// An open bag is screen state 70, and closing it with the button returns the state to 0.
		Assert.Equal(70, Gestion.EstadoPantalla);
		Player("click BotonBolso");
		Assert.False(Activo("Bolso") || Activo("Hamburguesa"));
		Assert.Equal(0, Gestion.EstadoPantalla);
		Player("click BotonBolso");
		Assert.True(Activo("Bolso"));
		// Creating an object with CierraBolso is expected to shut the bag and also switch that
		// object itself off.
		Escena(() => Escenas.Objeto("Cierra", Busca("NIVEL")).AddComponent<CierraBolso>());
		Assert.False(Activo("Bolso") || Activo("Cierra"));
	}

	[Fact]
	public void DosObjetosCombinadosDanElTercero()
	{
		ConDosObjetos();
		Player("key Space", "drag Hamburguesa Tabasco");
		Assert.True(EnBolso("HamburguesaConTodo") && Activo("HamburguesaConTodo"));
		Assert.False(EnBolso("Hamburguesa") || EnBolso("Tabasco"));
		Assert.False(Activo("RespuestasDrop"));
		Player("rclick HamburguesaConTodo");
		Assert.True(Busca("CutSceneAlicia").transform.GetChild(0).gameObject.active);
		Assert.False(Activo("Bolso"));
	}

	[Fact]
	public void SoltarSobreLaEscenaSobreNadaOSobreElBolso()
	{
		ConDosObjetos();
		Estados estados = Gestion.objGestion.GetComponent<Estados>();
		// Dropping on empty ground at (250, -200) is expected to show the drop answer, count one
		// combination, and put Hamburguesa at (-200, -200, -30).
		Player("key Space", "drag Hamburguesa 250 -200");
		Assert.True(Activo("RespuestasDrop"));
		Assert.Equal(1, estados.ObtenerValorLogro("combinaciones"));
		Assert.Equal(new Vector3(-200, -200, -30), Busca("Hamburguesa").transform.position);
		Espera(3);
		Player("drag Tabasco 0 300");
		Assert.False(Activo("Bolso") || Activo("Tabasco"));
		Assert.Equal(new Vector3(-100, -200, -30), Busca("Tabasco").transform.position);
		Assert.True(EnBolso("Tabasco"));
		Espera(3);
		// HamburguesaConTodo is put in the bag directly, without combining, so that it can be
		// dropped on the Mesa.
		Gestion.CambiaEstadoObjBolso("HamburguesaConTodo", true);
		Player("key Space", "drag HamburguesaConTodo Mesa");
		Assert.True(Busca("CutSceneMesa").transform.GetChild(0).gameObject.active);
		Assert.False(EnBolso("HamburguesaConTodo") || Activo("Bolso"));
	}

	[Fact]
	public void AmbarEnElCursorLanzaLaCutsceneDelObjetoOLaRespuesta()
	{
		Gestion g = NuevaPartida();
		Player("click Ambar");
		Assert.Equal("Perra", g.SpriteRaton.image.name);
		Player("click Cama");
		Assert.True(Activo("RespuestasDrop"));
		Assert.Equal("RatonOff", g.SpriteRaton.image.name);
		Espera(3);
		// Giving the bed a PulsoObjBolso interaction that names CutSceneMesa changes the result of
		// the same Ambar-then-bed clicks: they start that cutscene instead of the generic answer.
		Busca("Cama").AddComponent<PulsoObjBolso>().ListaInteracciones = new[] {
			new PulsoObjBolso.InteraccionObjetoBolso { CutScene = "CutSceneMesa" } };
		Player("click Ambar", "click Cama");
		Assert.True(Busca("CutSceneMesa").transform.GetChild(0).gameObject.active);
	}
}
