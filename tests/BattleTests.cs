/*
 * Plays the game through Play, whose Do runs steps given as strings (device, load, click, axis,
 * wait, show) and returns text that the tests search for object names, labels, positions and
 * sounds. Battle is the shared start of a single-player match: four weapon picks, then a team.
 * FireUntilKill repeats aiming and firing at a TeamA bot until the screen shows a kill. Each fact
 * builds its own Play and ends by calling NoException.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	public class BattleTests
	{
		/// <summary>The single-player battle: four picks, then the team.</summary>
		static Play Battle(string scene, string team, string main = "AK47")
		{
			var p = new Play();
			// The team button is clicked only after the fourth pick and a short wait, because P1
			// shows it is not yet active after three picks.
			p.Do("device 1", "load " + scene, "click " + main + " " + main + "Button", "click Glock GlockButton",
				"click Nife NifeButton", "click Granade GranadeButton", "wait 0.1",
				"click Team" + team + "Button SelectTeam" + team, "wait 0.1");
			return p;
		}

		/// <summary>Aims at a bot and fires in short bursts, reloading when empty, until a kill shows.</summary>
		static string FireUntilKill(Play p)
		{
			p.Do("wait 0.7");
			// Sixty rounds bound the search. If no kill shows, the empty string makes the caller's
			// Contains assertion fail instead of looping forever.
			for (int i = 0; i < 60; i++)
			{
				string screen = p.Do("show");
				if (screen.Contains("Kill!")) return screen;
				// An empty magazine is reloaded first, and the 1.7 s wait covers the reload before
				// firing resumes.
				if (screen.Contains("Bullets:0")) p.Do("click GameMain SetReloadWeaponAnim", "wait 1.7");
				// The second argument is a pattern, so it matches any numbered TeamA bot.
				p.Aim("TeamB Player", "TeamA BotA\\d+", true);
				p.Do("click GameMain AttackButtonDown", "wait 0.3", "click GameMain AttackButtonUp");
			}
			return "";
		}

		[Fact]
		public void P1_Start_PicksTeamBotsAndMode()
		{
			var p = new Play();
			p.Do("device 1", "load Main", "click AK47 AK47Button", "click Glock GlockButton", "click Nife NifeButton");
			// With only three of the four picks made, the team button cannot be clicked yet.
			Assert.Contains("no active object TeamAButton", p.Do("click TeamAButton SelectTeamA"));
			string screen = p.Do("click Granade GranadeButton", "wait 0.1", "click TeamAButton SelectTeamA", "show");
			Assert.Contains("tagged TeamA Player at (-3.00, 0.35)", screen);
			// Exactly one bot is on the player's team A, while team B has BotB0 and BotB1.
			Assert.Equal(1, Play.Count(screen, "tagged TeamA BotA"));
			Assert.Contains("tagged TeamA BotA0", screen);
			Assert.Contains("tagged TeamB BotB0", screen);
			Assert.Contains("tagged TeamB BotB1", screen);
			Assert.Contains("text PointMode: Point 2", screen);
			Assert.DoesNotContain("TeamSelect", screen);
			// Bodies that start overlapping are pushed apart: the player and BotA0 stand 0.35 apart.
			string apart = p.Do("wait 0.04", "show");
			// The 0.04 s wait covers one physics step of 1/30 s, after which the push apart must
			// have opened the 0.35 gap to more than 0.8.
			Assert.True(Play.Distance(Play.Positions(apart, "TeamA Player")[0], Play.Positions(apart, "TeamA BotA0")[0]) > 0.8f);
			p.NoException();
		}

		[Fact]
		public void P2_Controls_WeaponStatsByType()
		{
			Play p = Battle("Main", "A", "UMP");
			Assert.Contains("text BulletsLabel: Bullets:25", p.Do("show"));
			p.Do("wait 0.8", "axis Horizontal 1", "axis Vertical 1", "wait 0.3", "axis Horizontal 0", "axis Vertical 0");
			// From the start near (-3.00, 0.35), x must now read -2.x or -1.x and y 1.x or 2.x, so
			// both axes moved the player right and up.
			Assert.Matches("Player at \\(-[12]\\.[0-9]+, [1-2]\\.", p.Do("show"));
			// One axis alone moves the player too.
			Assert.True(p.StickMoves("TeamA Player", "Horizontal") > 1);
			p.Do("click GameMain AttackButtonDown", "wait 0.5", "click GameMain AttackButtonUp");
			// Holding fire for 0.5 s takes 25 down to 20: five shots, matched by five UMP sounds
			// in the log.
			Assert.Contains("text BulletsLabel: Bullets:20", p.Do("show"));
			Assert.Equal(5, Play.Count(p.Log, "sound UMP"));
			// ChangeWeapon steps through the picks in order: the Glock with 14 bullets, the knife
			// with ∞, the grenade, then back to the UMP.
			Assert.Contains("text BulletsLabel: Bullets:14", p.Do("click GameMain ChangeWeapon", "show"));
			Assert.Contains("text BulletsLabel: Bullets:∞", p.Do("click GameMain ChangeWeapon", "show"));
			Assert.Contains("text GranedeImage(Clone): Granede icon", p.Do("click GameMain ChangeWeapon", "wait 0.1", "show"));
			Assert.Contains("text UMP(Clone): [UMP held]", p.Do("click GameMain ChangeWeapon", "wait 0.1", "show"));
			Assert.Contains("slider ReloadSlider(Clone)", p.Do("click GameMain SetReloadWeaponAnim", "wait 0.1", "show"));
			// Together with the 0.1 s wait before it, 1.6 s finishes the reload and restores the
			// full 25.
			Assert.Contains("text BulletsLabel: Bullets:25", p.Do("wait 1.6", "show"));
			p.NoException();
		}

		[Fact]
		public void P3_Bots_ShotByThePlayerKillLabelBodyFades()
		{
			Play p = Battle("MainDeathM", "B");
			string screen = FireUntilKill(p);
			Assert.Contains("text KillLabel(Clone): Kill!", screen);
			// The escaped brackets are needed because Count takes a pattern, and exactly one "[A
			// alive]" marker is expected to remain.
			Assert.Equal(1, Play.Count(screen, "\\[A alive\\]"));
			// The match keeps the body's position with its name, so the later check fails only if
			// that same body is still shown.
			string body = Regex.Match(screen, "DeadBody\\(Clone\\) at \\([^)]*\\)").Value;
			Assert.NotEqual("", body);
			Assert.DoesNotContain(body, p.Do("wait 9", "show"));
			p.NoException();
		}

		[Fact]
		public void P4_Rounds_PointMToResult()
		{
			Play p = Battle("Main", "A");
			string dead = "";
			// Polls once per simulated second, for at most 60 s, until the player has died and
			// DeadCamera holds the MainCamera tag.
			for (int i = 0; i < 60 && !dead.Contains("DeadCamera"); i++) dead = p.Do("wait 1", "show");
			Assert.Contains("tagged MainCamera DeadCamera", dead);
			Assert.DoesNotContain("tagged TeamA Player", dead);
			Assert.Contains("ad banner Top shown", p.Log);
			string end = "";
			// Allows up to 120 more seconds for the round to end and the Result scene to load.
			for (int i = 0; i < 120 && !end.Contains("scene Result"); i++) end = p.Do("wait 1", "show");
			Assert.Contains("text TeamBWinLabel: TeamB Win", p.Log);
			Assert.Contains("scene Result", end);
			p.NoException();
		}

		[Fact]
		public void P4_Rounds_DeathMScoresUntilTimeUp()
		{
			Play p = Battle("MainDeathM", "B");
			string reload = "";
			// In death match the player's death brings up the weapon select with a reload slider
			// instead of ending the round.
			for (int i = 0; i < 60 && !reload.Contains("button ReloadWeaponSelect"); i++) reload = p.Do("wait 1", "show");
			Assert.Contains("slider Reload", reload);
			Assert.Contains("text TeamAPoint: ", reload);
			p.Do("click ReloadWeaponSelect M249Button");
			string back = p.Do("show");
			for (int i = 0; i < 10 && !back.Contains("tagged TeamB Player"); i++) back = p.Do("wait 1", "show");
			Assert.DoesNotContain("button ReloadWeaponSelect", back);
			// Picking M249 respawns the player with that weapon's 100 bullets, and the select
			// screen is gone.
			Assert.Contains("text BulletsLabel: Bullets:100", back);
			p.Do("click TimeUp TimeUP");
			string up = p.Do("show");
			// Each score is the rest of the line after its label, so it can be parsed as an int
			// and compared.
			string a = up.Split("text TeamAPoint: ")[1].Split('\n')[0], b = up.Split("text TeamBPoint: ")[1].Split('\n')[0];
			Assert.Contains("text FinishDeathM: Finish", up);
			int pa = int.Parse(a), pb = int.Parse(b);
			// The expected label follows the scores: the higher team wins and equal scores give
			// the draw label.
			Assert.Contains(pa > pb ? "text TeamAWinLabel" : pb > pa ? "text TeamBWinLabel" : "text DrawLabel", up);
			// Twenty more seconds must leave both scores as read at time up.
			string later = p.Do("wait 20", "show");
			Assert.Contains("text TeamAPoint: " + a, later);
			Assert.Contains("text TeamBPoint: " + b, later);
			p.NoException();
		}

		[Fact]
		public void P5_EarlierController_PistolKnifeAK47()
		{
			var p = new Play();
			p.Do("device 1", "load Practice");
			// The Practice scene uses the earlier controller, whose handlers sit on Player and not
			// on GameMain.
			Assert.True(p.StickMoves("TeamA Player", "Vertical") > 1);
			p.Do("click Player AttackButtonDown", "wait 1", "click Player AttackButtonUp");
			string fired = p.Do("show");
			// One second of holding fire takes the AK47 from 30 to 20.
			Assert.Contains("text BulletsLabel: Bullets:20", fired);
			Assert.Contains("text AK47: [AK47 held]", fired);
			Assert.Contains("text BulletsLabel: Bullets:30", p.Do("click Player ReloadWeapon", "wait 1.6", "show"));
			// Two seconds of fire empty the pistol's 7 rounds, and the next pull only plays the
			// Jam sound.
			string pistol = p.Do("click Player ChangeWeapon", "click Player AttackButtonDown", "wait 2", "click Player AttackButtonUp", "show");
			Assert.Contains("text HandGunImage: HandGun icon", pistol);
			Assert.Contains("text BulletsLabel: Bullets:0", pistol);
			Assert.Contains("sound Jam", pistol);
			// The pistol reload is shorter, and 0.6 s already refills it to 7.
			Assert.Contains("text BulletsLabel: Bullets:7", p.Do("click Player ReloadWeapon", "wait 0.6", "show"));
			string knife = p.Do("click Player ChangeWeapon", "click Player AttackButtonDown", "wait 0.3", "click Player AttackButtonUp", "show");
			Assert.Contains("text NifeImage: Nife icon", knife);
			Assert.Contains("text BulletsLabel: Bullets:∞", knife);
			Assert.Contains("sound Nife", knife);
			p.Do("click Player ChangeWeapon", "click Player AttackButtonDown", "wait 0.5", "click Player AttackButtonUp");
			// The fourth ChangeWeapon brings back the AK47 and fires it, after which ReloadGame
			// shows it full at 30 again.
			Assert.Contains("text BulletsLabel: Bullets:30", p.Do("click Player ReloadGame", "show"));
			p.NoException();
		}
	}
}
