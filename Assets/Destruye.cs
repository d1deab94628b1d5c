/*
 * On each enable, destroys every object in ListaDestroy, then switches its own GameObject off.
 */
using UnityEngine;

public class Destruye : MonoBehaviour 
{
    public GameObject[] ListaDestroy;

    void OnEnable()
    {
        for (int i = 0; i < ListaDestroy.Length; i++)
        {
            Destroy(ListaDestroy[i]);
        }
        
        gameObject.active = false;
    }	
}
