using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The example's scenes, run by the stand-in's frames; the stand-in's state is shared, so one class, in turn.
public class GameTests
{
    public GameTests()
    {
        Program.Register();
        PlayerPrefs.DeleteAll();
    }

    static void Wait(int frames)
    {
        for (int i = 0; i < frames; i++)
            Host.Frame();
    }

    [Fact]
    public void WithNoClickTheFishFallsOntoTheGroundAndTheGameEnds()
    {
        SceneManager.LoadScene(1);
        Wait(100);
        var control = GameControl.Instance;
        Assert.True(Object.FindObjectOfType<Fish>().isDead);
        Assert.True(control.isGameOver);
        Assert.All(new[] { control.gameOverText, control.toMenu, control.startAgain, control.hScore }, o => Assert.True(o.activeSelf));
    }
}
