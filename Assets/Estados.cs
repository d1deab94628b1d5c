/*
 * Holds the game's state flags, bag flags and achievement counters, and saves and loads them as a
 * text file. Awake and LeeFichero both reset everything through Inicia, from the scene's starting
 * lists. LeeFichero then lays the file's values over those starting values. SalvaFichero writes
 * the bag from Gestion._ObjetosBolso, not from _ListaBolso, and writes the level that is loaded
 * now.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

// Estados del juego, objetos del bolso y logros, guardados en <persistentDataPath>/<nombre>.txt,
// una linea "tipo valor nombre" por dato: nivel, estado, bolso, logro, completado.
public class Estados : MonoBehaviour {

	[System.Serializable]
	public class EstadosData
	{
		public string nombre;
		public bool valor;
	}

	// Valores de partida, puestos en la escena.
	public List<EstadosData> ListaEstados = new List<EstadosData>();
	/// <summary>
	/// These are working copies. Inicia replaces them with new EstadosData objects, so changes made
	/// here never reach ListaEstados or ListaBolso.
	/// </summary>
	public static List<EstadosData> _ListaEstados = new List<EstadosData>();
	public List<EstadosData> ListaBolso = new List<EstadosData>();
	public static List<EstadosData> _ListaBolso = new List<EstadosData>();

	public static int NumeroNivel;
	public static bool _DatosLeidos;

	/// <summary>
	/// Inicia gives each of these names a counter of 0 and a completed flag of false, so
	/// SalvaFichero always writes all of them.
	/// </summary>
	static string[] NombresLogros = {"nohaguardado", "nohaguardado2", "combinaciones", "latas", "pirata", "sociable", "observador", "bromas", "rapido"};
	Dictionary<string, int> ValorLogro = new Dictionary<string, int>();
	Dictionary<string, bool> LogroCompletado = new Dictionary<string, bool>();
	bool Accesibles;

	void Awake()
	{
		Inicia();
	}

	// Estados, bolso y logros a sus valores de partida, en copias nuevas.
	void Inicia()
	{
		_ListaEstados = Copia(ListaEstados);
		_ListaBolso = Copia(ListaBolso);
		ValorLogro.Clear();
		LogroCompletado.Clear();
		foreach (string n in NombresLogros)
		{
			ValorLogro[n] = 0;
			LogroCompletado[n] = false;
		}
	}

	static List<EstadosData> Copia(List<EstadosData> lista)
	{
		List<EstadosData> copia = new List<EstadosData>();
		foreach (EstadosData e in lista)
		{
			copia.Add(new EstadosData { nombre = e.nombre, valor = e.valor });
		}
		return copia;
	}

	// Pone el valor a cada dato con ese nombre, o lo anade si no hay ninguno.
	static void Pon(List<EstadosData> lista, string nombre, bool valor)
	{
		bool hay = false;
		foreach (EstadosData e in lista)
		{
			if (e.nombre == nombre)
			{
				e.valor = valor;
				hay = true;
			}
		}
		// Every entry with a matching name is updated, not only the first. A name that isn't found
		// is added, so names from the file that the scene lacks still load.
		if (!hay)
		{
			lista.Add(new EstadosData { nombre = nombre, valor = valor });
		}
	}

	static string Ruta(string nombre)
	{
		return Application.persistentDataPath + "/" + nombre + ".txt";
	}

	public void LeeFichero(string nombre, bool aviso)
	{
		string ruta = Ruta(nombre);
		Inicia();
		// With no file, the starting values stay and _DatosLeidos is false. Accesibles becomes
		// true either way.
		_DatosLeidos = File.Exists(ruta);
		if (_DatosLeidos)
		{
			foreach (string linea in File.ReadAllLines(ruta))
			{
				// Splitting into at most three parts lets a name hold spaces: "estado True Cama
				// Vista" gives the name "Cama Vista". A line with too few parts for its type
				// throws. An empty line or an unknown type matches no case and is skipped.
				string[] d = linea.Split(new char[] {' '}, 3);
				switch (d[0])
				{
					case "nivel":
						NumeroNivel = int.Parse(d[1], CultureInfo.InvariantCulture);
						break;
					case "estado":
						// SalvaFichero writes booleans as True or False, which bool.Parse reads
						// back.
						Pon(_ListaEstados, d[2], bool.Parse(d[1]));
						break;
					case "bolso":
						Pon(_ListaBolso, d[2], bool.Parse(d[1]));
						break;
					case "logro":
						ValorLogro[d[2]] = int.Parse(d[1], CultureInfo.InvariantCulture);
						break;
					case "completado":
						LogroCompletado[d[2]] = bool.Parse(d[1]);
						break;
				}
			}
		}
		Accesibles = true;
	}

	public void SalvaFichero(string nombre)
	{
		List<string> lineas = new List<string>();
		// The level saved is the one loaded now, not NumeroNivel.
		lineas.Add("nivel " + Application.loadedLevel.ToString(CultureInfo.InvariantCulture));
		foreach (EstadosData e in _ListaEstados)
		{
			lineas.Add("estado " + e.valor + " " + e.nombre);
		}
		foreach (ObjetoBolso o in Gestion._ObjetosBolso)
		{
			lineas.Add("bolso " + o.Activo + " " + o.NombreObjeto);
		}
		foreach (KeyValuePair<string, int> l in ValorLogro)
		{
			lineas.Add("logro " + l.Value.ToString(CultureInfo.InvariantCulture) + " " + l.Key);
		}
		foreach (KeyValuePair<string, bool> l in LogroCompletado)
		{
			lineas.Add("completado " + l.Value + " " + l.Key);
		}
		File.WriteAllLines(Ruta(nombre), lineas.ToArray());
	}

	public int ObtenerValorLogro(string nombre)
	{
		int valor;
		// -1 marks a name that is not known. Known names start at 0.
		return ValorLogro.TryGetValue(nombre, out valor) ? valor : -1;
	}

	public void ActualizarValorLogro(string nombre, int valor)
	{
		ValorLogro[nombre] = valor;
	}

	public bool esLogroCompletado(string nombre)
	{
		bool completado;
		// A name that is not known gives false, the value TryGetValue leaves.
		LogroCompletado.TryGetValue(nombre, out completado);
		return completado;
	}

	public void ActualizarLogroCompletado(string nombre, bool completado)
	{
		LogroCompletado[nombre] = completado;
	}

	public bool DatosAccesibles()
	{
		return Accesibles;
	}
}
