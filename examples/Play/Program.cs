// The example host: does the engine's part of running the game on the stand-in. It registers the
// scenes, loads the first and then runs frames, one typed command a line.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
            Application.persistentDataPath = args[0];
        Console.WriteLine("Data folder: " + Application.persistentDataPath);
        Application.quitting += () => Commands.quit = true;
        Scenes.Register();
        SceneManager.LoadScene(0);
        Commands.Wait(0);

        string line;
        while (!Commands.quit && (line = Console.ReadLine()) != null)
        {
            string output = Commands.Run(line);
            if (output != "")
                Console.WriteLine(output);
        }
    }
}
