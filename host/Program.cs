using System;
using System.IO;

/// <summary>
/// Starts the game and reads commands, one a line, from standard input or from the file named on
/// the command line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Game.Launch();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            string answer;
            try
            {
                answer = Game.Run(line);
            }
            catch (Exception e)
            {
                // As Unity logs a script's exception and goes on.
                answer = "exception: " + e.GetType().Name + ": " + e.Message;
            }
            if (answer == null)
            {
                break;
            }
            Console.WriteLine(answer);
        }
    }
}
