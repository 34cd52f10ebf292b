/*
 * Drives multi-device match scenarios through the Play script runner and checks the text that
 * "show" returns for one device and the shared Log, where each line is tagged with its device,
 * such as "[2]". The helpers build on each other in order: OnlineTests.Room makes and joins the
 * room, Started begins the countdown, Match picks weapons on both devices, and AliceKillsBob
 * scripts a kill. Commands without a "device" step act on whichever device was selected last, so
 * each helper selects its device first. Every test ends with NoException to check that nothing was
 * thrown during the run.
 */
using Xunit;

namespace Tests
{
	public class MatchTests
	{
		/// <summary>
		/// Clicks the main weapon, sidearm, knife and grenade in that fixed order on one device;
		/// the main weapon's object and button names come from the same string, so "UMP" gives
		/// "click UMP UMPButton".
		/// </summary>
		internal static void Pick(Play p, int device, string main = "AK47")
		{
			p.Do("device " + device, "click " + main + " " + main + "Button", "click Glock GlockButton",
				"click Nife NifeButton", "click Granade GranadeButton");
		}

		/// <summary>Alice (TeamA) and Bob (TeamB) in a started match, on the weapon picker.</summary>
		static Play Started(params string[] settings)
		{
			Play p = OnlineTests.Room(settings);
			// Device 1 created the room, so it is the one whose StartButton works (O9); 3.5
			// seconds covers the three-step countdown that O9 shows ending in multiMain.
			p.Do("wait 4", "device 1", "click StartButton CountReady", "wait 3.5");
			return p;
		}

		/// <summary>Alice (TeamA) and Bob (TeamB) in a started match, weapons picked, controls on.</summary>
		internal static Play Match(params string[] settings)
		{
			Play p = Started(settings);
			Pick(p, 1);
			Pick(p, 2);
			// Match returns only after this pause, so callers can send input as soon as they get
			// the Play.
			p.Do("wait 1.2");
			return p;
		}

		/// <summary>Alice turns to face Bob and fires until he falls.</summary>
		internal static void AliceKillsBob(Play p)
		{
			// Leaves device 1 selected, so a caller's next commands without a device step still
			// act on Alice.
			p.Do("device 1", "hold RotateRight", "wait 0.6", "release RotateRight", "hold Attack", "wait 1.5", "release Attack", "wait 0.2");
		}

		[Fact]
		public void G1_StageAndMode_FromTheRoom()
		{
			// GameRule 2 with StageSelect 1 and HowGame 1 should give the Restaurant stage and a
			// two-point goal, the same pairings O2 and O7 check in the room text.
			Play p = Match("pick GameRule 2", "pick StageSelect 1", "pick HowGame 1");
			string screen = p.Do("device 2", "show");
			Assert.Contains("[Restaurant ground]", screen);
			Assert.Contains("text GoalPoint: 2", screen);
			// Exactly one match means Bob's lobby entry was not duplicated when the match scene
			// loaded.
			Assert.Equal(1, Play.Count(screen, "LobbyPlayer Bob"));
			Play death = Match("pick GameRule 1");
			Assert.Contains("text TimerLabel: 03:00", death.Do("show"));
			// Three seconds after 03:00 the label must start with 02:5, which shows the clock is
			// counting down.
			Assert.Contains("text TimerLabel: 02:5", death.Do("wait 3", "show"));
			Assert.Contains("[StoneSquare ground]", death.Do("show"));
			p.NoException();
			death.NoException();
			var offline = new Play();
			// Loading the match scene on a device that never connected must fall back to the Menu
			// scene.
			offline.Do("device 1", "load multiMain", "wait 0.1");
			Assert.Contains("scene Menu", offline.Do("show"));
		}

		[Fact]
		public void G2_WeaponsAndSpawn_OnTheLobbyTeam()
		{
			// Only Started is used here, so device 2 picks each weapon by hand and the later
			// choices can be checked one at a time.
			Play p = Started("pick GameRule 1");
			p.Do("device 2", "click M4A1 M4A1Button");
			// Once one main weapon is picked, the other main choice is gone and the sidearm
			// buttons appear instead.
			Assert.Contains("no active object L96", p.Do("click L96 L96Button"));
			Assert.Contains("button ColtPython", p.Do("show"));
			p.Do("click ColtPython ColtPythonButton", "click CombatKnife CombatKnifeButton", "click Granade GranadeButton", "wait 0.2");
			string screen = p.Do("show");
			// Bob is on TeamB, so he spawns as PlayerB at x 3.00; the camera check below follows
			// the same spawn point.
			Assert.Matches("tagged TeamB PlayerB\\(Clone\\) at \\(3.00, 0.[0-9]+\\)", screen);
			Assert.Contains("text BulletsLabel: Bullets:30", screen);
			Assert.Contains("text M4A1Image(Clone): M4A1 icon", screen);
			Assert.Contains("text M4A1(Clone): [M4A1 held]", screen);
			Assert.Contains("text B0: [B alive]", screen);
			Assert.Matches("PlayerCamera at \\(3.00", screen);
			p.NoException();
		}

		[Fact]
		public void G4_HitsAndDeath_ShotFromTheOtherTeam()
		{
			Play p = Match("pick GameRule 1");
			// Bob dies in the middle of a reload: its clip's event dies with him.
			p.Do("device 1", "hold RotateRight", "wait 0.6", "release RotateRight", "hold Attack", "wait 0.5",
				"device 2", "tap Reload", "wait 1", "device 1", "release Attack", "wait 0.2");
			// This proves the reload had begun on device 2 before Bob died, which is the case the
			// comment above describes.
			Assert.Contains("[2] sound ReloadFirst", p.Log);
			string alice = p.Do("show");
			Assert.Contains("tagged DeadBody DeadBody(Clone) at (3.0", alice);
			Assert.Contains("text KillLabel(Clone): Kill!", alice);
			Assert.DoesNotContain("PlayerB(Clone)", alice);
			string bob = p.Do("device 2", "show");
			Assert.Contains("tagged DeadBody", bob);
			Assert.DoesNotContain("KillLabel", bob);
			Assert.DoesNotContain("B0: [B alive]", bob);
			Assert.Contains("button ChangeTarget", bob);
			Assert.Contains("slider RoundSlider", bob);
			Assert.Contains("[2] ad banner Top shown", p.Log);
			// Two more seconds give the reload's clip event time to fire; "has no receiver" must
			// not appear because that event was removed with Bob.
			Assert.DoesNotContain("has no receiver", p.Do("wait 2"));
			// With his own team empty, stepping on passes over it.
			p.Do("click ChangeTarget ChangeTarget", "click ChangeTarget ChangeTarget");
			p.NoException();
			// Bob steps into Alice's fire as he spawns: a hit within his first second counts too.
			Play early = Started("pick GameRule 1");
			Pick(early, 1);
			early.Do("wait 0.8", "hold RotateRight", "wait 0.6", "release RotateRight", "hold Attack");
			Pick(early, 2);
			early.Do("wait 1.2");
			Assert.Contains("tagged DeadBody", early.Do("device 2", "show"));
			early.NoException();
			// A grenade as the first attack of a life blasts on Bob's device too, where his HP is kept.
			Play thrown = Match("pick GameRule 1");
			// Going by the weapon order in G3 (AK47, Glock, Nife, Granade), three taps of
			// ChangeWeapon select the grenade, and a single tap of Attack throws it.
			thrown.Do("device 1", "hold RotateRight", "wait 0.6", "release RotateRight", "tap ChangeWeapon", "wait 0.1",
				"tap ChangeWeapon", "wait 0.1", "tap ChangeWeapon", "wait 0.2", "tap Attack", "wait 1.5");
			Assert.Contains("text KillLabel(Clone): Kill!", thrown.Do("show"));
			// The body must also appear on device 2, so the grenade hit counted where Bob's HP is
			// kept, not only on Alice's screen.
			Assert.Contains("tagged DeadBody DeadBody(Clone) at (3.0", thrown.Do("device 2", "show"));
			thrown.NoException();
		}
	
		[Fact]
		public void G3_Controls_MoveFireCycleReload()
		{
			var p = new Play();
			// An offline single-player room, so only device 1 is used and the controls can be
			// tested without a second player.
			p.Do("device 1", "load SingleScene", "click SinglePhotonManager CreateRoom", "wait 0.2");
			Pick(p, 1);
			// Moves diagonally for half a second, then turns left briefly; the pattern below
			// expects a position near x 0 with y between 2 and 3, and an angle of 30.
			p.Do("wait 0.8", "axis Horizontal 1", "axis Vertical 1", "wait 0.5", "axis Horizontal 0", "axis Vertical 0", "hold RotateLeft", "wait 0.2", "release RotateLeft");
			string moved = p.Do("show");
			Assert.Matches("tagged TeamA Player\\(Clone\\) at \\(-0\\.[0-9]+, [2-3]\\.[0-9]+\\) angle 30", moved);
			Assert.Contains("sound Foot", p.Log);
			Assert.True(p.StickMoves("TeamA Player\\(Clone\\)", "Vertical") > 1);
			// Holding Attack for 4.5 seconds empties the 30-round clip: exactly 30 AK47 shots are
			// heard, then a Jam sound once it is empty.
			string fired = p.Do("hold Attack", "wait 4.5", "release Attack", "show");
			Assert.Contains("text BulletsLabel: Bullets:0", fired);
			Assert.Equal(30, Play.Count(fired, "sound AK47"));
			Assert.Contains("sound Jam", fired);
			// The first ChangeWeapon tap selects the Glock, whose label shows 14 bullets; the next
			// taps go on through Nife and Granede and back to AK47.
			Assert.Contains("text BulletsLabel: Bullets:14", p.Do("tap ChangeWeapon", "wait 0.1", "show"));
			Assert.Contains("text Glock(Clone): [Glock held]", p.Do("show"));
			Assert.Contains("text NifeImage(Clone): Nife icon", p.Do("tap ChangeWeapon", "wait 0.1", "show"));
			Assert.Contains("text GranedeImage(Clone): Granede icon", p.Do("tap ChangeWeapon", "wait 0.1", "show"));
			Assert.Contains("text AK47Image(Clone): AK47 icon", p.Do("tap ChangeWeapon", "wait 0.1", "show"));
			Assert.Contains("slider ReloadSlider(Clone)", p.Do("tap Reload", "wait 0.1", "show"));
			// Reload is tapped a second time while the first reload is still running; the single
			// ReloadFirst sound shows that this tap did not start another reload.
			string refilled = p.Do("tap Reload", "wait 1.5", "show");
			Assert.Contains("text BulletsLabel: Bullets:30", refilled);
			Assert.Equal(1, Play.Count(p.Log, "sound ReloadFirst"));
			p.NoException();
		}

		[Fact]
		public void G5_TeamsAndPoints_LastTeamStandingScores()
		{
			Play p = Match("pick GameRule 2", "pick HowGame 1");
			AliceKillsBob(p);
			// Both devices must agree on the point, on Bob's slot being gone and on the round
			// slider.
			foreach (int device in new[] { 1, 2 })
			{
				string screen = p.Do("device " + device, "show");
				Assert.Contains("text TeamAPoint: 1", screen);
				Assert.Contains("text A0: [A alive]", screen);
				Assert.DoesNotContain("text B0", screen);
				Assert.Contains("slider RoundSlider", screen);
			}
			// After the round ends, Bob's slot comes back as alive on device 2.
			p.Do("wait 16");
			Assert.Contains("text B0: [B alive]", p.Do("show"));
			p.NoException();
		}

		static int Seconds(string screen)
		{
			// Reads the five characters after the first "TimerLabel: ", for example "00:52" gives
			// 0*60+52 = 52; it throws IndexOutOfRangeException if the screen has no timer label.
			string[] mmss = screen.Split("TimerLabel: ")[1].Substring(0, 5).Split(':');
			return int.Parse(mmss[0]) * 60 + int.Parse(mmss[1]);
		}

		[Fact]
		public void G6_Timer_CountsDownToTimeUp()
		{
			Play p = Match("pick GameRule 1", "pick HowGame 0");
			p.Do("wait 10");
			string alice = p.Do("device 1", "show"), bob = p.Do("device 2", "show");
			Assert.Contains("text TimerLabel: 00:5", alice);
			// The two devices' clocks may differ by at most one second.
			Assert.InRange(Seconds(alice) - Seconds(bob), -1, 1);
			AliceKillsBob(p);
			// The clock runs out with Alice's kill counted, so TeamA is shown as the winner, and
			// seven seconds later the result scene loads.
			p.Do("wait 50");
			string end = p.Do("show");
			Assert.Contains("text TimerLabel: 00:00", end);
			Assert.Contains("text TeamAWinLabel: TeamA Win", end);
			Assert.Contains("scene MultiResult", p.Do("wait 7", "show"));
			p.NoException();
		}

		[Fact]
		public void G7_RoundEnd_ResetsThenEndsAtThePointGoal()
		{
			// HowGame 1 sets a goal of two points, so the first kill only ends the round and the
			// second ends the match.
			Play p = Match("pick GameRule 2", "pick HowGame 1");
			AliceKillsBob(p);
			Assert.Contains("text TeamAWinLabel: TeamA Win", p.Do("show"));
			p.Do("wait 7");
			string reset = p.Do("show");
			Assert.Contains("PlayerB(Clone) at (3.00", reset);
			Assert.Contains("text B0: [B alive]", reset);
			Assert.DoesNotContain("TeamAWinLabel", reset);
			// Counts device 2's interstitials so far; reaching the goal must show exactly one
			// more.
			int shown = Play.Count(p.Log, "\\[2\\] ad interstitial shown");
			AliceKillsBob(p);
			p.Do("wait 7");
			Assert.Contains("scene MultiResult", p.Do("show"));
			Assert.Contains("scene MultiResult", p.Do("device 2", "show"));
			Assert.Equal(shown + 1, Play.Count(p.Log, "\\[2\\] ad interstitial shown"));
			p.NoException();
		}

		[Fact]
		public void G8_Spectating_DeadCameraStepsToATeammate()
		{
			Play p = OnlineTests.Room("pick GameRule 1");
			// Carol joins as a third player; given the tie rule in G10, she lands on TeamA with
			// Alice, so Alice has a teammate to spectate.
			OnlineTests.Connect(p, 3, "Carol");
			p.Do("click RoomButton(Clone) Clicked", "wait 4.5", "device 1", "click StartButton CountReady", "wait 3.5");
			Pick(p, 1);
			Pick(p, 2);
			Pick(p, 3);
			// Device 3 is still selected after Pick, so this moves Carol away from the spawn
			// point.
			p.Do("wait 1.2", "axis Horizontal -1", "axis Vertical 1", "wait 0.5", "axis Horizontal 0", "axis Vertical 0");
			p.Do("device 2");
			// Aim is given the shooter's pattern first and the target's second; here Bob turns
			// toward Alice.
			p.Aim("TeamB PlayerB\\(Clone\\)", "TeamA Player\\(Clone\\)");
			p.Do("hold Attack", "wait 1.5", "release Attack", "wait 0.2");
			string dead = p.Do("device 1", "show");
			Assert.Contains("button ChangeTarget", dead);
			Assert.Contains("tagged MainCamera DeadCamera at (0.00, 0.00)", dead);
			// Two steps of ChangeTarget move Alice's dead camera onto Carol, who is at negative x
			// after her move.
			p.Do("click ChangeTarget ChangeTarget", "click ChangeTarget ChangeTarget", "wait 3");
			Assert.Matches("DeadCamera at \\(-[2-5]\\.[0-9]+, [1-3]\\.", p.Do("show"));
			// Alice steps on once more, comes back, and falls again after Carol has gone: her new
			// list is shorter than the step she had reached.
			p.Do("click ChangeTarget ChangeTarget", "wait 5", "device 3", "load Menu", "wait 0.5", "device 2");
			p.Aim("TeamB PlayerB\\(Clone\\)", "TeamA Player\\(Clone\\)");
			p.Do("hold Attack", "wait 2", "release Attack", "wait 0.2", "device 1");
			// Alice's body lies at her spawn point again, so she was shot just after she came
			// back.
			Assert.Contains("tagged DeadBody DeadBody(Clone) at (-3.02, 0.15)", p.Do("show"));
			p.Do("click ChangeTarget ChangeTarget");
			p.NoException();
		}

		[Fact]
		public void G9_Result_RankingRewardAndBackToLobby()
		{
			Play p = Match("pick GameRule 2", "pick HowGame 0");
			AliceKillsBob(p);
			p.Do("wait 7");
			foreach (int device in new[] { 1, 2 })
			{
				string rows = p.Do("device " + device, "show").Replace("\r", "");
				// Rows must come in rank order with each team's color, and both devices must show
				// the same ranking.
				Assert.Contains("RGBA(0.00, 0.00, 1.00, 1.00)\ntext Rank: 1\ntext UserName: Alice\ntext KillNum: 1\ntext DeadNum: 0", rows);
				Assert.Contains("RGBA(1.00, 0.00, 0.00, 1.00)\ntext Rank: 2\ntext UserName: Bob\ntext KillNum: 0\ntext DeadNum: 1", rows);
			}
			p.Do("wait 7.5");
			Assert.Contains("scene Lobby", p.Do("show"));
			Assert.Contains("scene Lobby", p.Do("device 1", "show"));
			// Leaving the room and going back to the menu shows the level and experience reached
			// in the match.
			p.Do("click LobbyManger LeaveRoomButton", "wait 0.2", "click PhotonManager backMenu", "wait 0.2");
			string menu = p.Do("show");
			Assert.Contains("text LvLabel: 2", menu);
			Assert.Contains("slider ExperienceBar: 0.29", menu);
			p.NoException();
		}

		[Fact]
		public void G10_Bots_FillTheTeamsWalkAndFire()
		{
			var p = new Play();
			// Bots fill the teams: the player and 3 BotA make TeamA, against 4 BotB.
			p.Do("device 1", "load SingleScene", "click SingleDeathM CreateRoom", "wait 0.2");
			Pick(p, 1);
			string start = p.Do("wait 0.1", "show");
			// A fresh device plays on the team its new LobbyPlayer takes: TeamA on a tie.
			Assert.Contains("tagged TeamA Player(Clone)", start);
			Assert.Equal(3, Play.Count(start, "tagged TeamA BotA"));
			Assert.Equal(4, Play.Count(start, "tagged TeamB BotB"));
			p.Do("wait 5");
			// Splitting at the next space keeps only the "(x," part, so only the first BotA's x
			// coordinate is compared before and after the wait.
			Assert.NotEqual(start.Split("BotA(Clone) at ")[1].Split(' ')[0], p.Do("show").Split("BotA(Clone) at ")[1].Split(' ')[0]);
			p.Do("wait 7");
			Assert.Contains("sound AK47", p.Log);
			Assert.Contains("sound Reload", p.Log);
			p.NoException();
		}

		[Fact]
		public void S1_Solo_OfflineZombieRoom()
		{
			var p = new Play();
			// The offline room loads multiMain on the LostHospital0 stage.
			p.Do("device 1", "load SingleScene", "click SinglePhotonManager CreateRoom", "wait 0.2");
			string screen = p.Do("show");
			Assert.Contains("scene multiMain", screen);
			Assert.Contains("[LostHospital0 ground]", screen);
			Pick(p, 1, "UMP");
			Assert.Contains("tagged TeamA Player(Clone)", p.Do("wait 0.2", "show"));
			p.NoException();
		}

		[Fact]
		public void S2_QuickStart_OfflineOrSharedRoom()
		{
			var p = new Play();
			// With OnlineToggle on, StartGame leads to the LobbyStage ground; the steps after it
			// check the shared room.
			p.Do("device 1", "type NameField Alice", "click NameField SaveName", "toggle OnlineToggle on", "click StartPhoton StartGame", "wait 0.2");
			Assert.Contains("[LobbyStage ground]", p.Do("show"));
			p.Do("load Menu", "click StartPhoton StartGame", "wait 0.5");
			Assert.Contains("scene multiMain", p.Do("show"));
			p.Do("device 2", "type NameField Bob", "click NameField SaveName", "click StartPhoton StartGame", "wait 0.5");
			string bob = p.Do("show");
			Assert.Contains("scene multiMain", bob);
			Assert.Contains("tagged LobbyPlayer Alice", bob);
			// When Alice goes back to Menu she must leave the shared room, and pressing StartGame
			// again must put her back in it.
			p.Do("device 1", "load Menu", "wait 0.2");
			Assert.DoesNotContain("LobbyPlayer Alice", p.Do("device 2", "show"));
			p.Do("device 1", "click StartPhoton StartGame", "wait 0.5");
			Assert.Contains("tagged LobbyPlayer Alice", p.Do("device 2", "show"));
			p.NoException();
		}
	}
}
