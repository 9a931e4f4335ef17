// The player: dotnet run --project player -- [--data DIR] [--seed N] [SCRIPT]
// Loads the game as Unity would start it, then runs commands, one a line, from SCRIPT or stdin.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Directory.GetCurrentDirectory(), "data");
        int? seed = null;
        string script = null;
        for (int a = 0; a < args.Length; a++)
        {
            if (args[a] == "--data") data = args[++a];
            else if (args[a] == "--seed") seed = int.Parse(args[++a]);
            else script = args[a];
        }
        Player player = new Player(data, seed, Console.Out);
        player.Start();
        TextReader input = script == null ? Console.In : new StreamReader(script);
        string line;
        while ((line = input.ReadLine()) != null && player.Run(line)) { }
        return 0;
    }
}
