using System;

/// <summary>
/// Starts the game and plays it from typed commands, one a line, until the input ends.
/// The optional argument is the graphics memory size in MB (default 1024).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        GameHost.Boot(args.Length > 0 ? int.Parse(args[0]) : 1024);
        Console.WriteLine(GameHost.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            GameHost.Execute(line);
            Console.WriteLine(GameHost.Screen());
        }
    }
}
