using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine, fresh statics and its own save folder, with the player's levels.</summary>
public abstract class Juego : IDisposable
{
	static readonly (FieldInfo campo, object valor)[] Estaticos =
		typeof(Gestion).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
			.SelectMany(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
			.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

	protected Juego()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "juego-" + Guid.NewGuid());
		Directory.CreateDirectory(Application.persistentDataPath);
		NuevaEjecucion();
	}

	/// <summary>A new run of the player on the same save folder.</summary>
	protected static void NuevaEjecucion()
	{
		// The statics go back to their first values; a list or dictionary to a fresh copy of it.
		foreach ((FieldInfo campo, object valor) in Estaticos)
			campo.SetValue(null, valor is ICollection && !(valor is Array) ? Activator.CreateInstance(valor.GetType(), valor) : valor);
		string guardado = Application.persistentDataPath;
		Engine.Reset();
		Application.persistentDataPath = guardado;
		Escenas.Registra();
	}

	public virtual void Dispose()
	{
		Directory.Delete(Application.persistentDataPath, true);
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>Starts as the player does: level 0, then a few frames.</summary>
	protected Gestion Arranca()
	{
		Application.LoadLevel(0);
		Frames(2);
		return Gestion.objGestion.GetComponent<Gestion>();
	}

	/// <summary>Starts and plays a new game up to HabitacionBlaine.</summary>
	protected Gestion NuevaPartida()
	{
		Gestion g = Arranca();
		Player("click Nueva partida");
		Espera(3);
		return g;
	}

	/// <summary>Makes a scene's objects as a level would: Awake and OnEnable once all are made.</summary>
	protected static void Escena(Action make) => Engine.Build(make);

	protected static void Player(params string[] comandos)
	{
		foreach (string c in comandos) Program.Ejecuta(c);
	}

	protected static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Step();
	}

	protected static void Espera(float segundos) => Frames((int)Math.Round(segundos / Time.deltaTime));

	protected static GameObject Busca(string nombre) => Engine.Objects.FirstOrDefault(g => g.name == nombre);

	protected static bool Activo(string nombre) => Engine.Objects.Any(g => g.name == nombre && g.active);

	protected static string Fichero(string nombre) => Path.Combine(Application.persistentDataPath, nombre + ".txt");
}
