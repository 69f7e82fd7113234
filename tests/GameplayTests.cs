/*
 * These tests play scenes through the shared Play helpers: loading a scene, running 1/60 s frames,
 * tapping shapes and calling button methods. They then check the loaded scene, the sound and ad
 * lines printed so far, Time.timeScale, which objects exist, text values and stored PlayerPrefs.
 * Play's constructor clears PlayerPrefs and seeds Random with 1 before every test, so each test
 * starts with a best score of 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test for each thing the player does in the game.
public class GameplayTests : Play
{
    [Fact]
    public void MainMenuOpensWithTopBannerAndLogoSound()
    {
        Load("MainMenu");

        Assert.Equal("MainMenu", SceneManager.loadedScene);
        Assert.Contains("ad: banner shown at Top", Output);
        Assert.Contains("sound: logo", Output);
    }

    [Fact]
    public void MenuButtonShowsLoadingScreenThenTheScene()
    {
        Load("MainMenu");
        // The time scale is frozen here first, so the later check proves that the menu button sets
        // it back to 1.
        Time.timeScale = 0f;

        Find<MenuManager>().LoadComboTrickScene();

        Assert.Contains("sound: button", Output);
        Assert.Contains("ad: banner hidden", Output);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("LoadingScreen"));
        Assert.False(Shown("MainCanvas"));
        // LoadSceneAsync only records the scene; the load runs on a later frame. Wait(0.1f) runs
        // Math.Round(6) = 6 frames.
        Wait(0.1f);
        Assert.Equal("ComboTrick", SceneManager.loadedScene);
    }

    [Fact]
    public void QuitButtonQuits()
    {
        Load("MainMenu");

        Find<MenuManager>().QuitApplication();

        Assert.Contains("sound: button", Output);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void InfoPanelFreezesTheGameUntilOk()
    {
        // Load is used instead of LoadColorTap, so the hide-info flag is not set after the prefs
        // are cleared, and the panel opens with the game frozen.
        Load("ColorTap");
        Assert.True(Shown("InfoCanvas"));
        Assert.Equal(0f, Time.timeScale);

        Find<ColorTapInfoManager>().HideOnly();

        Assert.False(Shown("InfoCanvas"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ColorTapTapOnTheColourScoresAndResetsTheTimer()
    {
        LoadColorTap();
        // From 3 s the background darkens.
        Wait(4f);

        // Tap waits for a shape of the target colour that an overlap circle at its centre hits
        // first, taps it and returns it.
        var shape = Tap(IsColorTarget);

        Assert.Equal("10", Text("Score"));
        Assert.Contains("sound: click_", Output);
        // Every shape left must keep its sprite name as its object name, because IsColorTarget
        // reads the name.
        Assert.All(Shapes, s => Assert.Equal(s.GetComponent<SpriteRenderer>().sprite.name, s.name));
        Wait(0.05f);
        // Three frames after the tap the shape is hidden but still tagged. About 0.55 s after the
        // tap it no longer exists.
        Assert.False(shape.GetComponent<SpriteRenderer>().enabled);
        Wait(0.5f);
        Assert.DoesNotContain(shape, Shapes);
        var background = GameObject.Find("GameBackgroundGradient").GetComponent<SpriteRenderer>();
        Assert.Equal(1f, background.color.g);
        // Over 8 s from the start, yet the tap set the round's 8 s going again.
        Wait(7f);
        // About 11.6 s have passed since the round began, but only about 7.55 s since the tap, so
        // the round is still on.
        Assert.False(Shown("GameOverCanvas"));
        Assert.True(background.color.b < 1f);
        Assert.Equal(1f, background.color.g);
    }

    [Fact]
    public void ColorTapWrongColourEndsTheRoundWithANewBest()
    {
        LoadColorTap();
        // This first tap makes the score 10, above the cleared best of 0, so the wrong tap that
        // follows ends the round with a new best.
        Tap(IsColorTarget);

        Tap(shape => !IsColorTarget(shape));
        Wait(0.2f);

        Assert.True(Shown("GameOverCanvas"));
        Assert.True(Shown("NewBestScoreZone"));
        Assert.Equal("10", Text("GameOverScore"));
        Assert.Equal(10, PlayerPrefs.GetInt("highscore"));
        Assert.Contains("sound: newrecord", Output);
        Assert.Contains("ad: banner shown at Bottom", Output);
        Assert.False(GameObject.Find("AudioManager").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ComboTrickScoresByTypeAndKeepsItsOwnBest()
    {
        Load("ComboTrick");
        // The target comes from the private CurrentType field, read by reflection and lower-cased,
        // and is matched against the end of each shape's name.
        Tap(shape => shape.name.EndsWith(Target<ComboTrickManager>("CurrentType")));
        Assert.Equal("10", Text("Score"));

        Tap(shape => !shape.name.EndsWith(Target<ComboTrickManager>("CurrentType")));
        Wait(0.2f);

        Assert.True(Shown("NewBestScoreZone"));
        Assert.Equal(10, PlayerPrefs.GetInt("combo_trick_highscore"));
        // The ColorTap key stays at 0, which shows that the two modes store their bests under
        // separate keys.
        Assert.Equal(0, PlayerPrefs.GetInt("highscore"));
    }

    [Fact]
    public void PauseFreezesAndIgnoresTapsUntilResume()
    {
        LoadColorTap();
        Tap(IsColorTarget);
        var music = GameObject.Find("AudioManager").GetComponent<AudioSource>();

        Find<PauseManager>().PauseTheGame();
        Assert.True(Shown("PauseCanvas"));
        Assert.Equal("10", Text("PauseScore"));
        Assert.False(music.isPlaying);
        Assert.Contains("ad: banner shown at Bottom", Output);
        Assert.Equal(0f, Time.timeScale);
        // With timeScale at 0, tapping any shape changes neither the score nor the round state.
        Tap(shape => true);
        Wait(0.1f);
        Assert.Equal("10", Text("Score"));
        Assert.False(Shown("GameOverCanvas"));

        Find<PauseManager>().ResumeTheGame();
        Assert.False(Shown("PauseCanvas"));
        Assert.True(Shown("PauseIcon"));
        Assert.True(music.isPlaying);
        Assert.Contains("ad: banner hidden", Output);
        Assert.Equal(1f, Time.timeScale);
    }
}
