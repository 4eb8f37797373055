/*
 * Drives scene 1 through text commands and checks how a level runs: the frozen mission screen and
 * OK, pause and the escape quit window, lions shot to win and a civilian shot to fail, zoom and
 * weapon change, rain and music by level, store links and the level eight gunman. Play is the
 * shared start for the level tests. The assembly attribute makes tests run one at a time because
 * they all share the static Program, Engine, PlayerPrefs and Time state.
 */
using System.Linq;
using SWS;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What a level does, played through the start's scene 1.</summary>
public class LevelTests
{
	/// <summary>
	/// Begins the game afresh, stores the level number, loads scene 1 and then runs the given
	/// commands in order. The level number must be stored before loading so that the scene opens on
	/// that level.
	/// </summary>
	internal static void Play(int level, params string[] commands)
	{
		Program.Begin();
		Program.Run("set LevelNumber " + level);
		Program.Run("load 1");
		foreach (string command in commands) Program.Run(command);
	}

	/// <summary>
	/// Shown is true exactly when Engine.Find returns an object. Text expects the object to exist
	/// and to carry a UILabel.
	/// </summary>
	internal static bool Shown(string name) { return Engine.Find(name) != null; }
	internal static string Text(string name) { return Engine.Find(name).GetComponent<UILabel>().text; }

	[Fact]
	public void LevelOpensFrozenOnItsMissionAndOkStartsIt()
	{
		Play(3);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Save Foreign Tourists From Crocodile Atttack", Text("MissionLabel"));
		Program.Run("click OkButton");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("MissionPanel"));
		Assert.Equal("2", Text("_TotalEnemies"));
	}

	[Fact]
	public void PauseResumesAndGoesHome()
	{
		Play(1, "click OkButton", "click PauseButton");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("PausePanel"));
		// Pausing hides the shoot button and resuming shows it again.
		Assert.False(Shown("ShootButton"));
		Program.Run("click Resume_pause");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("ShootButton"));
		Program.Run("click PauseButton");
		Program.Run("click Home_pause");
		// Home adds a load of scene 0 as the latest event.
		Assert.Equal("LoadLevel 0", Engine.Events.Last());
	}

	[Fact]
	public void EscapeOpensTheQuitWindowAndNoGoesBackToPlay()
	{
		Play(1, "click OkButton", "key Escape");
		Assert.True(Shown("QuitWindow"));
		Assert.Equal(0, Time.timeScale);
		Program.Run("click NoButton");
		Assert.False(Shown("QuitWindow"));
		Assert.Equal(1, Time.timeScale);
		Program.Run("key Escape");
		Program.Run("click YesButton");
		Assert.True(Engine.QuitAsked);
	}

	[Fact]
	public void ShotLionsDieAreCountedAndTheLevelIsWon()
	{
		Play(2, "click OkButton", "aim Lion1", "press ShootButton");
		DamageManager lion = Engine.Find("Lion1").GetComponent<DamageManager>();
		// The first shot takes Lion1 to 50 HP and leaves it alive. The second shot kills it within
		// 0.1 s, and the remaining count drops to 1.
		Assert.Equal(50, lion.HP);
		Assert.False(lion.dead);
		Program.Run("press ShootButton");
		Program.Run("wait 0.1");
		Assert.True(lion.dead);
		Assert.Equal("death", Engine.Find("Lion1").GetComponent<Animation>().playing);
		Assert.Equal("1", Text("_RemianingEnemies"));
		Program.Run("aim Lion2");
		Program.Run("press ShootButton");
		Program.Run("press ShootButton");
		Program.Run("wait 2.9");
		Assert.False(Shown("levelUpPanel"));
		Program.Run("wait 0.2");
		// The level-up panel shows between 2.9 and 3.1 seconds after the last lion is shot, with
		// time stopped.
		Assert.True(Shown("levelUpPanel"));
		Assert.Equal(0, Time.timeScale);
		Program.Run("click Next_LevelUP");
		// Next moves LevelNumber from 2 to 3 and opens level 3's mission, while LeveltoUnlock
		// reads 2.
		Assert.Equal(3, PlayerPrefs.GetInt("LevelNumber"));
		Assert.Equal(2, PlayerPrefs.GetInt("LeveltoUnlock"));
		Assert.Equal("Save Foreign Tourists From Crocodile Atttack", Text("MissionLabel"));
	}

	[Fact]
	public void ShootingACivilianFailsTheLevel()
	{
		Play(6, "click OkButton", "aim Civilian1", "press ShootButton");
		Assert.True(Engine.Find("Civilian1").GetComponent<CivilianHealth>().dead);
		Assert.Equal("Civilian", PlayerPrefs.GetString("SenderName"));
		// Once one civilian is shot, the other starts moving.
		Assert.True(Engine.Find("Civilian2").GetComponent<MoveAnimator>().speed > 0);
		Program.Run("wait 3.9");
		Assert.False(Shown("levelFailPanel"));
		Program.Run("wait 0.2");
		Assert.Equal("You Killed Innocent Civilian, Don't Do That Again", Text("_levelfailAlert"));
		// SenderName reads Civilian right after the kill and NonCivi once the fail alert is up,
		// between 3.9 and 4.1 seconds later.
		Assert.Equal("NonCivi", PlayerPrefs.GetString("SenderName"));
		Program.Run("click Retry_LevelFail");
		Assert.Equal("LoadLevel 1", Engine.Events.Last());
	}

	[Fact]
	public void ZoomSetsTheStepOfTheActiveGunAndChangeWeaponMovesOn()
	{
		Play(1, "click OkButton", "click ZoomButton", "slide ZoomSlider 0.45");
		Gun[] guns = Engine.Find("PlayerObj").GetComponentsInChildren<Gun>();
		Assert.True(guns[0].Zooming);
		Assert.True(Shown("ZoomSlider"));
		// On the first gun, slider 0.45 gives zoom step 4 and 0.9 gives step 6.
		Assert.Equal(4, guns[0].IndexZoom);
		Program.Run("slide ZoomSlider 0.9");
		Assert.Equal(6, guns[0].IndexZoom);
		Program.Run("click ZoomButton");
		Assert.False(Shown("ZoomSlider"));
		Program.Run("click ChangeWeaponButton");
		Assert.False(guns[0].Active);
		Assert.True(guns[1].Active);
	}

	[Fact]
	public void RainFromLevelFiveMusicWithMusicOneAndAProgressResetOnce()
	{
		Play(4, "set Music 1", "click OkButton");
		Assert.False(Shown("Raineffect"));
		Assert.True(Engine.Find("GameplayUI").GetComponent<AudioSource>().isPlaying);
		// The second Play starts afresh on level 5 and reloads scene 1 after setting DontRepeate
		// to 1 and LeveltoUnlock to 5. Afterwards rain shows, the music is silent, LeveltoUnlock
		// is back at 1 and DontRepeate at 0.
		Play(5, "set DontRepeate 1", "set LeveltoUnlock 5", "load 1");
		Assert.True(Shown("Raineffect"));
		Assert.False(Engine.Find("GameplayUI").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("LeveltoUnlock"));
		Assert.Equal(0, PlayerPrefs.GetInt("DontRepeate"));
	}

	[Fact]
	public void MoreGamesOpenTheirStorePages()
	{
		Play(1, "click Game2Button");
		// The button is clicked from the mission screen, before OK, and adds an OpenURL event for
		// a store page.
		Assert.StartsWith("OpenURL https://play.google.com/store/apps/details?id=", Engine.Events.Last());
	}

	[Fact]
	public void GunmanKillsHisTargetAtWaypointThree()
	{
		Play(8, "click OkButton");
		CivilianAttacker gunman = Engine.Find("Gunman").GetComponent<CivilianAttacker>();
		// Once the gunman fires, a Bullet clone with a Projectile exists, he stands at waypoint 3,
		// the hostage is dead and SenderName reads Terrorist.
		for (int frame = 0; frame < 500 && !gunman.shoot; frame++) Program.Run("wait 0.02");
		Assert.NotNull(Engine.Objects.Find(o => o.name == "Bullet(Clone)").GetComponent<Projectile>());
		Assert.Equal(3, gunman.MoveScript.currentPoint);
		Assert.True(Engine.Find("Hostage").GetComponent<CivilianHealth>().dead);
		Assert.Equal("Terrorist", PlayerPrefs.GetString("SenderName"));
	}
}

/// <summary>Scene 2, the samples.</summary>
public class SampleTests
{
	/// <summary>
	/// Scene 2 loads with no level number set. Vectors are compared through ToString, so float
	/// differences smaller than its printed precision do not fail the test.
	/// </summary>
	[Fact]
	public void SamplesMoveLaunchAndLink()
	{
		Program.Begin();
		Program.Run("load 2");
		Assert.Equal(new Vector3(0, 5, 2).ToString(), Engine.Find("Arm").GetComponent<Rigidbody>().velocity.ToString());
		Program.Run("key UpArrow 1");
		// After the UpArrow key command the Cube stands at (0, 0, 3).
		Assert.Equal(new Vector3(0, 0, 3).ToString(), Engine.Find("Cube").transform.position.ToString());
		Program.Run("click http://itween.pixelplacement.com");
		Assert.Equal("OpenURL http://itween.pixelplacement.com", Engine.Events.Last());
	}
}
