using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Game : MonoBehaviour {
	public static Game instance;

	// The track being played.
	public static int CATEGORY_NUMBER;
	public static int TRACK_NUMBER;

	// The player's high scores, one a track.
	public static int[] HIGHSCORES_1_ORIGINAL = new int[0];
	public static int[] HIGHSCORES_2_ELECTRIC = new int[0];
	public static int[] HIGHSCORES_3_DUBSTEP = new int[0];
	public static int[] HIGHSCORES_4_NEWWAVE = new int[0];

	// The Facebook leaderboard, keyed by user id.
	public static Dictionary<string, string> FB_LEADERBOARD_NAMES = new Dictionary<string, string>();
	public static Dictionary<string, int> FB_LEADERBOARD_SCORES = new Dictionary<string, int>();
	public static Dictionary<string, Texture2D> FB_LEADERBOARD_IMAGES = new Dictionary<string, Texture2D>();

	// The player's own picture, null until known.
	public static Texture2D fbPictureMe;

	void Awake() {
		if(instance == null) {
			instance = this;
		}
	}

	// The sum of the high scores of every track in all four categories.
	public int GetTotalScore() {
		return HIGHSCORES_1_ORIGINAL.Sum() + HIGHSCORES_2_ELECTRIC.Sum() + HIGHSCORES_3_DUBSTEP.Sum() + HIGHSCORES_4_NEWWAVE.Sum();
	}
}
