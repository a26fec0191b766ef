// dotnet run --project host -- [scene] < taps.txt
using System;

static class Program
{
	static void Main(string[] args)
	{
		Play play = new Play(Console.Out);
		play.Start(args.Length > 0 ? args[0] : "Title");
		string line;
		while ((line = Console.ReadLine()) != null) play.Input(line);
		play.End();
	}
}
