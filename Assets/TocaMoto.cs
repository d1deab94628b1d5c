/*
 * On its first trigger contact, activates queactivo and deactivates this object.
 */
using UnityEngine;

public class TocaMoto : MonoBehaviour {
public GameObject queactivo;


    void OnTriggerEnter(Collider other) {
queactivo.active=true;
gameObject.active=false;
      
    }
}
