/*
 * Loads a language pack from the data folder into a key-to-text table and looks texts up in it. A
 * lookup gives back the key itself when no text matches it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

// Paquete de idioma: una entrada por linea, "clave#texto".
public static class LanguageManager
{
	public static Language CurrentLanguage { get; private set; }
	public static bool PackLoaded { get; private set; }
	
	static Dictionary<string, string> Textos = new Dictionary<string, string>();

	public static void LoadLanguageFile(Language idioma)
	{
		Dictionary<string, string> textos = new Dictionary<string, string>();
		foreach (string linea in File.ReadAllLines(Application.dataPath + Gestion.LanguagePackDirectory + idioma + ".txt"))
		{
			int i = linea.IndexOf('#');
			if (i >= 0)
			{
				// Lines without # are skipped and only the first # splits the line. A repeated key
				// keeps its last text. The table is swapped in only after the whole file is read.
				textos[linea.Substring(0, i).Trim()] = linea.Substring(i + 1).Trim();
			}
		}
		Textos = textos;
		CurrentLanguage = idioma;
		PackLoaded = true;
	}

	public static string GetText(string clave)
	{
		string texto;
		return Textos.TryGetValue(clave, out texto) ? texto : clave;
	}
}
