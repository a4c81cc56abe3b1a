// The start: loads scene 0 and reads the host's commands from standard input or --script FILE (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Start
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			// Invariant culture for new threads and for this one, so the host's parsing and its F2
			// formatting use '.'.
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			TextReader input = Console.In;
			for (int i = 0; i < args.Length; i++)
			{
				// A flag with no value after it is passed over, as is any unknown argument; width
				// and height are set before Boot.
				if (args[i] == "--script" && i + 1 < args.Length) input = new StreamReader(args[++i]);
				else if (args[i] == "--width" && i + 1 < args.Length) UnityEngine.Screen.width = int.Parse(args[++i]);
				else if (args[i] == "--height" && i + 1 < args.Length) UnityEngine.Screen.height = int.Parse(args[++i]);
			}
			Host host = Host.Boot();
			string line;
			// Ends on quit or at the end of input.
			while (!host.Quit && (line = input.ReadLine()) != null)
			{
				line = line.Trim();
				// Blank lines and lines beginning with '#' are skipped without an echo.
				if (line.Length == 0 || line.StartsWith("#")) continue;
				// The echo pairs each command with its output in the transcript.
				Console.WriteLine("> " + line);
				// A failing command prints its exception type and message, and the loop goes on.
				try { host.Run(line); }
				catch (Exception e) { Console.WriteLine("command failed: " + e.GetType().Name + ": " + e.Message); }
			}
			// The exit code is 0 in every case.
			return 0;
		}
	}
}
