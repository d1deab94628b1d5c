/*
 * Tests the Cuestionario question menu. Each line wraps a Conversacion built from one audio clip
 * and is offered as a text option. The tests check highlighting, lines removed once asked, lines
 * filtered by a state variable, returning to a parent menu, and the Preguntar por button that asks
 * about a PDA object. Options are found by their visible text, and asking means clicking one and
 * waiting for its conversation to finish.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CuestionarioTests : Juego
{
	static Cuestionario Menu(GameObject padre, params string[] clips)
	{
		// The menu is built inactive, so a test can set its lines' flags before switching it on.
		Cuestionario c = Escenas.Objeto("Cuestionario", padre, 0, 0, 0, false).AddComponent<Cuestionario>();
		foreach (string clip in clips)
			c.LineaC.Add(new Cuestionario.LineaCuestionario { ConversacionGO = Escenas.Conversacion("C" + clip, c.gameObject, clip).gameObject });
		return c;
	}

	/// <summary>
	/// Only active objects with a tag other than Untagged count, so the same words shown by an
	/// untagged object are ignored.
	/// </summary>
	static bool Muestra(string texto) => Engine.Objects.Any(g => g.active && g.tag != "Untagged" && g.GetComponent<OTTextSprite>()?.text == texto);

	static void Pregunta(string texto)
	{
		Player("click " + texto);
		// 1.5 seconds is enough, in these tests, for the asked line's conversation to finish and
		// the options to return.
		Espera(1.5f);
	}

	[Fact]
	public void PreguntaResaltaLaLineaYLaQuitaAlVolver()
	{
		NuevaPartida();
		Cuestionario c = null;
		Escena(() => c = Menu(Busca("NIVEL"), "A001", "A004"));
		c.Volver = Escenas.Conversacion("Adios", c.gameObject, "A006").gameObject;
		c.LineaC[0].BorraAlAcabar = true;
		c.LineaC[1].SalirDelCuestionario = true;
		c.gameObject.active = true;
		Frames(1);
		Player("point What a big bed.");
		OTTextSprite linea = Engine.Objects.First(g => g.tag == "LineaCuestionario").GetComponent<OTTextSprite>();
		Assert.Equal("Fuente Seleccion Preguntas", linea.spriteContainer.name);
		Player("click What a big bed.");
		Assert.True(Busca("CA001").active);
		// While the asked conversation plays, no option is shown. After it, the asked line is
		// gone, and the other option and the Volver conversation's text are both offered.
		Assert.False(Muestra("Mmm, spicy."));
		Espera(1.5f);
		Assert.False(Muestra("What a big bed."));
		Assert.True(Muestra("Mmm, spicy.") && Muestra("That makes no sense."));
		Pregunta("Mmm, spicy.");
		Assert.False(c.gameObject.active);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Finish"));
		Assert.Equal(0, Gestion.EstadoPantalla);
	}

	[Fact]
	public void SoloMuestraLasLineasCuyoEstadoCoincide()
	{
		Arranca();
		Cuestionario c = null;
		Escena(() => c = Menu(null, "A001", "A003", "A004", "A005"));
		foreach ((int i, string variable, bool estado) in new[] { (1, "CamaVista", true), (2, "CamaVista", false), (3, "NoExiste", false) })
		{
			c.LineaC[i].UsamosVariable = true;
			c.LineaC[i].Variable = variable;
			c.LineaC[i].EstadoVariable = estado;
		}
		c.gameObject.active = true;
		Frames(1);
		Assert.True(Muestra("What a big bed.") && Muestra("Mmm, spicy."));
		Assert.False(Muestra("The burger goes on the table.") || Muestra("That doesn't work."));
	}

	[Fact]
	public void SinLineasQueMostrarElCuestionarioSeCierra()
	{
		NuevaPartida();
		Cuestionario c = null;
		Escena(() => c = Menu(Busca("NIVEL"), "A001", "A004"));
		// Both lines are removed once asked, so after the second question no option objects
		// remain, the menu closes, and screen state is back to 0.
		c.LineaC.ForEach(l => l.BorraAlAcabar = true);
		c.gameObject.active = true;
		Frames(1);
		Pregunta("What a big bed.");
		Assert.True(Muestra("Mmm, spicy."));
		Pregunta("Mmm, spicy.");
		Assert.False(c.gameObject.active);
		Assert.Empty(GameObject.FindGameObjectsWithTag("LineaCuestionario"));
		Assert.Equal(0, Gestion.EstadoPantalla);
	}

	[Fact]
	public void VolverNivelAnteriorVuelveAlCuestionarioPadre()
	{
		NuevaPartida();
		Cuestionario padre = null, hijo = null;
		Escena(() =>
		{
			padre = Menu(Busca("NIVEL"), "A001", "A004");
			// The child menu hangs under the conversation of the parent's second line, and Padre
			// links it back. Asking Mmm, spicy. opens the child, and asking its first line, marked
			// VolverNivelAnterior, brings back both parent options.
			hijo = Menu(padre.LineaC[1].ConversacionGO, "A003", "A005");
			hijo.Padre = padre.gameObject;
		});
		padre.LineaC[1].hijo = hijo.gameObject;
		hijo.LineaC[0].VolverNivelAnterior = true;
		padre.gameObject.active = true;
		Frames(1);
		Pregunta("Mmm, spicy.");
		Assert.True(Muestra("The burger goes on the table."));
		Assert.False(Muestra("What a big bed."));
		Pregunta("The burger goes on the table.");
		Assert.False(Muestra("The burger goes on the table."));
		Assert.True(Muestra("What a big bed.") && Muestra("Mmm, spicy."));
	}

	[Fact]
	public void PreguntarPorAbreLaPDAYSuBotonDaLaRespuesta()
	{
		NuevaPartida();
		Cuestionario c = null;
		Escena(() => c = Menu(Busca("NIVEL"), "A001"));
		GameObject respuesta = Escenas.Conversacion("Respuesta", c.gameObject, "A003").gameObject;
		// Tabasco is added with respuesta as its answer. Clicking it in the PDA is expected to
		// close the PDA and start that conversation.
		c.ListaObjetosPDA.Add("Tabasco");
		c.ListaObjetosPDAOk.Add(respuesta);
		c.gameObject.active = true;
		Frames(1);
		Player("click Preguntar por");
		Assert.True(Activo("PDA") && Activo("Tabasco"));
		Assert.False(Activo("Cafe"));
		Assert.False(Muestra("What a big bed."));
		Player("click Tabasco");
		Assert.False(Activo("PDA") || Activo("Tabasco"));
		Assert.True(respuesta.active);
		Assert.Equal("The burger goes on the table.", Gestion._TextoDialogoBase.GetComponent<OTTextSprite>().text);
		// Switching the menu off and on again must leave a single PreguntaPor object, not one per
		// activation.
		c.gameObject.active = false;
		c.gameObject.active = true;
		Frames(1);
		Assert.Single(GameObject.FindGameObjectsWithTag("PreguntaPor"));
	}
}
