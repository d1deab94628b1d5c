/*
 * Letterboxes or pillarboxes the main view to a fixed aspect ratio. Awake copies the inspector
 * cameras and the ratio into static fields, falling back to Camera.main, and returns early with an
 * error if no camera exists. The static SetCamera relies on those fields, so it must not run
 * before Awake. Update re-runs SetCamera whenever the screen ratio differs from the wanted one, so
 * window resizes are followed.
 */
using UnityEngine;

public class CamaraSetAspectRatio : MonoBehaviour
{

	static float wantedAspectRatio;
	public float _wantedAspectRatio = 16f / 9f;
	static Camera cam;
	static Camera backgroundCam;
	public Camera camaraPrincipal;
	public Camera camaraBackground; 

	void Awake()
	{
		cam = camaraPrincipal ; 
		backgroundCam = camaraBackground ;
		if (!camaraPrincipal)
			cam = Camera.main;
	
		if (!cam)
		{
			Debug.LogError("No camera available");
			return;
		}
	
		wantedAspectRatio = _wantedAspectRatio ;
		SetCamera();
	}

	// Use this for initialization
	void Start () {
		
	}

	void Update()
	{
		float currentAspectRatio = (float)Screen.width / (float)Screen.height;
		if (currentAspectRatio != wantedAspectRatio)
		{
			SetCamera();

		}
	}

	public static void SetCamera()
	{
		float currentAspectRatio = (float)Screen.width / (float)Screen.height;
	
		// Both ratios are truncated to two decimals before comparing, so 1920x1080 (1.7777)
		// matches 16/9 as 1.77. The view then fills the screen and the background camera is
		// destroyed.
		if (((int)(currentAspectRatio * 100f)) / 100f == ((int)(wantedAspectRatio * 100f)) / 100f)
		{
			cam.rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
			
			if (backgroundCam)
				Destroy(backgroundCam.gameObject);
			return;
		}

		if (currentAspectRatio > wantedAspectRatio)
		{
			// Screen wider than wanted gives bars left and right. Example: screen 2.0 against 16/9
			// gives inset 1 - 0.889 = 0.111, so the viewport starts at x 0.056 with width 0.889.
			float inset = 1.0f - wantedAspectRatio / currentAspectRatio;
			cam.rect = new Rect(inset / 2, 0.0f, 1.0f - inset, 1.0f);
		}
		else
		{
			// Screen narrower than wanted gives bars top and bottom. Example: 4:3 (1.333) against
			// 16/9 gives inset 1 - 0.75 = 0.25, so the viewport spans y 0.125 to 0.875.
			float inset = 1.0f - currentAspectRatio / wantedAspectRatio;
			cam.rect = new Rect(0.0f, inset / 2, 1.0f, 1.0f - inset);
		}
	
		if (!backgroundCam)
		{
			backgroundCam = new GameObject("BackgroundCam", typeof(Camera)).camera;
		}
		
		// The lowest depth makes this camera render before the others. It clears to black and,
		// with cullingMask 0, draws no objects, so the area outside cam.rect stays black.
		backgroundCam.depth = int.MinValue;
		backgroundCam.clearFlags = CameraClearFlags.SolidColor;
		backgroundCam.backgroundColor = Color.black;
		
		backgroundCam.cullingMask = 0;
	}
}
