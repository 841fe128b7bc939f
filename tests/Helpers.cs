using UnityEngine;
using UnityStandIn;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a clean engine with its own data folder, and fails if a script the
/// engine called threw (Unity would only have logged it).</summary>
public abstract class GameTest : System.IDisposable
{
    protected GameTest() => Host.Reset();

    public virtual void Dispose() => Assert.Empty(Host.Errors);

    /// <summary>Starts Gameplay with the level selected, as the level select screen does, with the
    /// persistent SoundManager the main menu leaves behind; runs the first frame.</summary>
    protected static SchoolDoctorGameManager StartGameplay(int level)
    {
        Scenes.Register();
        Host.Build(() => Scenes.Sound());
        LevelSelectionManager.selectedLevelNumber = level;
        Host.LoadScene("Gameplay");
        Host.Frame();
        return SchoolDoctorGameManager.instance;
    }
}
