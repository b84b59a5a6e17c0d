/*
 * Shows the player's Facebook picture and lists up to four beaten friends, most recently beaten
 * first, ending with a count of the rest or a well done.
 */
using UnityEngine;

public class FriendChallengerShow : MonoBehaviour {
	public MeshRenderer fbMePicture;
	public TextMesh friendListing;

	void Awake() {

	}

	void OnEnable() {
	}

	// Use this for initialization
	void Start () {
		Apply();
	}
	
	void Apply () {
		if(Facebook.Unity.FB.IsLoggedIn && Game.fbPictureMe != null) {
			fbMePicture.material.mainTexture = Game.fbPictureMe;
		}

		int friends = 0;
		friendListing.text = string.Empty;
		// Reverses the shared list in place, so a second Apply restores the original order.
		FriendChallengeManager.instance.beatenFriends.Reverse();

		foreach(FriendChallenge f in FriendChallengeManager.instance.beatenFriends) {
			if(friends < 4) {
				friendListing.text += f.name + "\n";
				friends++;
			}
			else {
				break;
			}
		}

		// Example: six beaten friends give four names, then "AND 2 MORE!".
		if(friends >= 4 && FriendChallengeManager.instance.beatenFriends.Count - 4 > 0) {
			friendListing.text += "AND " + (FriendChallengeManager.instance.beatenFriends.Count - 4) + " MORE!";	
		}
		else {
			friendListing.text += "WELL DONE!";	
		}
	}
}
