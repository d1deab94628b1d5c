/*
 * Tests pointer input on a level. They cover hover tooltips, clicking an object to start its
 * cutscene, and a highlight winning over an NPC, while nothing reacts once the screen is blocked.
 * They also cover walking Alicia to a clicked point and choosing a walk frameset from the
 * direction of travel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ClicsTests : Juego
{
	[Fact]
	public void PasarPorEncimaMuestraElToolTipYClicarLanzaSuCutscene()
	{
		Gestion g = NuevaPartida();
		Player("point Cama");
		Assert.Equal("Blaine's bed", g.TextoRaton.text);
		Assert.Equal("RatonOn", g.SpriteRaton.image.name);
		Assert.True(g.GetComponent<Estados>().ObtenerValorLogro("observador") > 0);
		Player("click Cama");
		Espera(0.2f);
		Assert.True(Activo("CutSceneCama"));
		Assert.Equal("What a big bed.", g.TextoDialogoBase.GetComponent<OTTextSprite>().text);
		Assert.Equal(100, Gestion.EstadoPantalla);
	}

	[Fact]
	public void ElResalteGanaAlNpcYNadaActuaConLaPantallaBloqueada()
	{
		NuevaPartida();
		GameObject npc = null;
		Escena(() =>
		{
			// Blaine gets a 100 by 100 box at (-400, 100, -3) and the NPC tag. The click on Cama
			// is expected to start the bed's cutscene and leave CharlaBlaine off.
			npc = Escenas.Objeto("Blaine", Busca("NIVEL"), -400, 100, -3);
			npc.tag = "NPC";
			npc.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
			npc.AddComponent<PulsoObjeto>().CutSceneObjeto = Escenas.Objeto("CharlaBlaine", npc, 0, 0, 0, false);
		});
		Player("click Cama");
		Assert.True(Activo("CutSceneCama"));
		Assert.False(Activo("CharlaBlaine"));
		Vector3 alicia = Busca("Alicia").transform.position;
		// While the bed cutscene runs, a ground click must not move Alicia. Later, with screen
		// state forced to 70, a click on Blaine must not start his talk either.
		Player("click 0 -250");
		Espera(1);
		Assert.Equal(alicia, Busca("Alicia").transform.position);
		Gestion.EstadoPantalla = 70;
		Player("click Blaine");
		Assert.False(Activo("CharlaBlaine"));
	}

	[Fact]
	public void ClicarElSueloLlevaAAliciaAndandoYLaDejaQuieta()
	{
		NuevaPartida();
		OTAnimatingSprite alicia = Busca("Alicia").GetComponent<OTAnimatingSprite>();
		MoveConDedo mover = alicia.GetComponent<MoveConDedo>();
		Player("click 0 -200");
		Espera(0.2f);
		Assert.Same(mover.walkAnimacion, alicia.animation);
		Assert.Equal("RR", alicia.animationFrameset);
		Assert.True(alicia.isPlaying);
		Espera(3);
		// Alicia is expected within one unit of the clicked point but at z -5, whatever z the
		// click target has.
		Assert.True(Vector3.Distance(new Vector3(0, -200, -5), alicia.transform.position) < 1);
		Assert.Same(mover.standAnimacion, alicia.animation);
		Assert.Equal(0, Gestion.EstadoPantalla);
		// Moving the Destino object and sending VeteA starts a walk without a click.
		mover.Destino.transform.position = new Vector3(-200, -300, 0);
		alicia.SendMessage("VeteA");
		Espera(3);
		Assert.True(Vector3.Distance(new Vector3(-200, -300, -5), alicia.transform.position) < 1);
		// From about (-200, -300), looking at (0, -290) is 200 units right and 10 up, so the
		// right-facing frameset RR is expected.
		mover.MirarHaciaLugar(new Vector3(0, -290, 0));
		Assert.Equal("RR", alicia.animationFrameset);
		CambiaRopa ropa = null;
		// CambiaRopa is expected to replace the actor's walk animation with its AnimationWalk when
		// switched on, and then to switch itself off.
		Escena(() => ropa = Escenas.Objeto("Ropa", Busca("NIVEL"), 0, 0, 0, false).AddComponent<CambiaRopa>());
		ropa.Actor = mover;
		OTAnimation habla = ropa.AnimationWalk = mover.talkAnimacion;
		ropa.gameObject.active = true;
		Assert.Same(habla, mover.walkAnimacion);
		Assert.False(ropa.gameObject.active);
	}

	/// <summary>
	/// Each row gives the frameset count, the target and the expected frameset. With 4 framesets
	/// only RR, LL, UU and DD exist, so (100, 10) gives right and (-10, -100) gives down. With 8,
	/// the diagonals are added, so (100, 100) gives UR, (-100, -100) gives DL, and (0, 100) still
	/// gives UU.
	/// </summary>
	[Theory]
	[InlineData(4, 100, 10, "RR")]
	[InlineData(4, -100, 10, "LL")]
	[InlineData(4, -10, -100, "DD")]
	[InlineData(8, 100, 100, "UR")]
	[InlineData(8, -100, -100, "DL")]
	[InlineData(8, 0, 100, "UU")]
	public void LaDireccionEligeSuFrameset(int framesets, float x, float y, string esperado)
	{
		Arranca();
		MoveConDedo mover = null;
		Escena(() =>
		{
			mover = Escenas.Objeto("Alicia", null).AddComponent<MoveConDedo>();
			OTAnimation andar = mover.gameObject.AddComponent<OTAnimation>();
			// The range keeps the first 4 or 8 names, and each frameset is a single frame numbered
			// by its index.
			andar.framesets = new[] { "RR", "LL", "UU", "DD", "UR", "UL", "DR", "DL" }[..framesets]
				.Select((n, i) => new OTAnimationFrameset { name = n, startFrame = i, endFrame = i }).ToArray();
			mover.walkAnimacion = andar;
			mover.gameObject.AddComponent<OTAnimatingSprite>().animation = andar;
		});
		Frames(1);
		mover.PosDestino = new Vector3(x, y, 0);
		mover.CambiaAnimacion();
		Assert.Equal(esperado, mover.GetComponent<OTAnimatingSprite>().animationFrameset);
	}
}
