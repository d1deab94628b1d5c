using UnityEngine;

// Marca una CutScene que lleva video.
public class Video : MonoBehaviour {
}
