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

		public static int Count(string text, string pattern) { return Regex.Matches(text, pattern).Count; }
	}
}
