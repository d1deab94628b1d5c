/*
 * Each time it is enabled, it restarts the Animations sequence and then disables itself.
 */
using UnityEngine;


public class Refresh : MonoBehaviour 
{
	public Animations animItem;
	void OnEnable()
	{
		animItem.clean();
		this.gameObject.active = false;
	}

	void OnStart()
	{
	}

}
