/*
 * Copies the Facebook leaderboard names, scores and pictures held by Game and presents one
 * unbeaten friend at a time on friendHolder through a fresh FriendChallenge component. When that
 * component reports a win, the friend's entries are dropped and the holder slides out. Then either
 * the next friend slides in, or the holder stays hidden once none remain. Pictures not already
 * held are fetched through the Facebook Graph API and LeanLoader.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using Types;
using UnityEngine;

public class FriendChallengeManager : MonoBehaviour {
	private Dictionary<string, string> friendNames = new Dictionary<string, string>();
	private Dictionary<string, int> friendScores = new Dictionary<string, int>();
	private Dictionary<string, Texture2D> friendTextures = new Dictionary<string, Texture2D>();

	public static FriendChallengeManager instance;

	public GameObject friendHolder;
	public Texture2D fallBackTexture;
	public Material picture;
	public TextMesh name;
	public TextMesh score;

	public List<FriendChallenge> beatenFriends;

	public Texture2D testTexture;
	public string testName;

	void Awake() {
		if(instance == null) {
			instance = this;
		}

		hide();
	}

	// Use this for initialization
	void Start () {
		hide();

		friendNames.Clear();
		friendScores.Clear();
		friendTextures.Clear();

		// Copies, so removing beaten friends here leaves Game's dictionaries untouched.
		friendNames = new Dictionary<string, string>(Game.FB_LEADERBOARD_NAMES);
		friendScores = new Dictionary<string, int>(Game.FB_LEADERBOARD_SCORES);
		friendTextures = new Dictionary<string, Texture2D>(Game.FB_LEADERBOARD_IMAGES);
		
		addTesting();
		
		if(friendNames.Count() > 0) {
			setInfo();
		}
	}

	/// <summary>
	/// In the editor only, adds ten test friends with ids "100" to "109"; id "103" gets the total
	/// plus 700, so the friends score 100 to 1900 above the player's total.
	/// </summary>
	void addTesting() {
		if(Application.isEditor) {
			for (int i = 0; i < 10; i++) {
				string key = (100 + i).ToString();
				
				// Removing any existing entry for the id first keeps Add from throwing on a
				// duplicate key.
				try {
					friendNames.Remove(key);
				}
				catch {}
				try {
					friendScores.Remove(key);
				}
				catch {}
				try {
					friendTextures.Remove(key);
				}
				catch {}
				friendNames.Add(key, testName + "_" + i);
				friendScores.Add(key, Game.instance.GetTotalScore() + (100 + (200 * i)));
				friendTextures.Add(key, testTexture);
			}	
		}		
	}

	void show() {
		// The holder is visible only when logged into Facebook, or always in the editor.
		if((!FB.IsLoggedIn) && (!Application.isEditor)){
			return;
		}

		friendHolder.SetActive(true);
	}

	void hide() {
		friendHolder.SetActive(false);		
	}

	public void setInfo() {
		if((!FB.IsLoggedIn) && (!Application.isEditor)){
			return;
		}

		hide();

		if(friendNames.Count() > 0) {
			
			getNextFriend();
			show();

		}

	}

	void getNextFriend() {
		// Picks the smallest remaining unbeaten id by default string ordering; with no candidates,
		// Min over strings yields null, which the next check skips.
		string friendUserId = friendScores.Where(p => !beatenFriends.Any(p2 => p2.userId == p.Key)).Min( f => f.Key );

		Debug.Log("friendUserId : " + friendUserId);
		
		if(string.IsNullOrEmpty(friendUserId) == false && beatenFriends.Where(p => p.userId == friendUserId).Count() <= 0) {

			if(friendHolder.GetComponent<FriendChallenge>() != null) {
				Destroy(friendHolder.GetComponent<FriendChallenge>());
			}
			
			FriendChallenge friendChallenge = friendHolder.AddComponent<FriendChallenge>();
			friendChallenge.material = picture;
			friendChallenge.txtName = name;
			friendChallenge.txtScore = score;

			Debug.Log("friendUserId Set: " + friendUserId);
			friendChallenge.userId = friendUserId;
			friendChallenge.score = friendScores.Single(f => f.Key == friendUserId).Value;
			friendChallenge.name = friendNames.Single(f => f.Key == friendUserId).Value;
			
			if(friendTextures.ContainsKey(friendUserId)) {
				friendChallenge.texture = friendTextures.Single(f => f.Key == friendUserId).Value;
			}
			else {
				friendChallenge.texture = fallBackTexture;
			}
			
			// Shows the fallback or held texture first, then fetches a picture only when none is
			// held for this id.
			if(friendTextures.ContainsKey(friendUserId) == false) {
				setFriendTexture(friendChallenge);
			}
		}
	}

	/// <summary>
	/// Called by FriendChallenge once a friend is beaten; removing the entries lets the count check
	/// in setForNext see when no friends remain.
	/// </summary>
	public void setBeatenFriend(string userid) {
		if(friendNames.Count() > 0) {
			friendNames.Remove(userid);
			friendScores.Remove(userid);
			friendTextures.Remove(userid);
		}

		StartCoroutine(setForNext());
	}

	IEnumerator setForNext() {
		// Pauses one second on BEATEN!, slides out over 0.5 s, and waits for that slide before
		// deciding whether to hide or bring the next friend in.
		yield return new WaitForSeconds(1.0f);
		iTween.MoveTo(friendHolder, iTween.Hash("x", -4.0f, 
		                                        "islocal", true,
		                                        "time", 0.5f, 
		                                        "easetype", iTween.EaseType.easeInOutBack));

		yield return new WaitForSeconds(0.5f);

		if(friendNames.Count() <= 0) {
			hide();
		}
		else {
			iTween.MoveTo(friendHolder, iTween.Hash("x", 0.7919998f, 
			                                        "islocal", true,
			                                        "time", 0.5f, 
			                                        "delay", 0.5f,
			                                        "easetype", iTween.EaseType.easeInOutBack));
			// Swaps in the next friend while the holder is off screen, during the 0.5 s delay
			// before it slides back.
			setInfo();
		}
	}

	void setFriendTexture(FriendChallenge friend) {
		// Only a non-null picture replaces the fallback, and a failed Graph call leaves the
		// fallback showing.
		this.LoadPictureAPI(Util.GetPictureURL(friend.userId, 64, 64), pictureTexture2D =>
                            {
			if(pictureTexture2D != null) {
				friend.setTexture(pictureTexture2D);
			}
		});
	}

	private delegate void LoadPictureCallback(Texture2D texture);

	private IEnumerator LoadPictureEnumerator(string url, LoadPictureCallback callback) {
		yield return null;
		
		LLOptions opt = new LLOptions();
		// Cached downloads live for 24 * 60 * 60 = 86400 seconds, one day.
		opt.setOnLoad(delegate(Texture2D tex){
			callback(tex);
		}).setUseCache(true).setCacheLife(24 * 60 * 60);
		
		LeanLoader.load(url, opt);
	}

	private void LoadPictureAPI(string url, LoadPictureCallback callback) {
		FB.API(url, HttpMethod.GET, result => {
			if (result.Error != null) {
				return;
			}
			
			// The Graph response holds the picture's address, which is parsed out and then
			// downloaded.
			var profilePictureURL = Util.DeserializePictureURLString(result.RawResult);
			StartCoroutine(LoadPictureEnumerator(profilePictureURL, callback));
		});
	}

}
