using System.IO;
using UnityEngine;
using Xunit;

public class ArranqueTests : Juego
{
	[Fact]
	public void ArrancaEnElMenuSinContinuarCuandoNoHayPartida()
	{
		Arranca();
		Assert.Equal("MENU_INICIO", Application.loadedLevelName);
		Assert.True(Activo("Nueva partida"));
		Assert.False(Activo("Continuar"));
		Assert.Equal(Language.English, LanguageManager.CurrentLanguage);
		Assert.Contains("A001", Gestion.ListaAudioClips);
	}
}
