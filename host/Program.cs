using System;
using System.IO;

namespace Host
{
	/// <summary>Reads commands, one a line, from standard input or from the file named as the argument.</summary>
	static class Program
	{
		static void Main(string[] args)
		{
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			string prefs = Path.Combine(Directory.GetCurrentDirectory(), "saves");
			Directory.CreateDirectory(prefs);
			var session = new Session(Console.WriteLine, prefs);
			session.Run("device 1");
			for (string line; (line = input.ReadLine()) != null;)
				if (!session.Run(line)) break;
		}
	}
}
