/*
 * Makes an object a hover and click target: entering and hovering send messages to
 * Gestion.objGestion to turn on the cursor and show this tooltip, leaving clears it, and Ejecuta
 * clears it and activates CutSceneObjeto.
 */
using UnityEngine;

public class PulsoObjeto : MonoBehaviour 
{
	[SerializeField]public GameObject CutSceneObjeto;
	private Gestion referencia;
	[SerializeField]public string ToolTip = string.Empty;
	[SerializeField]public string Texto = string.Empty;
	
	void Awake()
	{
		// Everything except NPC-tagged objects works as an invisible click area.
		if(gameObject.tag!="NPC")
		{
			gameObject.renderer.enabled = false;	
		}	
	}
	
	void OnMouseEnter()
	{
		Gestion.objGestion.SendMessage("EncenderRaton");
	}
	
	void OnMouseOver()
	{
		Gestion.objGestion.SendMessage("PonToolTip", ToolTip);
	}
	
	void OnMouseExit()
	{
		Gestion.objGestion.SendMessage("PonToolTip", string.Empty);
	}
	
	public void Ejecuta()
	{
		// Tooltip Out
		Gestion.objGestion.SendMessage("PonToolTip",string.Empty);
		
		// With no CutSceneObjeto assigned, Ejecuta only clears the tooltip.
		if (CutSceneObjeto) {
			CutSceneObjeto.active = true;
		}
	}
}
