/*
 * Shows a live countdown of how many points the player still needs to pass one friend's score, and
 * hands that friend back to FriendChallengeManager once it is passed.
 */
using Types;
using UnityEngine;

public class FriendChallenge : MonoBehaviour {
	public Material material;
	public TextMesh txtName;
	public TextMesh txtScore;
	
	private Game _game;
	private GuitarGameplay _guitarInstance;

	private int _userScore;
	private int _userCurrentHighScore;

	public string userId;
	public int score;
	public Texture2D texture;
	public string name;

	bool _beaten;
	bool _beatenDone;

	void Awake() {

	}

	void Start() {

		_game = Game.instance;
		_guitarInstance = GuitarGameplay.instance;

		try {
			switch(Game.CATEGORY_NUMBER) {
			case 0:
				_userCurrentHighScore = Game.HIGHSCORES_1_ORIGINAL[Game.TRACK_NUMBER];
				break;
			case 1:
				_userCurrentHighScore = Game.HIGHSCORES_2_ELECTRIC[Game.TRACK_NUMBER];
				break;
			case 2:
				_userCurrentHighScore = Game.HIGHSCORES_3_DUBSTEP[Game.TRACK_NUMBER];
				break;
			case 3:
				_userCurrentHighScore = Game.HIGHSCORES_4_NEWWAVE[Game.TRACK_NUMBER];
				break;
			}

			// The baseline is the total score minus this track's stored high score; if the lookup
			// throws, the whole total is used instead.
			_userScore = _game.GetTotalScore() - _userCurrentHighScore;
		}
		catch {
			_userScore = _game.GetTotalScore();
		}

		txtName.text = name;
		setTexture(texture);
	}

	public void setTexture(Texture2D t) {
		material.mainTexture = t;
	}
	
	// Update is called once per frame
	void Update () {
		if(!_beaten) {
			// Example: friend 5000, baseline 3000 and run score 1500 give 500 left; at a run score
			// of 2000 it reaches 0.
			txtScore.text = (score - (_userScore + (int)_guitarInstance.Score)).ToString();

			if(int.Parse(txtScore.text) <= 0) {
				txtScore.text = "BEATEN!";
				_beaten = true;
			}
		}
		else if(!_beatenDone) {
			// Runs on the frame after the beaten one, reports only once, then disables the
			// component so Update stops.
			FriendChallengeManager.instance.beatenFriends.Add(this);
			FriendChallengeManager.instance.setBeatenFriend(userId);

			_beatenDone = true;
			this.enabled = false;
		}
	}
}
