/// <summary>
/// Declares twenty named values, numbered 0 (Absenta) to 19 (Huevo) in declaration order.
/// </summary>
public enum ObjetosPDA
{
	Absenta,
	Cafe,
	Camara,
	Cuerda,
	Embudo,
	Esfera,
	Logica,
	Hamburguesa,
	HamburguesaConTodo,
	HamburguesaMasticada,
	Ladrillo,
	Levantamuertos,
	Limpiador,
	Pasediscoteca,
	PaseBedel,
	Skunkcola,
	Skunknancie,
	Skunkplosive,
	Tabasco,
	Huevo
}
