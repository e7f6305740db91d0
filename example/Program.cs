using System;
using UnityEngine;

/// <summary>
/// Starts the game and plays the host: reads one command a line from standard input and prints
/// each notification and, after each command, what the screen shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Session session = new Session(Console.Out).Start();
        Console.WriteLine(Session.Status());
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!session.Run(line)) return;
        Application.Quit();
    }
}
