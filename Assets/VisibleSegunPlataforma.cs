/*
 * Hides the object on Android and iOS players and forces it active in the Windows and macOS
 * editors and standalone players; on other platforms it keeps its scene state.
 */
using UnityEngine;

public class VisibleSegunPlataforma : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			this.gameObject.active = false;
		}if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer ){
			this.gameObject.active = true;
		}
	}
}
