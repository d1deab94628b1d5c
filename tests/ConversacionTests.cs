/*
 * Tests the Conversacion dialogue component. They cover subtitles and their colour, timed pieces
 * split by <pN> marks, skipping a line with Escape, the event and child it switches on when done,
 * and random single-line mode. The helper builds a level whose IdentificaActores entry ties Alicia
 * to a talk and a stand animation, so the tests can check which one the actor shows.
 */
using UnityEngine;
using Xunit;

public class ConversacionTests : Juego
{
	OTAnimatingSprite actor;
	OTAnimation habla, quieta;

	/// <summary>
	/// Each call builds a fresh NIVEL and overwrites the actor and animation fields, so one test
	/// uses it once.
	/// </summary>
	Conversacion Conversacion(params string[] clips)
	{
		Conversacion c = null;
		Escena(() =>
		{
			GameObject nivel = Escenas.Objeto("NIVEL", null);
			actor = Escenas.Objeto("Alicia", nivel).AddComponent<OTAnimatingSprite>();
			habla = Escenas.Objeto("Habla", nivel).AddComponent<OTAnimation>();
			quieta = Escenas.Objeto("Quieta", nivel).AddComponent<OTAnimation>();
			actor.animation = quieta;
			nivel.AddComponent<IdentificaActores>().ActorData.Add(new IdentificaActores.DatosActor { IdActor = Actores.Alicia, StrIdActor = "Alicia", SpriteActor = actor, AnimacionHabla = habla, AnimacionStand = quieta });
			c = Escenas.Conversacion("Conversacion", nivel, clips);
		});
		return c;
	}

	static string Texto => Gestion._TextoDialogoBase.GetComponent<OTTextSprite>().text;

	static int Sociable => Gestion.objGestion.GetComponent<Estados>().ObtenerValorLogro("sociable");

	[Fact]
	public void HablaConSubtitulosColorYEscapeSaltaLinea()
	{
		Arranca();
		// A001's transcription is replaced with two pieces, followed by 0.2 and 1 second pauses,
		// so the skip below can be seen cutting them short.
		Gestion.ListaAudioTraduccion[Gestion.ListaAudioClips.IndexOf("A001")] = "What a big bed.<p0.2>Dos<p1>";
		Conversacion c = Conversacion("A001", "A002");
		c.gameObject.active = true;
		Frames(1);
		Assert.Equal("What a big bed.", Texto);
		// The subtitle tint must equal (1, 0.8, 0.8, 128); Color equality here tolerates only tiny
		// differences per channel.
		Assert.Equal(new Color(1, 0.8f, 0.8f, 128), Gestion._TextoDialogoBase.GetComponent<OTTextSprite>().tintColor);
		Assert.Same(habla, actor.animation);
		Assert.Equal(100, Gestion.EstadoPantalla);
		// Escape skips the rest of A001 straight to A002's first piece, which is still shown 0.3
		// seconds later.
		Player("key Escape");
		Assert.Equal("Here's a burger", Texto);
		Espera(0.3f);
		Assert.Equal("Here's a burger", Texto);
		Espera(1.5f);
		Assert.False(c.gameObject.active);
		Assert.Same(quieta, actor.animation);
		Assert.Equal(string.Empty, Texto);
		// Two lines leave a sociable count of 3, against 1 for the single random line in the last
		// test.
		Assert.Equal(3, Sociable);
	}

	[Fact]
	public void CadaTrozoSeMuestraSuPausaAntesDeLaLineaSiguiente()
	{
		Arranca();
		Gestion.ListaAudioTraduccion[Gestion.ListaAudioClips.IndexOf("A001")] = "Uno<p2>Dos<p1>";
		Conversacion("A001", "A002").gameObject.active = true;
		Frames(1);
		Assert.Equal("Uno", Texto);
		// Uno is followed by a 2 second pause, so it is still shown at 1.5 and replaced by Dos at
		// 2.5. Dos's 1 second pause brings A002 by 3.5, and its second piece follows by 4.
		Espera(1.5f);
		Assert.Equal("Uno", Texto);
		Espera(1);
		Assert.Equal("Dos", Texto);
		Espera(1);
		Assert.Equal("Here's a burger", Texto);
		Espera(0.5f);
		Assert.Equal(" and tabasco.", Texto);
	}

	[Fact]
	public void AlAcabarEsperaSuEventoYActivaSuHijo()
	{
		Arranca();
		Conversacion c = Conversacion("A001");
		GameObject evento = Escenas.Objeto("Evento", null, 0, 0, 0, false), hijo = Escenas.Objeto("Hijo", null, 0, 0, 0, false);
		c.AccionEvento = evento;
		c.hijo = hijo;
		c.gameObject.active = true;
		// When its lines end, the conversation switches on its event and keeps the child off. Only
		// after the event is switched off again does the child come on, and the conversation
		// itself stays active.
		Espera(1.5f);
		Assert.True(evento.active);
		Assert.False(hijo.active);
		evento.active = false;
		Frames(2);
		Assert.True(hijo.active);
		Assert.True(c.gameObject.active);
	}

	[Fact]
	public void AleatoriaDiceUnaSolaLinea()
	{
		Arranca();
		Conversacion c = Conversacion("A004", "A005", "A006");
		c.m_RandomText = true;
		c.gameObject.active = true;
		Frames(1);
		Assert.Contains(Texto, new[] { "Mmm, spicy.", "That doesn't work.", "That makes no sense." });
		Espera(1.2f);
		Assert.False(c.gameObject.active);
		Assert.Equal(1, Sociable);
	}
}
