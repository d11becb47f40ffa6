using System;

/// <summary>Starts the game and feeds it the commands read from standard input.</summary>
public static class Program
{
    public static void Main()
    {
        var host = new Host();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!host.Run(line))
            {
                return;
            }
        }
        host.Run("quit");
    }
}
