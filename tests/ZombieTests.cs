using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	public class ZombieTests
	{
		/// <summary>A solo ZombieS room as S1 starts it, the AK47 picked and the controls on.</summary>
		static Play Solo()
		{
			var p = new Play();
			p.Do("device 1", "load SingleScene", "click SinglePhotonManager CreateRoom", "wait 0.2");
			MatchTests.Pick(p, 1);
			p.Do("wait 0.8");
			return p;
		}

		/// <summary>From the spawn point, straight up (+3) or down (-3) by two diagonal moves.</summary>
		static void Walk(Play p, int dy)
		{
			string v = dy > 0 ? "1" : "-1", t = (System.Math.Abs(dy) / 9.0).ToString(System.Globalization.CultureInfo.InvariantCulture);
			p.Do("axis Vertical " + v, "axis Horizontal 1", "wait " + t, "axis Horizontal -1", "wait " + t, "axis Horizontal 0", "axis Vertical 0");
		}

		static void Exit(Play p)
		{
			MatchTests.Pick(p, 1);
			p.Do("wait 0.8");
			Walk(p, -3);
			p.Do("wait 2.2");
		}

		[Fact]
		public void Z1_Spawners_ZombieEvery8sFromTheCurrentLevel()
		{
			Play p = Solo();
			p.Do("wait 7.3");
			Assert.Matches("tagged Zombie NormalZombie\\(Clone\\) at \\(-?0\\.[0-9]+, 7\\.", p.Do("show"));
			Walk(p, 3);
			p.Do("wait 7.3");
			string screen = p.Do("show");
			Assert.Equal(2, Play.Count(screen, "tagged Zombie"));
			Assert.Matches("NormalZombie\\(Clone\\) at \\(-?0\\.[0-9]+, -7\\.", screen);
			p.NoException();
		}

		static int Hp(string screen) { return int.Parse(Regex.Match(screen, "HpLabel: (\\d+)").Groups[1].Value); }

		[Fact]
		public void Z2_Zombies_ComeAtTheTeamAPlayerAndSwing()
		{
			Play p = Solo();
			// A step right, so the zombie's push does not carry the player into the exit.
			p.Do("axis Horizontal 1", "axis Vertical 1", "wait 0.35", "axis Vertical -1", "wait 0.35", "axis Vertical 0", "axis Horizontal 0");
			string screen = p.Do("wait 11", "show");
			// It stands against the player, not on his centre.
			float apart = Play.Distance(Play.Positions(screen, "NormalZombie\\(Clone\\)")[0], Play.Positions(screen, "TeamA Player\\(Clone\\)")[0]);
			Assert.InRange(apart, 0.9f, 1.6f);
			Assert.Contains("sound Swing", p.Log);
			Assert.True(Hp(screen) < 100);
			// The arm stays for the next swing, which hurts again.
			Assert.True(Hp(p.Do("wait 3", "show")) < Hp(screen));
			// Outrun with the knife, it cries for a full swing and no longer swings from afar.
			p.Do("tap ChangeWeapon", "wait 0.1", "tap ChangeWeapon", "axis Horizontal -1", "wait 20", "axis Horizontal 0");
			Assert.Contains("sound Cry", p.Log);
			Assert.DoesNotMatch("sound Cry\\s+\\[1\\] sound Swing", p.Log);
			p.NoException();
		}

		[Fact]
		public void Z2_TwoDevices_EveryZombieComes()
		{
			Play p = MatchTests.Match();
			p.Do("wait 11");
			foreach (int device in new[] { 1, 2 })
			{
				var zombies = Play.Positions(p.Do("device " + device, "show"), "NormalZombie\\(Clone\\)");
				Assert.Equal(2, zombies.Length);
				Assert.All(zombies, z => Assert.True(z.y < 7));
			}
			p.NoException();
		}

		[Fact]
		public void Z3_ZombieHP_ShotToZeroItGoes()
		{
			Play p = Solo();
			p.Do("wait 7.2", "hold Attack", "wait 3", "release Attack");
			string screen = p.Do("show");
			Assert.Contains("text KillLabel(Clone): Kill!", screen);
			Assert.Contains("tagged DeadBody", screen);
			Assert.DoesNotContain("tagged Zombie", screen);
			p.NoException();
			// A grenade kill counts for the thrower too.
			Play thrown = Solo();
			thrown.Do("tap ChangeWeapon", "wait 0.1", "tap ChangeWeapon", "wait 0.1", "tap ChangeWeapon", "wait 6.3", "tap Attack", "wait 1.5");
			string blast = thrown.Do("show");
			Assert.Contains("tagged DeadBody", blast);
			Assert.Contains("text KillLabel(Clone): Kill!", blast);
			thrown.NoException();
		}

		[Fact]
		public void Z4_Progress_ZoneWallExitToTheLastArea()
		{
			Play p = Solo();
			Walk(p, 3);
			string zone = p.Do("wait 2.2", "show");
			Assert.DoesNotContain("ZombieGimicSlider", zone);
			p.Do("hold RotateRight", "wait 0.6", "release RotateRight", "hold Attack", "wait 1.5", "release Attack");
			Assert.DoesNotContain("tagged BrokableObjects Wall", p.Do("show"));
			Assert.Equal(2, Play.Count(p.Log, "graph rescanned"));
			Walk(p, -6);
			p.Do("wait 2.2");
			Assert.Contains("[LostHospital1 ground]", p.Do("show"));
			Exit(p);
			string last = p.Do("show");
			Assert.Contains("[LostHospital2 ground]", last);
			Assert.Contains("ZombieGimicSlider", last);
			Exit(p);
			Assert.Contains("slider RoundSlider", p.Do("show"));
			p.Do("wait 14");
			Assert.Contains("scene MultiResult", p.Do("show"));
			p.NoException();
		}

		[Fact]
		public void Z4_TwoDevices_ExitMovesBothAndKillsCount()
		{
			Play p = MatchTests.Match();
			p.Do("wait 6.5", "device 2", "hold Attack", "wait 3", "release Attack");
			Assert.Contains("text KillLabel(Clone): Kill!", p.Do("show"));
			Assert.DoesNotContain("KillLabel", p.Do("device 1", "show"));
			int before = p.Log.Length;
			Walk(p, -3);
			p.Do("wait 2.5");
			// Each device loads the next area once: its remaining-player panel starts once.
			string exit = p.Log.Substring(before);
			Assert.Equal(1, Play.Count(exit, "\\[1\\] SetTeamA"));
			Assert.Equal(1, Play.Count(exit, "\\[2\\] SetTeamA"));
			Assert.Contains("[LostHospital1 ground]", p.Do("show"));
			Assert.Contains("[LostHospital1 ground]", p.Do("device 2", "show"));
			// Device 2 takes both to the last exit: each shows the round end, then the result.
			foreach (string area in new[] { "[LostHospital2 ground]", "slider RoundSlider" })
			{
				MatchTests.Pick(p, 2);
				p.Do("wait 0.8");
				// In the last area, device 2 holds its zone on the way to the exit.
				if (area == "slider RoundSlider")
				{
					Walk(p, 3);
					p.Do("wait 2.2");
					Walk(p, -3);
				}
				Walk(p, -3);
				p.Do("wait 2.5");
				Assert.Contains(area, p.Do("device 1", "show"));
				Assert.Contains(area, p.Do("device 2", "show"));
			}
			p.Do("wait 14");
			Assert.Contains("scene MultiResult", p.Do("device 1", "show"));
			Assert.Contains("scene MultiResult", p.Do("device 2", "show"));
			// Back in the Lobby, the master starts again: area 0 opens with its zone.
			p.Do("wait 12", "device 1", "click StartButton CountReady", "wait 3.5");
			MatchTests.Pick(p, 1);
			Assert.Contains("slider ZombieGimicSlider", p.Do("wait 1", "show"));
			p.NoException();
		}
	}
}
