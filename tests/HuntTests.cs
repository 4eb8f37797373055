/*
 * Plays level scenes and checks what happens when prey is left to lions or gunmen: the lion's
 * attack, its animations and the fail alert, a lion set off by another lion's death, and the level
 * eight gunman's shot freeing the woman. Each test starts afresh through LevelTests.Play and then
 * moves time on with waits. Where an event has no fixed time, the test polls in 0.02-second steps,
 * at most 500 of them.
 */
using SWS;
using UnityEngine;
using Xunit;

/// <summary>Lions and gunmen at their prey, in the start's level scene.</summary>
public class HuntTests
{
	[Fact]
	public void LeftAloneTheLionKillsItsPreyAndTheLevelFails()
	{
		LevelTests.Play(1, "set Sound 0", "click OkButton", "wait 10");
		CivilianHealth prey = Engine.Find("Civilian1").GetComponent<CivilianHealth>();
		Animation lion = Engine.Find("Lion1").GetComponent<Animation>();
		Assert.False(prey.dead);
		Program.Run("send Civilian2 Sit");
		// Sound was set to 0 before the level started, so the sitting civilian's AudioSource stays
		// silent.
		Assert.False(Engine.Find("Civilian2").GetComponent<AudioSource>().isPlaying);
		// Ten seconds of game time at most, and the loop stops as soon as the prey is dead.
		for (int frame = 0; frame < 500 && !prey.dead; frame++) Program.Run("wait 0.02");
		Assert.True(Engine.Find("Lion1").GetComponent<Lion_AI>().Attack);
		Program.Run("wait 1.5");
		Assert.Equal("jumpAttack", lion.playing);
		Assert.Contains("Fail Method Is Called", Engine.Events);
		Program.Run("wait 1.5");
		Assert.Equal("bite", lion.playing);
		// Three seconds after the kill the fail panel is still hidden, and 1.1 seconds more brings
		// up its alert.
		Assert.False(LevelTests.Shown("levelFailPanel"));
		Program.Run("wait 1.1");
		Assert.Equal("Wild Lion Killed Innocent Civilian.Be Careful Next Time", LevelTests.Text("_levelfailAlert"));
	}

	[Fact]
	public void ALionWaitingOnTheLevelsLionsSetsOffOnceOneOfThemIsDead()
	{
		LevelTests.Play(1, "click OkButton");
		GameObject lion2 = Engine.Find("Lion2");
		// Lion2 gets a list that holds Lion1 and itself, so when Lion1 is shot dead it is a lion
		// from Lion2's own list.
		lion2.GetComponent<Lion_AI>().Lions = new[] { Engine.Find("Lion1"), lion2 };
		Vector3 waiting = lion2.transform.position;
		foreach (string command in new[] { "aim Lion1", "press ShootButton", "press ShootButton", "wait 3" }) Program.Run(command);
		Assert.True(Vector3.Distance(waiting, lion2.transform.position) > 1);
	}

	[Fact]
	public void TheLevelEightGunmanShootsHisTargetAndSendsTheWomanOnHerWay()
	{
		LevelTests.Play(8, "click OkButton");
		CivilianAttackerL8 gunman = Engine.Find("GunmanL8").GetComponent<CivilianAttackerL8>();
		GameObject woman = Engine.Find("Woman");
		Vector3 waiting = woman.transform.position;
		Program.Run("wait 2");
		// The woman stays where she is for the first two seconds, until the gunman has fired.
		Assert.Equal(waiting, woman.transform.position);
		for (int frame = 0; frame < 500 && !gunman.civilShoot; frame++) Program.Run("wait 0.02");
		Assert.True(Engine.Find("Hostage2").GetComponent<CivilianHealth>().dead);
		Program.Run("wait 0.5");
		Assert.True(Vector3.Distance(waiting, woman.transform.position) > 0.9f);
	}
}
