using System.IO;
using CRPC;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh scene, built by the start's own Scene, with its own save folder, after
/// the first frame has run.
/// </summary>
public abstract class SceneTest
{
    protected readonly Scene S;

    protected SceneTest()
    {
        Host.Clear();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        S = Scene.Build();
        Frames();
    }

    protected static ConfigParameters Saved => ConfigSaver.CONFIG_SAVER.parameters;

    /// <summary>The game restarted: a new ConfigSaver reads the save file back.</summary>
    protected static ConfigParameters Reloaded() => new GameObject("Restart").AddComponent<ConfigSaver>().parameters;

    protected static void Frames(int count = 1)
    {
        for (int i = 0; i < count; i++)
            Host.Step(0.05f);
    }

    /// <summary>The player walks into the mission's trigger, then accepts the contract.</summary>
    protected void StartMission(GenericMission mission)
    {
        Enter(mission.gameObject);
        Frames(2);
        S.panel.OnAcceptClick();
        Frames();
    }

    protected void Enter(GameObject trigger) => trigger.SendMessage("OnTriggerEnter", S.player.GetComponent<Collider>());
}
