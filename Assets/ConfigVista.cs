/*
 * Holds view settings; the default world rectangle is centred on the origin and matches the
 * 1280x768 pixel size.
 */
using UnityEngine;
public class ConfigVista : MonoBehaviour {
	public Vector2 PosicionView = new Vector2 (0, 0);
	public Rect WorldView = new Rect (-640, -384, 1280, 768);
	public Vector2 PixelPerfect = new Vector2 (1280, 768);
}
