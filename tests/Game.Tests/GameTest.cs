using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The stand-in's state is global: each test starts it afresh on its own data folder.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = dataFolder;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Billing.Store.AnswerPaidInTests(false);
    }

    protected static void Frames(float seconds)
    {
        // The frame count is seconds / FrameTime rounded to the nearest whole number, and
        // Math.Round rounds halves to even, so a quotient of 2.5 runs 2 frames.
        for (int i = 0; i < Math.Round(seconds / Time.FrameTime); i++) Engine.RunFrame();
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(dataFolder)) Directory.Delete(dataFolder, true);
    }
}
