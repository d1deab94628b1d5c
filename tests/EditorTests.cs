/*
 * Tests the editing helpers of Conversacion, Cuestionario, CutScene and IdentificaActores. Each
 * test adds, moves and deletes entries or fills in missing actors, then checks the resulting order
 * and, where the component plays, that play follows it.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Escenas;

public class EditorTests : Juego
{
	[Fact]
	public void ConversacionEditadaDiceSusLineasEnElNuevoOrden()
	{
		Arranca();
		Conversacion c = null;
		Escena(() => c = Conversacion("Charla", Objeto("Escena", null), "A001", "A002", "A003"));
		c.AddRegistro();
		Assert.Equal("", c.Linea[3].Texto);
		// Moving the first entry up and the last down change nothing. MoveDown(0) then gives A002
		// A001 A003, and MoveUp(2) gives A002 A003 A001, before the added empty line at 3 is
		// deleted.
		c.MoveUp(0);
		c.MoveDown(3);
		c.MoveDown(0);
		c.MoveUp(2);
		c.BorraRegistro(3);
		Assert.Equal(new[] { "A002", "A003", "A001" }, c.Linea.Select(l => l.Audio.name));
		c.gameObject.active = true;
		Frames(1);
		Assert.Equal("Here's a burger", Gestion._TextoDialogoBase.GetComponent<OTTextSprite>().text);
	}

	[Fact]
	public void CuestionarioOrdenaSusLineasYBorrarDestruyeSuConversacion()
	{
		Cuestionario cu = Objeto("Preguntas", null, 0, 0, 0, false).AddComponent<Cuestionario>();
		foreach (string n in new[] { "P1", "P2", "P3" })
			cu.AddRegistro(new Cuestionario.LineaCuestionario { Texto = n, ConversacionGO = Objeto(n, null) });
		// P1 P2 P3: the two edge moves change nothing, MoveUp(2) gives P1 P3 P2, and MoveDown(0)
		// gives P3 P1 P2. Deleting index 1 removes P1, and its conversation object is expected to
		// be destroyed.
		cu.MoveUp(0);
		cu.MoveDown(2);
		cu.MoveUp(2);
		cu.MoveDown(0);
		cu.BorraRegistro(1);
		Assert.Equal(new[] { "P3", "P2" }, cu.LineaC.Select(l => l.Texto));
		Assert.Null(Busca("P1"));
	}

	[Fact]
	public void CutSceneEditadaEmpiezaPorSuNuevaPrimeraAccion()
	{
		Arranca();
		CutScene cs = null;
		Escena(() =>
		{
			cs = CutScene("Escena", null);
			foreach (string n in new[] { "A", "B", "C" })
				Accion<Delay>(n, cs.gameObject).m_DelayTimeInSeconds = 1;
		});
		cs.AddAccion(Objeto("D", cs.gameObject, 0, 0, 0, false), Accion.Delay);
		// A B C D: the two edge moves change nothing, MoveDown(0) gives B A C D, and MoveUp(3)
		// gives B A D C. DeleteAct(1) then removes A and destroys its object.
		cs.MoveUp(0);
		cs.MoveDown(3);
		cs.MoveDown(0);
		cs.MoveUp(3);
		cs.DeleteAct(1);
		Assert.Equal(new[] { "B", "D", "C" }, cs.ListaAcciones.Select(g => g.name));
		Assert.Equal(Accion.Delay, cs.TipoAccion.Single());
		Assert.Null(Busca("A"));
		cs.gameObject.active = true;
		Frames(1);
		// Only the first action, B, runs in the first frame, since its one-second Delay holds back
		// D.
		Assert.True(Activo("B"));
		Assert.False(Activo("D"));
	}

	[Fact]
	public void AltaDatosAnadeCadaActorQueFaltaUnaVez()
	{
		IdentificaActores ia = Objeto("NIVEL", null).AddComponent<IdentificaActores>();
		ia.ActorData.Add(new IdentificaActores.DatosActor { IdActor = Actores.Alicia, StrIdActor = "Ali" });
		ia.ListaActores.AddRange(new[] { Actores.Alicia, Actores.Ambar, Actores.Ambar });
		// AltaDatos is called twice. Alicia already has data and Ambar is listed twice, yet only
		// one Ambar entry is expected, with its enum name as StrIdActor.
		ia.AltaDatos();
		ia.AltaDatos();
		Assert.Equal(new[] { "Ali", "Ambar" }, ia.ActorData.Select(d => d.StrIdActor));
	}
}
