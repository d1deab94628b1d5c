/*
 * Tests CutScene ordering. A helper builds a cutscene of three actions that each switch on their
 * own marker, and Reproduce runs it frame by frame, recording the order in which the markers come
 * on. The tests cover the default in-order run, random mode running a single action, sequential
 * mode running the next action on each play, and a cutscene with no actions.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Escenas;

public class CutSceneTests : Juego
{
	GameObject[] marcas;

	CutScene Escena3(bool aleatoria = false, bool secuencial = false)
	{
		CutScene c = null;
		Escena(() =>
		{
			c = CutScene("Escena", null);
			c.EjecucionAleatoria = aleatoria;
			c.Secuencial = secuencial;
			marcas = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				marcas[i] = Objeto("Marca" + i, null, 0, 0, 0, false);
				ApagaEnciende a = Accion<ApagaEnciende>("Accion" + i, c.gameObject);
				a.Objeto = marcas[i];
				a.Estado = true;
			}
		});
		return c;
	}

	string Reproduce(CutScene c)
	{
		string hechas = "";
		c.gameObject.active = true;
		// At most 20 frames are run, stopping early once the cutscene has switched itself off.
		for (int f = 0; f < 20 && c.gameObject.active; f++)
		{
			Frames(1);
			// Each marker index is recorded once, on the first frame it is seen. Markers that come
			// on in the same frame are added highest index first, so 012 shows three separate
			// frames in order, where a single frame would give 210.
			for (int i = 2; i >= 0; i--)
				if (marcas[i].active && !hechas.Contains(i.ToString())) hechas += i;
		}
		// Markers are switched off afterwards so the next play starts with none on.
		foreach (GameObject m in marcas) m.active = false;
		return hechas;
	}

	[Fact]
	public void EjecutaSusAccionesEnOrdenBloqueandoLaPantalla()
	{
		Arranca();
		CutScene c = Escena3();
		c.gameObject.active = true;
		Assert.Equal(100, Gestion.EstadoPantalla);
		Assert.Equal("012", Reproduce(c));
		Assert.False(c.gameObject.active);
		Assert.Equal(0, Gestion.EstadoPantalla);
	}

	[Fact]
	public void AleatoriaEjecutaUnaYSecuencialAvanzaHastaLaUltima()
	{
		Arranca();
		CutScene a = Escena3(aleatoria: true);
		string[] jugadas = Enumerable.Range(0, 8).Select(_ => Reproduce(a)).ToArray();
		Assert.All(jugadas, j => Assert.Single(j));
		Assert.True(jugadas.Distinct().Count() > 1);
		CutScene s = Escena3(secuencial: true);
		// Sequential mode runs one action per play, advancing each time and then repeating the
		// last: 0, 1, 2, 2.
		Assert.Equal(new[] { "0", "1", "2", "2" }, new[] { Reproduce(s), Reproduce(s), Reproduce(s), Reproduce(s) });
	}

	[Fact]
	public void SinAccionesEnciendeElPrimerHijoDelObjetoNombrado()
	{
		Arranca();
		CutScene c = null;
		Escena(() =>
		{
			Objeto("Parpadeo", Objeto("Icono", null), 0, 0, 0, false);
			c = CutScene("Escena", null);
			// With no actions, naming Icono is expected to switch on its first child, Parpadeo, at
			// once.
			c.CutsceneName = "Icono";
		});
		c.gameObject.active = true;
		Assert.True(Activo("Parpadeo"));
	}
}
