using UnityEngine;

// Marca las mallas que MesaLetras oculta al empezar.
public class Polygon : MonoBehaviour {
}
