using UnityEngine;

public class GuitarGameplay : MonoBehaviour {
	public static GuitarGameplay instance;

	// The live score of the track being played.
	public float Score;

	void Awake() {
		instance = this;
	}
}
