/*
 * Each time it is enabled, it sends IrAlMenuPrincipal to Gestion, then disables itself.
 */
using UnityEngine;

public class volverInicio : MonoBehaviour 
{
	void OnEnable()
	{
		Gestion.objGestion.SendMessage("IrAlMenuPrincipal");
		this.gameObject.active = false;
	}
}
