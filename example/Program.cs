// The start: plays the engine's part. It builds the objects that the game's scene would hold, runs frames while
// the live score climbs, prints what the card shows each time that changes, then opens the results screen.
// Arguments: --login (logged in to Facebook), --editor (run as the Editor) and the leaderboard's friends as ID:NAME:SCORE.
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		FriendChallengeManager manager = Load(args);
		string shown = null;
		for(int frame = 0; frame < 240; frame++) {
			Engine.Frame();
			GuitarGameplay.instance.Score += 250;

			string card = "hidden";
			if(manager.friendHolder.activeSelf) {
				card = "card: " + manager.name.text + ", " + manager.score.text + ", picture " + manager.picture.mainTexture?.name + ", x " + manager.friendHolder.transform.localPosition.x;
			}
			if(card != shown) {
				Console.WriteLine(Engine.time + " s: " + (shown = card));
			}
		}

		FriendChallengerShow results = Results();
		Console.WriteLine("results: picture " + results.fbMePicture.material.mainTexture?.name + "\n" + results.friendListing.text);
	}

	public static FriendChallengeManager Load(params string[] args) {
		Engine.Load();
		FB.IsLoggedIn = args.Contains("--login");
		Application.isEditor = args.Contains("--editor");

		// The save: the player's high scores, 12000 in all, and the first track being played.
		Game.HIGHSCORES_1_ORIGINAL = new int[] { 3000, 2000 };
		Game.HIGHSCORES_2_ELECTRIC = new int[] { 2500 };
		Game.HIGHSCORES_3_DUBSTEP = new int[] { 2500 };
		Game.HIGHSCORES_4_NEWWAVE = new int[] { 2000 };
		Game.CATEGORY_NUMBER = 0;
		Game.TRACK_NUMBER = 0;

		// Facebook's scores: the leaderboard's friends, with no pictures held yet, and the player's own picture.
		string[][] friends = args.Where(a => !a.StartsWith("--")).Select(a => a.Split(':')).ToArray();
		Game.FB_LEADERBOARD_NAMES = friends.ToDictionary(f => f[0], f => f[1]);
		Game.FB_LEADERBOARD_SCORES = friends.ToDictionary(f => f[0], f => int.Parse(f[2]));
		Game.FB_LEADERBOARD_IMAGES = new Dictionary<string, Texture2D>();
		Game.fbPictureMe = FB.IsLoggedIn ? new Texture2D { name = "me" } : null;

		new GameObject().AddComponent<Game>();
		new GameObject().AddComponent<GuitarGameplay>();
		GameObject holder = new GameObject();
		holder.transform.localPosition.x = 0.7919998f;
		FriendChallengeManager manager = new GameObject().AddComponent<FriendChallengeManager>();
		manager.friendHolder = holder;
		manager.name = holder.AddComponent<TextMesh>();
		manager.score = holder.AddComponent<TextMesh>();
		manager.picture = new Material();
		manager.fallBackTexture = new Texture2D { name = "fallback" };
		manager.testName = "testName";
		manager.testTexture = new Texture2D { name = "test" };
		manager.beatenFriends = new List<FriendChallenge>();
		return manager;
	}

	// The results screen after the track.
	public static FriendChallengerShow Results() {
		GameObject screen = new GameObject();
		FriendChallengerShow show = screen.AddComponent<FriendChallengerShow>();
		show.fbMePicture = screen.AddComponent<MeshRenderer>();
		show.fbMePicture.material = new Material();
		show.friendListing = screen.AddComponent<TextMesh>();
		Engine.Frame();
		return show;
	}
}
