using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>A run of the host, driven by the commands a player would type.</summary>
	public class Play
	{
		readonly StringBuilder log = new StringBuilder();
		readonly Session session;

		/// <summary>saves: PlayerPrefs files left by an earlier run, as device number, key, value.</summary>
		public Play(params (int device, string key, string value)[] saves)
		{
			string folder = null;
			if (saves.Length > 0)
			{
				folder = Directory.CreateTempSubdirectory().FullName;
				foreach (var g in saves.GroupBy(s => s.device))
					File.WriteAllLines(Path.Combine(folder, "device" + g.Key + ".prefs"), g.Select(s => s.key + "\t" + s.value));
			}
			session = new Session(line => log.AppendLine(line), folder);
		}

		/// <summary>Runs the commands; returns what was printed meanwhile.</summary>
		public string Do(params string[] commands)
		{
			int start = log.Length;
			foreach (string c in commands) session.Run(c);
			return log.ToString(start, log.Length - start);
		}

		public string Log { get { return log.ToString(); } }

		/// <summary>A job that logs an exception has failed.</summary>
		public void NoException() { Assert.DoesNotContain("Exception", Log); }

		/// <summary>The positions that `show` gives the objects matched by pattern, as "NAME at (x, y)".</summary>
		public static (float x, float y)[] Positions(string screen, string pattern)
		{
			return Regex.Matches(screen, pattern + " at \\((\\S+), (\\S+)\\)")
				.Select(m => (float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture))).ToArray();
		}

		public static float Distance((float x, float y) a, (float x, float y) b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }

		/// <summary>
		/// Turns the object matched by me toward the nearest one matched by target, as a player holds a
		/// rotate control: 5 degrees a frame. gameMain: the single-player battle's GameMain buttons.
		/// </summary>
		public void Aim(string me, string target, bool gameMain = false)
		{
			string screen = Do("show");
			var mine = Positions(screen, me);
			if (mine.Length == 0) return;
			var targets = Positions(screen, target).OrderBy(t => Distance(mine[0], t)).ToArray();
			if (targets.Length == 0) return;
			double turn = Math.Atan2(mine[0].x - targets[0].x, targets[0].y - mine[0].y) * 180 / Math.PI
				- int.Parse(Regex.Match(screen, me + " at [^\\n]* angle (\\d+)").Groups[1].Value);
			turn = (turn % 360 + 540) % 360 - 180;
			string side = turn > 0 ? "RotateLeft" : "RotateRight";
			string wait = "wait " + (Math.Round(Math.Abs(turn) / 5) / 30).ToString(CultureInfo.InvariantCulture);
			if (gameMain) Do("click GameMain " + side + "ButtonDown", wait, "click GameMain " + side + "ButtonUp");
			else Do("hold " + side, wait, "release " + side);
		}

		/// <summary>Pushes the stick along one axis alone for 0.3 s; returns how far the object matched by me went.</summary>
		public float StickMoves(string me, string axis)
		{
			var from = Positions(Do("show"), me)[0];
			Do("axis " + axis + " 1", "wait 0.3", "axis " + axis + " 0");
			return Distance(from, Positions(Do("show"), me)[0]);
		}

		public static int Count(string text, string pattern) { return Regex.Matches(text, pattern).Count; }
	}
}
