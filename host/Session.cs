// The example host that does the engine's part: it runs devices (phones), each in its own
// AssemblyLoadContext with its own copy of the stand-ins, the game and the scene code, all on one
// shared PhotonCloud, and steps them in turn at 30 frames a second.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using PhotonCloud;

namespace Host
{
	public class Session
	{
		readonly Cloud cloud = new Cloud();
		readonly SortedDictionary<int, Device> devices = new SortedDictionary<int, Device>();
		readonly Action<string> output;
		readonly string prefsFolder;
		Device current;

		/// <summary>prefsFolder: where each device's PlayerPrefs file lives; null keeps them in memory.</summary>
		public Session(Action<string> output, string prefsFolder)
		{
			this.output = output;
			this.prefsFolder = prefsFolder;
		}

		/// <summary>Runs one command line; returns false on quit.</summary>
		public bool Run(string line)
		{
			string[] words = line.Trim().Split(' ', 2);
			switch (words[0])
			{
				case "": return true;
				case "quit": return false;
				case "device":
					int n = int.Parse(words[1]);
					if (!devices.TryGetValue(n, out current))
					{
						string prefs = prefsFolder == null ? null : Path.Combine(prefsFolder, "device" + n + ".prefs");
						devices[n] = current = new Device(n, cloud, text => output("[" + n + "] " + text), prefs);
					}
					return true;
				case "wait":
					int frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 30);
					for (int i = 0; i < frames; i++)
						foreach (Device d in devices.Values) d.Step();
					return true;
			}
			if (current == null) Run("device 1");
			string answer = current.Command(line.Trim());
			if (answer.Length > 0) output(answer);
			return true;
		}
	}

	/// <summary>One phone: the game loaded into its own context, reached through plain types only.</summary>
	class Device
	{
		class Context : AssemblyLoadContext
		{
			readonly string folder;
			public Context(string folder) { this.folder = folder; }
			protected override Assembly Load(AssemblyName name)
			{
				string path = Path.Combine(folder, name.Name + ".dll");
				return name.Name == "PhotonCloud" || !File.Exists(path) ? null : LoadFromAssemblyPath(path);
			}
		}

		readonly MethodInfo step, command;

		public Device(int number, Cloud cloud, Action<string> log, string prefs)
		{
			string folder = Path.GetDirectoryName(typeof(Device).Assembly.Location);
			Assembly host = new Context(folder).LoadFromAssemblyPath(Path.Combine(folder, "Host.dll"));
			Type main = host.GetType("Host.DeviceMain");
			step = main.GetMethod("Step");
			command = main.GetMethod("Command");
			main.GetMethod("Start").Invoke(null, new object[] { number, cloud, log, prefs });
		}

		public void Step() { step.Invoke(null, null); }
		public string Command(string line) { return (string)command.Invoke(null, new object[] { line }); }
	}
}
