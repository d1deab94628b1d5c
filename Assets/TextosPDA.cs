/*
 * Declares ten named values, numbered 0 (AgenteBollizei) to 9 (William) in order.
 */
using UnityEngine;


public enum TextosPDA
{
	AgenteBollizei,
	Ambar,
	Bob,
	Camion,
	ChicoDiscoteca,
	Estatua,
	Frankie,

	Nuno,
	Reitherman,
	William
}
