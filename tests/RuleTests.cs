/*
 * These tests check the game's rules by setting state directly or waiting measured times, then
 * reading texts, shown objects, the indicator bar and printed output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the gameplay rests on.
public class RuleTests : Play
{
    [Fact]
    public void TapAfterTheScoreReaches1000Adds20()
    {
        LoadColorTap();
        // Worked through: the first tap takes 990 to 1000 with +10, and the second tap, at 1000,
        // adds 20, giving 1020.
        GameObject.Find("Score").GetComponent<GameScore>().Score = 990;

        Tap(IsColorTarget);
        Tap(IsColorTarget);

        Assert.Equal("1020", Text("Score"));
    }

    [Fact]
    public void RoundEndsAfter8SecondsAndAScoreEqualToTheBestIsNoNewBest()
    {
        LoadColorTap();
        Wait(7.5f);
        Assert.False(Shown("GameOverCanvas"));

        // At 8.5 s the round is over. The score of 0 equals the cleared best of 0, so no new best
        // is shown.
        Wait(1f);

        Assert.True(Shown("ScoreZone"));
        Assert.False(Shown("NewBestScoreZone"));
        Assert.Contains("sound: gameover", Output);
    }

    [Fact]
    public void InterstitialComesAtTheThirdGameOver()
    {
        for (int round = 1; round <= 3; round++)
        {
            // This check runs before each round, so it proves there was no interstitial after
            // rounds 1 and 2.
            Assert.DoesNotContain("interstitial", Output);
            LoadColorTap();
            Tap(shape => !IsColorTarget(shape));
            Wait(0.2f);
        }
        Assert.Contains("ad: interstitial shown", Output);
    }

    [Fact]
    public void InfoPanelStaysHiddenAfterDontShowAgain()
    {
        Load("ColorTap");
        Find<ColorTapInfoManager>().HideForEver();

        Load("ColorTap");

        Assert.False(Shown("InfoCanvas"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void IndicatorBarRefillsWhenItEmpties()
    {
        LoadColorTap();
        var bar = Find<ColorTapIndicator>().TimerImage;
        Wait(2.5f);
        Assert.InRange(bar.fillAmount, 0.4f, 0.6f);

        Wait(2.7f);

        Assert.True(bar.fillAmount > 0.9f);
    }

    [Fact]
    public void TapOnEmptySpaceChangesNothing()
    {
        LoadColorTap();
        // The points form a grid of 10 columns 108 apart and 20 rows 96 apart. For example, i = 23
        // gives (324, 192). The first point with no collider within 0.1 is used.
        var empty = Enumerable.Range(0, 200).Select(i => new Vector2(i % 10 * 108, i / 10 * 96))
            .First(point => Physics2D.OverlapCircle(point, 0.1f) == null);

        Input.AddTouch(empty);
        Wait(0.2f);

        Assert.Equal("0", Text("Score"));
        Assert.False(Shown("GameOverCanvas"));
    }

    [Fact]
    public void UnclickedShapeIsRemovedAfterItsLifetime()
    {
        LoadColorTap();
        var shape = Shapes.First();
        float lifeTime = shape.GetComponent<ShapeEffect>().LifeTime;

        Wait(lifeTime - 0.2f);
        Assert.Contains(shape, Shapes);

        // The shape must be gone within 0.6 s after its LifeTime.
        Wait(0.8f);

        Assert.DoesNotContain(shape, Shapes);
    }
}
