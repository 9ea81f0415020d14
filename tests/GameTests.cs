/*
 * Drives the example's two scenes by calling their behaviours' public methods and running host
 * frames, then checks texts, visibility, stored scores, volume, physics and ads. The constructor,
 * which xUnit runs before each test, registers the scenes, wipes the saved preferences and loads
 * the menu, so every test starts in scene 0 with an empty score table. Play presses the menu's
 * PlayGame and hides the fish unless it is to fly; a hidden fish is kept out of physics and Update
 * but can still be found. Wait runs frames with or without a click, and Table reads the three
 * stored best scores.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// Through the example's scenes and the stand-in's frames; they share static state, so one class, in turn.
public class GameTests
{
    public GameTests()
    {
        Program.Register();
        // Cleared before the load, so the menu built next reads no old scores.
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(0);
    }

    static T Find<T>() => Object.FindObjectOfType<T>();

    static void Wait(int frames, bool click = false)
    {
        while (frames-- > 0)
            Host.Frame(click);
    }

    // The game, with the fish put away unless it is to fly.
    static GameControl Play(bool fly = false)
    {
        Find<MainMenu>().PlayGame();
        // An inactive fish gets no physics step or Update, yet FindObjectOfType still returns it.
        Find<Fish>().gameObject.SetActive(fly);
        return GameControl.Instance;
    }

    /// <summary>
    /// A key that is not stored reads as 0.
    /// </summary>
    static string Table() => $"{PlayerPrefs.GetInt("HighScore")} {PlayerPrefs.GetInt("HighScore2")} {PlayerPrefs.GetInt("HighScore3")}";

    [Fact]
    public void MenuShowsTopThree()
    {
        PlayerPrefs.SetInt("HighScore2", 5);
        // Reloaded so that the menu is rebuilt after the score is stored.
        SceneManager.LoadScene(0);
        var menu = Find<MainMenu>();
        Assert.Equal("1. 0 2. 5 3. 0", $"{menu.score1.text} {menu.score2.text} {menu.score3.text}");
    }

    [Fact]
    public void PlayOpensTheGameAndQuitEnds()
    {
        Find<MainMenu>().QuitGame();
        Assert.False(Host.running);
        Play();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ResetScores()
    {
        PlayerPrefs.SetInt("HighScore", 3);
        var options = Find<OptionsMenu>();
        options.ResetScores();
        // The default of -1 shows that the key was removed rather than stored as 0.
        Assert.Equal((-1, "1. 0"), (PlayerPrefs.GetInt("HighScore", -1), options.score1.text));
    }

    [Fact]
    public void OptionsSetTheVolumeAndTheMenuStoresItForTheGame()
    {
        var options = Find<OptionsMenu>();
        options.slider.value = 0.3f;
        options.OnValueChanged();
        // The -1 shows that the options handler stores nothing; MenuVolume's handler is the one
        // that keeps the value for the game scene.
        Assert.Equal((0.3f, -1f), (AudioListener.volume, PlayerPrefs.GetFloat("volume", -1)));
        Find<MenuVolume>().OnValueChanged();
        Play();
        AudioListener.volume = 1;
        Find<GameVolume>().OnValueChanged();
        Assert.Equal(0.3f, AudioListener.volume);
        PlayerPrefs.DeleteKey("volume");
        Find<FishVolume>().OnValueChanged();
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void ABestOf100UnlocksGreenAndRed()
    {
        PlayerPrefs.SetInt("HighScore", 100);
        Wait(1);
        var s = Find<SelectFish>();
        // The order is green, red and yellow, then eka, toka and kolmas.
        Assert.Equal("TTFFFT", string.Concat(new[] { s.greenf, s.redf, s.yellowf, s.eka, s.toka, s.kolmas }.Select(o => o.activeSelf ? "T" : "F")));
    }

    [Fact]
    public void TheChosenFishTintsTheNextGame()
    {
        Find<SelectFish>().RFish();
        PlayerPrefs.SetInt("HighScore", 7);
        var control = Play();
        Assert.Equal((new Color(255, 0, 0), "HIGHSCORE: 7"), (control.renderer.color, control.highScore.text));
    }

    [Fact]
    public void AClickFlapsUntilDeath()
    {
        Play(fly: true);
        var fish = Find<Fish>();
        // Physics runs before Update, so the velocity set by the click is read back as exactly 4.
        Wait(1, click: true);
        Assert.Equal((4, true), (fish.GetComponent<Rigidbody2D>().velocity.y, fish.transform.rotation.z > 0));
        Wait(20);
        fish.isDead = true;
        Wait(1, click: true);
        // A click on a dead fish adds no flap, so the count stays at the first one.
        Assert.Equal((1, true), (fish.GetComponent<AudioSource>().playCount, fish.transform.rotation.z < 0));
    }

    [Fact]
    public void PipesComeInTurnAtX20TintAndStopAtGameOver()
    {
        var control = Play();
        var pipes = Object.FindObjectsOfType<Pipe>().Select(p => p.transform).ToArray();
        control.score = 50;
        Wait(406);
        Assert.InRange(pipes[1].position.x, 19, 20);
        Assert.InRange(pipes[1].position.y, -2, 2);
        Assert.Equal(new Color(0, 255, 0), Find<PipePool>().pipeup.color);
        control.isGameOver = true;
        Wait(200);
        Assert.Equal((5, -30f), (pipes.Length, pipes[2].position.y));
    }

    [Fact]
    public void TheGroundScrollsRoundAndStops()
    {
        var control = Play();
        var ground = Object.FindObjectsOfType<RepeatingBackground>().Select(g => g.transform).ToArray();
        Wait(130);
        control.isGameOver = true;
        Wait(2);
        // Precision 1 compares both values rounded to one decimal place.
        Assert.Equal(20, ground[0].position.x - ground[1].position.x, 1);
        Assert.Equal(Vector2.zero, ground[0].GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void EnteringAGapScores()
    {
        var control = Play(fly: true);
        Find<Pipe>().transform.position = new Vector2(0, 1);
        Wait(20);
        Assert.Equal(("1", true), (control.scoreText.text, control.newHighScore.activeSelf));
    }

    [Fact]
    public void NoPointAfterGameOverAndTheBadgeOnlyPastTheBest()
    {
        PlayerPrefs.SetInt("HighScore", 1);
        var control = Play();
        // The first point only ties the stored best of 1 and the second passes it. The point
        // scored after game over is not counted, which leaves 2.
        control.Score();
        Assert.False(control.newHighScore.activeSelf);
        control.Score();
        control.isGameOver = true;
        control.Score();
        Assert.Equal((2, true), (control.score, control.newHighScore.activeSelf));
    }

    [Fact]
    public void WithNoClickTheFishFallsAndTheGameEnds()
    {
        var control = Play(fly: true);
        control.score = 3;
        // 100 frames are two seconds, about twice what the fish needs to reach the ground.
        Wait(100);
        Assert.True(Find<Fish>().isDead);
        Assert.True(new[] { control.gameOverText, control.toMenu, control.startAgain, control.hScore }.All(o => o.activeSelf));
        Assert.Equal("3 0 0", Table());
    }

    [Theory]
    [InlineData(4, "9 6 4")]
    [InlineData(7, "9 7 6")]
    [InlineData(10, "10 9 6")]
    [InlineData(2, "9 6 3")]
    public void DieKeepsTheTopThreeInOrder(int score, string table)
    {
        PlayerPrefs.SetInt("HighScore", 9);
        PlayerPrefs.SetInt("HighScore2", 6);
        PlayerPrefs.SetInt("HighScore3", 3);
        var control = Play();
        control.score = score;
        // With 9, 6 and 3 stored, a 4 pushes the 3 out to give 9 6 4, a 10 moves every score down
        // to give 10 9 6, and a 2 changes nothing.
        control.Die();
        Assert.Equal((table, "HIGHSCORE: " + table.Split(' ')[0]), (Table(), control.highScore.text));
    }

    [Fact]
    public void BackShowsTheTableAndStartAgainAFreshGame()
    {
        var old = Play();
        old.score = 5;
        old.Die();
        Find<ToMenu>().startAgain();
        // The reload destroyed the old controller, and a destroyed object compares equal to null.
        Assert.True(old == null && GameControl.Instance.score == 0);
        Find<ToMenu>().Back();
        Assert.Equal("1. 5", Find<MainMenu>().score1.text);
    }

    [Fact]
    public void OnlyTheFirstClickAfterALoadShowsAnAd()
    {
        Play();
        Advertisement.shown.Clear();
        // Two click frames give one ad; after the reload, one more click gives the second.
        Wait(2, click: true);
        Find<ToMenu>().startAgain();
        Wait(1, click: true);
        Assert.Equal(new[] { "video", "video" }, Advertisement.shown);
    }
}
