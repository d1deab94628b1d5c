/*
 * Checks the keypad and letter puzzles by building their objects directly, then activating helper
 * components as the puzzle's buttons would. Teclado loads level 0 and builds a Pulsaciones keypad
 * with one cutscene per code, six asterisks, and paired dash and error markers. It keeps that
 * keypad in p for Activa to use. Activos reports which indexed objects are on as a string of
 * digits.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Escenas;

public class PuzzlesTests : Juego
{
	Pulsaciones p;

	/// <summary>
	/// Each name ends in its index, which Activos relies on, and every object starts inactive.
	/// </summary>
	static GameObject[] Objetos(string nombre, int n) => Enumerable.Range(0, n).Select(i => Objeto(nombre + i, null, 0, 0, 0, false)).ToArray();

	void Teclado(params int[] codigos)
	{
		Arranca();
		Escena(() =>
		{
			p = Objeto("Teclado", null).AddComponent<Pulsaciones>();
			p.codigos = codigos;
			p.cutscenes = codigos.Select((c, i) => CutScene("Codigo" + i, null).gameObject).ToArray();
			p.asterisks = Objetos("Asterisco", 6);
			p.Ok = Objeto("Ok", null, 0, 0, 0, false);
			p.animacionFail = Objeto("Fallo", null, 0, 0, 0, false);
			p.animaciones = Objetos("Animacion", 2);
			p.errores = new bool[2];
			p.activos = new bool[2];
			p.dashoff = Objetos("DashOff", 2);
			p.dashon = Objetos("DashOn", 2);
			p.dasherroff = Objetos("ErrOff", 2);
			p.dasherron = Objetos("ErrOn", 2);
		});
	}

	void Activa<T>(int numero = 0) where T : MonoBehaviour
	{
		T a = Objeto(typeof(T).Name, null, 0, 0, 0, false).AddComponent<T>();
		// Reflection lets one helper serve every button type through its gestor and numero fields.
		// GetField returns null for a type without numero, and the ?. then skips it.
		typeof(T).GetField("gestor").SetValue(a, p);
		typeof(T).GetField("numero")?.SetValue(a, numero);
		// The object is switched on only after its fields are set, so anything it does on becoming
		// active already has them.
		a.gameObject.active = true;
	}

	void Pulsa(string digitos)
	{
		// d - '0' turns a digit character into its number; for example, '5' gives 5.
		foreach (char d in digitos) Activa<PulsarNumero>(d - '0');
	}

	/// <summary>
	/// Only the last character of each name is kept, which holds while indices stay below 10.
	/// </summary>
	static string Activos(string prefijo) => string.Concat(Engine.Objects.Where(g => g.active && g.name.StartsWith(prefijo)).Select(g => g.name.Last()));

	[Fact]
	public void SeisDigitosDelCodigoLanzanSuCutScene()
	{
		// Five digits light asterisks 0 to 4. The sixth completes 123456, the second code, so Ok
		// and Codigo1 come on and Codigo0 stays off.
		Teclado(654321, 123456);
		Pulsa("12345");
		Assert.Equal("01234", Activos("Asterisco"));
		Assert.False(Activo("Ok"));
		Pulsa("6");
		Assert.True(Activo("Ok") && Activo("Codigo1") && !Activo("Codigo0"));
		Assert.Equal("boton terminal", Gestion.objGestion.GetComponent<AudioSource>().clip.name);
	}

	[Fact]
	public void SeptimaPulsacionEmpiezaOtroCodigoYResetBorra()
	{
		Teclado(123456, 12345);
		// The seventh press is expected to start a new entry with one asterisk. The following
		// 12345 makes the entry 012345, which is expected to match the code 12345.
		Pulsa("1234560");
		Assert.Equal("0", Activos("Asterisco"));
		Assert.False(Activo("Ok") || Activo("Codigo1"));
		Pulsa("12345");
		Assert.True(Activo("Ok") && Activo("Codigo1"));
		Pulsa("12");
		// PulsarReset clears the asterisks and Ok, and a full 123456 afterwards is accepted again.
		Activa<PulsarReset>();
		Assert.Equal("", Activos("Asterisco") + Activos("Ok"));
		Pulsa("123456");
		Assert.True(Activo("Ok"));
	}

	[Fact]
	public void GuionesErroresYAnimacionesDelTeclado()
	{
		Teclado(123456);
		Escena(() =>
		{
			IluminarBoton b = Sprite<OTSprite>("Boton", null, -500, 300, -95, 40, 40).gameObject.AddComponent<IluminarBoton>();
			b.gestor = p;
		});
		// With no errors marked, ActivarAnimaciones leaves the failure animation off.
		Activa<ActivarAnimaciones>();
		Assert.False(Activo("Fallo"));
		Activa<ActivarError>(1);
		Activa<ActivarDash>(0);
		Activa<ActivarDash>(1);
		Assert.Equal("0", Activos("DashOff"));
		Assert.Equal("1", Activos("ErrOff"));
		// Pointing at the button lights dash 0, and pointing away turns it back off.
		Player("point Boton");
		Assert.Equal("0", Activos("DashOn"));
		Player("point -600 -350");
		Assert.Equal("0", Activos("DashOff"));
		Activa<DesactivarError>(1);
		// After clearing error 1 and adding an error with MasError, ActivarAnimaciones shows both
		// dash off markers, the failure animation and only the first animation.
		Activa<MasError>();
		Activa<ActivarAnimaciones>();
		Assert.Equal("01", Activos("DashOff"));
		Assert.True(Activo("Fallo") && Activo("Animacion0") && !Activo("Animacion1"));
		Activa<DesactivarDash>(0);
		// Deactivating dash 0 leaves only dash 1's off marker on among all dash and error markers.
		Assert.Equal("1", Activos("DashOff") + Activos("DashOn") + Activos("ErrO"));
	}

	[Fact]
	public void LasTresLetrasBienGiradasLanzanLaCutSceneFinal()
	{
		Gestion g = Arranca();
		Escena(() =>
		{
			MesaLetras mesa = Objeto("Mesa", null).AddComponent<MesaLetras>();
			mesa.cutsceneFinal = CutScene("Final", null).gameObject;
			GameObject[] huecos = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				OTSprite h = Sprite<OTSprite>("Hueco" + i, null, -300 + 200 * i, 200, -95, 100, 100);
				h.image = new Texture2D { name = "vacio" };
				PositionMesaLetras m = h.gameObject.AddComponent<PositionMesaLetras>();
				m.position = huecos[i] = h.gameObject;
				m.sonido = "Blop";
				OTSprite s = Sprite<OTSprite>("Letra" + i, null, -300 + 200 * i, -100, -95, 60, 60);
				s.gameObject.AddComponent<MeshCollider>();
				LetraPuzzle l = s.gameObject.AddComponent<LetraPuzzle>();
				// Letters 0 and 2 are c and letter 1 is i. Each slot starts with a texture named
				// vacio.
				l.letra = i == 1 ? letras.i : letras.c;
				l.letra_bk = s.gameObject;
				l.letraMouse = new Texture2D { name = "Cursor" + i };
				l.sonido = "Blop";
			}
			mesa.p1 = huecos[0];
			mesa.p2 = huecos[1];
			mesa.p3 = huecos[2];
		});
		// Clicking a letter picks it up: the cursor shows its letraMouse texture and the letter's
		// renderer hides.
		Player("click Letra0");
		Assert.Equal("Cursor0", g.SpriteRaton.image.name);
		Assert.False(Busca("Letra0").GetComponent<MeshRenderer>().enabled);
		// Three clicks on slot 0 after picking the c leave it showing letra_c_angulo_2. Slot 1
		// gets the i the same way, then letter 2 is picked up.
		Player("click Hueco0", "click Hueco0", "click Hueco0", "click Letra1", "click Hueco1", "click Hueco1", "click Hueco1", "click Letra2");
		Assert.Equal("letra_c_angulo_2", Busca("Hueco0").GetComponent<OTSprite>().image.name);
		Assert.False(Activo("Final"));
		// Placing the last letter returns the cursor to RatonOff, and with all three letters
		// placed the final cutscene starts.
		Player("click Hueco2");
		Assert.Equal("RatonOff", g.SpriteRaton.image.name);
		Assert.True(Activo("Final"));
	}
}
