/*
 * Once InicializaBusqueda is called, each frame moves the object toward MoveConDedo.Destino by
 * speed times deltaTime, keeping its own z. When the remaining distance is no more than one step,
 * it stops and sets MoveConDedo to Quieta.
 */
using UnityEngine;

// Lleva a Alicia hasta MoveConDedo.Destino a paso constante.
public class WayPointWalk : MonoBehaviour {

	public bool Camino;
	public float speed = 200f;
	
	MoveConDedo dedo;

	void Awake()
	{
		dedo = GetComponent<MoveConDedo>();
	}

	public void InicializaBusqueda()
	{
		Camino = true;
	}

	void Update()
	{
		if (Camino)
		{
			Vector3 pos = transform.position;
			Vector3 destino = dedo.Destino.transform.position;
			destino.z = pos.z;
			float paso = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(pos, destino, paso);
			if (Vector3.Distance(pos, destino) <= paso)
			{
				Camino = false;
				dedo.CambiaDeEstado("Quieta");
			}
		}
	}
}
