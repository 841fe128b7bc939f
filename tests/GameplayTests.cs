using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class GameplayTests : GameTest
{
    [Fact]
    public void G1_GameplayStartsTheSelectedLevelAtItsSpawnPoint()
    {
        var game = StartGameplay(2);
        Host.Frame();

        Assert.Equal(new[] { false, false, true, false, false }, game.Scenes.Select(level => level != null));
        Assert.True(game.Scenes[2].gameObject.activeSelf);
        Assert.Same(game.Scenes[2], ActiveSceneManager.instance.currentScene);
        Assert.Equal(game.spawnPoints[2].transform.position, game.player.transform.position);
        Assert.Equal(game.spawnPoints[2].transform.rotation, game.player.transform.rotation);
        Assert.True(game.levelObjective.activeSelf);
        Assert.Equal(game.objectives[2], game.objectiveText.text);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Host.Logged("Analytics: LevelStarted:2"));
    }
}
