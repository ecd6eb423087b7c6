// Each test loads the example's own scenes and drives them with its input lines and frames.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test calls Scene to reset time and play state and build a scene through Host, then feeds
/// input lines to Host.Run and asserts the loaded scene, time scale, object positions and animator
/// flags. SceneManager, Time and Input are static, so every test starts with Scene. A line of N
/// frames at 1/60 s is N/60 seconds, so 30 frames at 5 units a second is 2.5 units.
/// </summary>
public class GameTests {
	static T Find<T> (string name) { return GameObject.Find(name).GetComponent<T>(); }
	static Vector3 At (string name) { return GameObject.Find(name).transform.position; }

	// A fresh game in that scene, its behaviours started.
	static void Scene (string name) {
		Host.Begin();
		SceneManager.LoadScene(name);
		// The empty line runs one frame, in which every behaviour's Start is called.
		Host.Run("");
	}

	[Theory]
	[InlineData("Title", "StoryScene")]
	[InlineData("StoryScene", "LoadingScreen")]
	public void ScreenLeavesAfterElevenSecondsOrOnSpace (string scene, string next) {
		Scene(scene);
		// With the start frame that makes 655 frames, about 10.92 s. The next 12 bring it to 667
		// frames, about 11.12 s, past eleven.
		Host.Run("654");
		Assert.Equal(scene, Application.loadedLevelName);
		Host.Run("12");
		Assert.Equal(next, Application.loadedLevelName);
		// Space held on into the next screen doesn't skip that one too.
		Scene(scene);
		// The scene changes at the end of frame one. Input.keysBefore then holds Space, so frame
		// two's GetKeyDown is false in the new scene.
		Host.Run("2 Space");
		Assert.Equal(next, Application.loadedLevelName);
	}

	[Fact]
	public void StartButtonLoadsTheLevelAndResetsTime () {
		Scene("LoadingScreen");
		Time.timeScale = 0;
		// The click runs before any frame, and Click passes "Level" to the one-parameter
		// StartGame.
		Host.Run("click=StartGame");
		Assert.Equal(Host.Level, Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void LevelIsBuiltFromSectionsEndingInLevel6 () {
		Scene(Host.Level);
		var sections = SceneManager.objects.Where(o => o.name.EndsWith("(Clone)")).ToList();
		for (int i = 0; i < sections.Count; i++)
			Assert.Equal(20 * (i + 1), sections[i].transform.position.x);
		Assert.Equal("level6(Clone)", sections.Last().name);
		Assert.Single(sections, s => s.name == "level6(Clone)");
	}

	[Fact]
	public void UpperPlayerRunsOnTheFirstAxes () {
		Scene(Host.Level);
		Host.Run("30 Horizontal1=1");
		Assert.Equal(0, At("Upper").x);
		Host.Run("30 Horizontal=1");
		Assert.Equal(2.5f, At("Upper").x, 0.01f);
		Assert.True(Find<Animator>("Upper").GetBool("RightRunning"));
		// The same speed at half the frame rate.
		for (int i = 0; i < 15; i++) SceneManager.Step(1 / 30f);
		Assert.Equal(5f, At("Upper").x, 0.01f);
	}

	[Fact]
	public void LowerPlayerRunsOnTheSecondAxes () {
		Scene(Host.Level);
		Host.Run("30 Horizontal=-1");
		Assert.Equal(0, At("Lower").x);
		Host.Run("30 Horizontal1=-1");
		Assert.Equal(-2.5f, At("Lower").x, 0.01f);
		Assert.True(Find<Animator>("Lower").GetBool("LeftRunning"));
		Assert.False(Find<Animator>("Lower").GetBool("RightIdle"));
		// The same speed at half the frame rate.
		for (int i = 0; i < 15; i++) SceneManager.Step(1 / 30f);
		Assert.Equal(-5f, At("Lower").x, 0.01f);
	}

	[Fact]
	public void CameraFollowsKeepingItsOffset () {
		Scene(Host.Level);
		Host.Run("30 Horizontal=1");
		Assert.InRange(At("Camera").x, 0.1f, 1f);
		Host.Run("600");
		Assert.Equal(2.5f, At("Camera").x, 0.01f);
		Assert.Equal(-10, At("Camera").z);
	}

	[Fact]
	public void FogDriftsAndEndsTheGameOnTouch () {
		Scene(Host.Level);
		Host.Run("60");
		Assert.InRange(At("Fog").x, -9.7f, -9.5f);
		Host.Run("1400");
		Assert.Equal("GameOverScreen", Application.loadedLevelName);
	}

	[Fact]
	public void EndTriggerEndsTheGameHappily () {
		Scene(Host.Level);
		// 240 frames is 4 s, up to x = 20. Overlap begins once x passes 19, because half of two
		// unit widths is 1.
		Host.Run("240 Horizontal=1 Horizontal1=1");
		Assert.Equal("HappyEnd", Application.loadedLevelName);
	}

	[Fact]
	public void PortalTeleportsWhileThePartnerStandsInTheDetectionPortal () {
		Scene(Host.Level);
		Host.Run("30 Horizontal=1");
		// Upper stops at 2.5, within 1 of DetectionPortal at 3. After 25 frames Lower is at about
		// −2.08, within 1 of TeleportPortal at −3.
		Host.Run("25 Horizontal1=-1");
		Assert.Equal(9, At("Lower").x, 0.1f);
	}

	[Fact]
	public void PlateRaisesItsBlocksWhilePressedAndLowersThemAfter () {
		Scene(Host.Level);
		Host.Run("36 Horizontal=-1");
		Host.Run("60");
		Assert.InRange(At("PlateTarget").y, 4.4f, 4.5f);
		Assert.InRange(At("PlateParent").y, 5.4f, 5.5f);
		Host.Run("36 Horizontal=1");
		Host.Run("120");
		Assert.True(At("PlateTarget").y < 4);
		Assert.True(At("PlateParent").y < 5);
	}

	[Fact]
	public void EscapePausesAndFreezesThePlayers () {
		Scene(Host.Level);
		Assert.Null(GameObject.Find("Resume"));
		Host.Run("Escape");
		Assert.NotNull(GameObject.Find("Resume"));
		Assert.NotNull(GameObject.Find("Quit"));
		Assert.Equal(0, Time.timeScale);
		// timeScale 0 makes Time.deltaTime 0, so the held axis moves nothing.
		Host.Run("30 Horizontal=1");
		Assert.Equal(0, At("Upper").x);
	}

	[Fact]
	public void ResumeHidesTheButtonsAndRestartsTime () {
		Scene(Host.Level);
		Host.Run("Escape");
		Host.Run("click=ResumeGame");
		Assert.Null(GameObject.Find("Resume"));
		Assert.Null(GameObject.Find("Quit"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void QuitButtonStopsTheProgram () {
		Scene(Host.Level);
		Host.Run("Escape");
		Host.Run("click=QuitGame");
		Assert.False(Application.isPlaying);
	}

	// Each player on each side of its partner.
	[Theory]
	[InlineData("Upper", "", 1)]
	[InlineData("Upper", "", -1)]
	[InlineData("Lower", "1", 1)]
	[InlineData("Lower", "1", -1)]
	public void BeyondTheDistanceLimitOnlyTheWayBackMoves (string player, string axes, int away) {
		Scene(Host.Level);
		// 120 frames would be 10 units; the asserts expect it held near allowedDistance 8.
		Host.Run($"120 Horizontal{axes}={away}");
		Vector3 limit = At(player);
		Assert.InRange(limit.x * away, 8, 8.1f);
		// A single frame pushing further and jumping leaves the position exactly as it was.
		Host.Run($"Horizontal{axes}={away} Vertical{axes}=1");
		Assert.Equal(limit, At(player));
		Host.Run($"Horizontal{axes}={-away} Vertical{axes}=1");
		Assert.True(At(player).x * away < limit.x * away);
		Assert.Equal(limit.y, At(player).y);
	}

	[Theory]
	[InlineData("Upper", "")]
	[InlineData("Lower", "1")]
	public void JumpsOnlyFromTheFloor (string player, string axes) {
		Scene(Host.Level);
		float floor = At(player).y;
		Host.Run($"Vertical{axes}=1");
		float top = At(player).y;
		Assert.True(top > floor + 1);
		Host.Run($"Vertical{axes}=1");
		Assert.True(At(player).y < top);
	}

	[Theory]
	[InlineData("Upper", "")]
	[InlineData("Lower", "1")]
	public void IdleAfterInputStopsIsRightIdleAlone (string player, string axes) {
		Scene(Host.Level);
		Host.Run($"Horizontal{axes}=-1");
		Host.Run("");
		var animator = Find<Animator>(player);
		// The flags are listed in the order Host.Status uses.
		Assert.Equal(new[] { "RightIdle" }, new[] { "LeftRunning", "RightRunning", "LeftIdle", "RightIdle" }.Where(animator.GetBool));
	}

	[Fact]
	public void OnlyPlayersSetOffTheTriggers () {
		Scene(Host.Level);
		Host.Run("30 Horizontal=1");
		// The box has the default "Untagged" tag. It is added to SceneManager.objects, so Triggers
		// sees it.
		var box = new GameObject("Box").AddComponent<Collider>();
		foreach (string trigger in new[] { "Fog", "End", "Plate", "TeleportPortal" }) {
			box.transform.position = At(trigger);
			// Two frames give the box an Enter and then a Stay at each trigger.
			Host.Run("2");
		}
		Assert.Equal(At("TeleportPortal"), box.transform.position);
		Assert.Equal(Host.Level, Application.loadedLevelName);
		Assert.Equal(4, At("PlateTarget").y);
		Host.Run("30 Horizontal=-1");
		// The box sits in the detection portal while Upper has gone back to 0. Lower then passes
		// TeleportPortal and stays at −2.5.
		box.transform.position = At("DetectionPortal");
		Host.Run("30 Horizontal1=-1");
		Assert.Equal(-2.5f, At("Lower").x, 0.01f);
	}

	[Fact]
	public void NoTeleportOnceThePartnerHasLeftTheDetectionPortal () {
		Scene(Host.Level);
		// Upper enters the detection portal and then returns to 0, which fires its Exit before
		// Lower reaches TeleportPortal.
		Host.Run("30 Horizontal=1");
		Host.Run("30 Horizontal=-1");
		Host.Run("30 Horizontal1=-1");
		Assert.Equal(-2.5f, At("Lower").x, 0.01f);
	}
}
