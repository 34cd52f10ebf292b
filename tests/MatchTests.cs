using Xunit;

namespace Tests
{
	public class MatchTests
	{
		public static void Pick(Play p, int device, string main = "AK47")
		{
			p.Do("device " + device, "click WeaponSelect " + main + "Button", "click WeaponSelect GlockButton",
				"click WeaponSelect NifeButton", "click WeaponSelect GranadeButton");
		}

		/// <summary>Alice (TeamA) and Bob (TeamB) in a started match, weapons picked, controls on.</summary>
		public static Play Match(params string[] settings)
		{
			Play p = OnlineTests.Room(settings);
			p.Do("wait 4", "device 1", "click StartButton CountReady", "wait 3.5");
			Pick(p, 1);
			Pick(p, 2);
			p.Do("wait 1.2");
			return p;
		}

		/// <summary>Alice turns to face Bob and fires until he falls.</summary>
		public static void AliceKillsBob(Play p)
		{
			p.Do("device 1", "hold RotateRight", "wait 0.6", "release RotateRight", "hold Attack", "wait 1.5", "release Attack", "wait 0.2");
		}

		[Fact]
		public void G1_StageAndMode_FromTheRoom()
		{
			Play p = Match("pick GameRule 2", "pick StageSelect 1", "pick HowGame 1");
			string screen = p.Do("device 2", "show");
			Assert.Contains("[Restaurant ground]", screen);
			Assert.Contains("text GoalPoint: 2", screen);
			Assert.Equal(1, Play.Count(screen, "LobbyPlayer Bob"));
			Play death = Match("pick GameRule 1");
			Assert.Contains("text TimerLabel: 03:00", death.Do("show"));
			Assert.Contains("text TimerLabel: 02:5", death.Do("wait 3", "show"));
			Assert.Contains("[StoneSquare ground]", death.Do("show"));
			p.NoException();
			death.NoException();
			var offline = new Play();
			offline.Do("device 1", "load multiMain", "wait 0.1");
			Assert.Contains("scene Menu", offline.Do("show"));
		}

		[Fact]
		public void G2_WeaponsAndSpawn_OnTheLobbyTeam()
		{
			Play p = OnlineTests.Room("pick GameRule 1");
			p.Do("wait 4", "device 1", "click StartButton CountReady", "wait 3.5", "device 2", "click WeaponSelect M4A1Button");
			string picking = p.Do("show");
			Assert.DoesNotContain("MainWeaponSelect", picking);
			Assert.Contains("SubWeaponSelect", picking);
			p.Do("click WeaponSelect ColtPythonButton", "click WeaponSelect CombatKnifeButton", "click WeaponSelect GranadeButton", "wait 0.2");
			string screen = p.Do("show");
			Assert.Matches("tagged TeamB PlayerB\\(Clone\\) at \\(3.00, 0.[0-9]+\\)", screen);
			Assert.Contains("text BulletsLabel: Bullets:30", screen);
			Assert.Contains("text M4A1Image(Clone): M4A1 icon", screen);
			Assert.Contains("text M4A1(Clone): [M4A1 held]", screen);
			Assert.Contains("text B0: [B alive]", screen);
			Assert.Matches("PlayerCamera at \\(3.00", screen);
			Assert.DoesNotContain("WeaponSelect", screen);
			p.NoException();
		}

		[Fact]
		public void G4_HitsAndDeath_ShotFromTheOtherTeam()
		{
			Play p = Match("pick GameRule 1");
			AliceKillsBob(p);
			string alice = p.Do("show");
			Assert.Contains("tagged DeadBody DeadBody(Clone) at (3.00", alice);
			Assert.Contains("text KillLabel(Clone): Kill!", alice);
			Assert.DoesNotContain("PlayerB(Clone)", alice);
			string bob = p.Do("device 2", "show");
			Assert.Contains("tagged DeadBody", bob);
			Assert.DoesNotContain("KillLabel", bob);
			Assert.DoesNotContain("B0: [B alive]", bob);
			Assert.Contains("button ChangeTarget", bob);
			Assert.Contains("slider RoundSlider", bob);
			Assert.Contains("[2] ad banner Top shown", p.Log);
			p.NoException();
		}
	}
}
