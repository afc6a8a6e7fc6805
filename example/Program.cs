// Starts the game in the menu and plays the commands typed on standard input, one a line.
using System;

public static class Program
{
    public static void Main()
    {
        var host = new Host();
        Console.WriteLine("Menu. Type start, then move, wait, point, click, rclick, key, scroll, drop, show.");
        string line;
        while ((line = Console.ReadLine()) != null) Console.Write(host.Run(line));
    }
}
