// The start: plays the game on the engine stand-in, one command a line from standard input.
using System;

public static class Program
{
    public static void Main()
    {
        var host = new Host(Console.Out);
        string line;
        while (!host.Closed && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            host.Execute(line);
        }
    }
}
