/// <summary>
/// ATENCIÓN!!! 
/// Este enum debe ser identico a la enumeración de los tipos de personaje del editor!!!

/// </summary>
public enum Actores
{
	/// <summary>
	/// Numbered from 0, so Alicia is 0 and Politico is 19.
	/// </summary>
	Alicia,
	Ambar,
	Policia,
	Nuno,
	Franky,
	Profesor,
	Recepcion,
	Extraterrestre,
	Rockero,
	Narrador,
	Chapona,
	Blaine,
	Punky,
	Periodista,
	Telediario,
	Anuncio,
	Wallruce,
	Silvya,
	Gordo,
	/// <summary>
	/// New characters go after Politico so earlier numbers stay the same.
	/// </summary>
	Politico,
}
