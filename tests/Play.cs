using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example host as a player would: typed commands on the scene it builds.
/// </summary>
static class Play
{
    public static void Start(string scene)
    {
        Host.Load();
        if (scene != "0_Main")
        {
            GameManager.control.MoveToScene(scene, false, false);
        }
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    public static Transform Find(string name)
    {
        return Host.named[name].transform;
    }

    public static string Scene()
    {
        return Host.Status().Split("scene=")[1];
    }
}
