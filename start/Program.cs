using System;
using UnityEngine;

// The start: plays host to the game's scripts. It registers the scenes, loads the gameplay scene
// for the level given (default UserPrefs.currentLevel), then plays the commands read from standard
// input, one a line, until the input ends.
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        if (args.Length > 0)
        {
            int level;
            if (!int.TryParse(args[0], out level) || level < 0 || level >= Constants.LevelTargetPoints.Length)
            {
                Console.WriteLine("level must be 0-" + (Constants.LevelTargetPoints.Length - 1));
                return;
            }
            UserPrefs.currentLevel = level;
        }
        Host.LoadScene("Gameplay");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string answer = Commands.Execute(line);
            if (answer != null)
            {
                Console.WriteLine(answer);
            }
        }
    }
}
