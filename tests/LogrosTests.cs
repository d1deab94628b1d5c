/*
 * Plays a new game and checks the achievements kept by Estados. Counters set with
 * ActualizarValorLogro become completed achievements once they reach their thresholds, and
 * completion is written to the datos save. Each change is followed by a ten-second wait before
 * checking.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LogrosTests : Juego
{
	/// <summary>
	/// The loops set each counter to umbral minus 1 to show nothing unlocks early, then to umbral
	/// to show each one unlocks.
	/// </summary>
	static readonly (string nombre, int umbral)[] Umbrales = {
		("combinaciones", 100), ("latas", 10), ("pirata", 3), ("sociable", 600), ("observador", 108000), ("bromas", 3) };

	[Fact]
	public void LosLogrosAlcanzadosSeDesbloqueanYSeGuardan()
	{
		Gestion g = NuevaPartida();
		Estados estados = g.GetComponent<Estados>();
		Player("click Cama");
		Espera(5);
		Assert.True(estados.ObtenerValorLogro("sociable") > 0);
		Assert.True(estados.ObtenerValorLogro("rapido") > 0);
		estados.ActualizarValorLogro("combinaciones", 100);
		Espera(10);
		Assert.True(estados.esLogroCompletado("combinaciones"));
		// Once the game is ended, both nohaguardado and rapido are expected to be complete.
		g.SetEndOfGame();
		Espera(10);
		Assert.True(estados.esLogroCompletado("nohaguardado") && estados.esLogroCompletado("rapido"));
		// Quitting writes the save, which must contain a line marking combinaciones complete.
		Application.Quit();
		Assert.Contains("completado True combinaciones", File.ReadAllLines(Fichero("datos")));
	}

	[Fact]
	public void CadaLogroPideSuUmbral()
	{
		Gestion g = NuevaPartida();
		Estados estados = g.GetComponent<Estados>();
		foreach ((string nombre, int umbral) in Umbrales) estados.ActualizarValorLogro(nombre, umbral - 1);
		// With nohaguardado2 at 1, ending the game is expected not to grant nohaguardado.
		estados.ActualizarValorLogro("nohaguardado2", 1);
		g.SetEndOfGame();
		Espera(10);
		foreach ((string nombre, int umbral) in Umbrales) Assert.False(estados.esLogroCompletado(nombre), nombre);
		Assert.False(estados.esLogroCompletado("nohaguardado"));
		foreach ((string nombre, int umbral) in Umbrales) estados.ActualizarValorLogro(nombre, umbral);
		Espera(10);
		foreach ((string nombre, int umbral) in Umbrales) Assert.True(estados.esLogroCompletado(nombre), nombre);
	}
}
