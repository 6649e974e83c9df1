using System;
using VoxelBusters.NativePlugins;

/// <summary>
/// Starts the game and passes it one typed command a line until the input ends.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        NPBinding.MediaLibrary.hasCamera = Array.IndexOf(args, "no-camera") < 0;
        Host.Load();
        Console.WriteLine(Host.Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Host.Run(line));
        }
    }
}
