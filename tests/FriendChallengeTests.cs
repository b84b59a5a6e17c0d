/*
 * Checks the friend challenge card and the results screen by loading the scene from Program.Load,
 * stepping Engine.Frame, setting the live score between frames and reading back the card's text,
 * picture, position and the results listing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Each test loads the start's scene. The scripts keep their instances in statics, so each test begins without
// the last one's; xunit runs the tests of one class one after another.
public class FriendChallengeTests {
	public FriendChallengeTests() {
		// Game.Awake keeps an existing instance, so without this reset a test would run against
		// the last test's Game.
		Game.instance = null;
		GuitarGameplay.instance = null;
		FriendChallengeManager.instance = null;
	}

	/// <summary>
	/// Each frame moves the clock 0.125 s.
	/// </summary>
	static void Frames(int count) {
		for(int i = 0; i < count; i++) {
			Engine.Frame();
		}
	}

	[Fact]
	public void CardShowsTheUnbeatenFriendWithTheSmallestIdAndTheGap() {
		FriendChallengeManager manager = Program.Load("--login", "102:Ann:12500", "101:Bob:15000");
		// GuitarGameplay.instance is set only in Awake on the first frame, so the score is written
		// after it.
		Frames(1);
		GuitarGameplay.instance.Score = 2000;
		Frames(1);
		Assert.True(manager.friendHolder.activeSelf);
		// Ann and Bob are both ahead of the player, and Bob (101) has the smaller id.
		Assert.Equal("Bob", manager.name.text);
		// Total 12000, this track's high score 3000, live 2000, friend 15000.
		Assert.Equal("4000", manager.score.text);
	}

	[Fact]
	public void GapUsesTheWholeTotalWhenTheTrackHasNoHighScore() {
		// TRACK_NUMBER 5 is past the first category's two high scores, and the live score stays 0:
		// 15000 − 12000 = 3000.
		FriendChallengeManager manager = Program.Load("--login", "101:Bob:15000");
		Game.TRACK_NUMBER = 5;
		Frames(2);
		Assert.Equal("3000", manager.score.text);
	}

	[Theory]
	[InlineData("101:Bob:15000")]
	[InlineData("--login")]
	public void CardStaysHiddenWhenLoggedOutOrWithNoFriends(string arg) {
		FriendChallengeManager manager = Program.Load(arg);
		Frames(2);
		Assert.False(manager.friendHolder.activeSelf);
	}

	[Fact]
	public void BeatenFriendGivesWayToTheNextAndTheCardHidesOnceAllAreBeaten() {
		FriendChallengeManager manager = Program.Load("--login", "102:Ann:14000", "101:Bob:13000");
		Frames(1);
		// The score then counts as 12000 − 3000 + 4000 = 13000, which meets Bob's 13000.
		GuitarGameplay.instance.Score = 4000;
		Frames(1);
		Assert.Equal("BEATEN!", manager.score.text);
		// Bob stays on the card for 13 more frames and is replaced on the 14th.
		Frames(13);
		Assert.Equal("Bob", manager.name.text);
		Frames(1);
		Assert.Equal("Ann", manager.name.text);
		Assert.Equal("1000", manager.score.text);
		Assert.Equal(0.7919998f, manager.friendHolder.transform.localPosition.x);
		// This brings the score to 14000, meeting Ann's.
		GuitarGameplay.instance.Score = 5000;
		Frames(16);
		Assert.False(manager.friendHolder.activeSelf);
		// The game's leaderboard keeps its beaten friends for later tracks.
		Assert.Equal(new[] { "101", "102" }, Game.FB_LEADERBOARD_NAMES.Keys.Order());
	}

	[Theory]
	[InlineData("101:Bob:13000", "stubs/graph/101/picture.png")]
	[InlineData("102:Ann:13000", "fallback")]
	public void FriendWithNoHeldImageShowsTheFallbackThenItsGraphPicture(string friend, string picture) {
		// The expected name is a URL, since LeanLoader names each texture after the URL it loaded;
		// the data holds a Graph answer for 101 and none for 102, which keeps the fallback.
		FriendChallengeManager manager = Program.Load("--login", friend);
		Frames(2);
		Assert.Same(manager.fallBackTexture, manager.friendHolder.GetComponent<FriendChallenge>().texture);
		Assert.Equal(picture, manager.picture.mainTexture.name);
	}

	[Fact]
	public void EditorAddsTenTestFriendsAheadOfTheTotal() {
		FriendChallengeManager manager = Program.Load("--editor");
		Frames(2);
		// friendScores is private, so it is read through reflection.
		Dictionary<string, int> scores = (Dictionary<string, int>)typeof(FriendChallengeManager).GetField("friendScores", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
		// The test friends have ids 100 to 109 and scores of 12000 + 100 + 200 × i.
		Assert.Equal(Enumerable.Range(0, 10).Select(i => 12100 + 200 * i), Enumerable.Range(100, 10).Select(id => scores[id.ToString()]));
		Assert.Empty(Game.FB_LEADERBOARD_SCORES);
		Assert.Equal("testName_0", manager.name.text);
		Assert.Same(manager.testTexture, manager.picture.mainTexture);
		// Test friend 101 keeps its held texture, though the Graph has a picture for that id.
		GuitarGameplay.instance.Score = 3100;
		Frames(16);
		Assert.Equal("testName_1", manager.name.text);
		Assert.Same(manager.testTexture, manager.picture.mainTexture);
	}

	[Theory]
	[InlineData(6, "F\nE\nD\nC\nAND 2 MORE!")]
	[InlineData(2, "B\nA\nWELL DONE!")]
	public void ResultsListTheLastFourBeatenLatestFirst(int count, string listing) {
		// Friends 101 onward are named A, B, … with a score of 1, so each is beaten at once.
		Program.Load(Enumerable.Range(1, count).Select(i => (100 + i) + ":" + (char)('@' + i) + ":1").Append("--login").ToArray());
		Frames(100);
		FriendChallengerShow show = Program.Results();
		Assert.Same(Game.fbPictureMe, show.fbMePicture.material.mainTexture);
		Assert.Equal(listing, show.friendListing.text);
	}
}
