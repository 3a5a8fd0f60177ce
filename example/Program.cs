// Does the engine's part for one scene of the game: builds it, runs its frames, reads commands
// from stdin and prints the screen after each. See Host for the commands.
using System;

public class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1 || !Host.scenes.Contains(args[0]))
		{
			Console.Error.WriteLine("usage: example " + string.Join("|", Host.scenes));
			return 2;
		}
		Host host = new Host(args[0]);
		Console.WriteLine(host.Screen());
		string line;
		while (!host.ended && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.WriteLine(host.Run(line));
		}
		return 0;
	}
}
