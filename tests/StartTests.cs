/*
 * Drives the game through text commands, then reads its objects and the captured console output.
 * The tests cover the title screen, the start of play, the controls, and the path from a lost run
 * through the continue countdown to game over. SceneTests redirects the console before it builds a
 * fresh Game for each test, so anything printed while the game is constructed is already captured.
 * Play feeds commands in order, and RunUntil advances the engine by its fixed step until a
 * condition holds. Many tests wait just under and then just past a delay to pin its exact length.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the scene that example/ builds through its commands, and catches what the stand-ins print.
/// </summary>
public abstract class SceneTests
{
    /// <summary>
    /// Holds everything written to the console. Tests search it for lines starting with "ad:",
    /// "sound:" and "Application.".
    /// </summary>
    protected readonly StringWriter output = new StringWriter();
    protected readonly Game game;

    protected SceneTests()
    {
        // This must come before the Game is created, or the ad printed at start would be missed.
        Console.SetOut(output);
        game = new Game();
    }

    protected void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            game.Command(command);
        }
    }

    protected void RunUntil(Func<bool> condition)
    {
        // Stops after 64 * 60 = 3840 steps even if the condition never holds, and returns without
        // error. The caller's asserts must catch that case.
        for (int i = 0; i < 64 * 60 && !condition(); ++i)
        {
            Engine.Run(Engine.Step);
        }
    }

    protected double[] CarOffsets()
    {
        // Rounding to one decimal place lets tests compare car positions exactly, for example
        // against { 10, 8, 6 }.
        return game.cars.Select(c => Math.Round(c.transform.position.z, 1)).ToArray();
    }

    protected bool Shows(MonoBehaviour view)
    {
        // Checks only the view's own active flag, not whether its parents are active.
        return view.gameObject.activeSelf;
    }
}

public class StartTests : SceneTests
{
    /// <summary>
    /// Turns at the left junction without a quest, and waits for the continue screen.
    /// </summary>
    private void Lose()
    {
        // Turning left with no request loses the run.
        Play("play", "wait 0.5", "direction 1", "speed 20");
        RunUntil(() => Shows(game.ui.continueTimer));
    }

    [Fact]
    public void StartShowsTheTitleAndTheCrossPromotionalAd()
    {
        Assert.True(game.ui.title.activeSelf);
        Assert.False(Shows(game.ui.gameplay));
        // The title ad appears in the output without any command, so the game prints it while it
        // is being constructed.
        Assert.Contains("ad: cross-promotional interstitial", output.ToString());
    }

    [Fact]
    public void EscapeOnTheTitleQuits()
    {
        Play("escape");
        Assert.False(Application.isPlaying);
        Assert.Contains("Application.Quit", output.ToString());
    }

    [Fact]
    public void PlayShowsGameplayHalfASecondLaterWithTheTrainReset()
    {
        // The waits of 0.4 s and then 0.1 s show that gameplay appears exactly half a second after
        // the tap.
        Play("wait 2", "play", "wait 0.4");
        Assert.Contains("sound: uitap", output.ToString());
        Assert.False(Shows(game.ui.gameplay));
        Play("wait 0.1");
        Assert.True(Shows(game.ui.gameplay));
        // A new run puts the cars back at z 10, 8 and 6 with a score of 0.
        Assert.Equal(new double[] { 10, 8, 6 }, CarOffsets());
        Assert.Equal(0, game.train.score);
    }

    [Fact]
    public void SettingsHidesEveryViewHalfASecondLater()
    {
        Play("settings", "wait 0.5");
        Assert.False(game.ui.title.activeSelf || Shows(game.ui.gameplay) || Shows(game.ui.continueTimer) || Shows(game.ui.gameOver));
    }

    [Fact]
    public void PrivacyAndMoreGamesOpenTheirLinks()
    {
        Play("privacy", "moregames");
        Assert.Contains("Application.OpenURL http://studio.example/privacy-policy.html", output.ToString());
        Assert.DoesNotContain("play.google.com", output.ToString());
        Play("wait 0.5");
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/developer?id=Sample+Developer", output.ToString());
    }

    [Fact]
    public void SpeedEasesTheTrainSetsTheEngineAndScoresItsWholeUnitsEachSecond()
    {
        // After five seconds at speed 2 the score is 5. At this speed the engine is silent and the
        // handle shows "down".
        Play("play", "wait 0.5", "speed 2", "wait 5");
        Assert.Equal(5, game.train.score);
        Assert.Equal("Score \n5", game.ui.gameplay.score.text);
        Assert.Equal(0, game.train.engineAS.volume);
        Assert.False(game.train.engineSteam.isPlaying);
        Assert.Equal("down", game.ui.gameplay.speedHandle.sprite.name);
        // Speed 30 first switches the engine to the slow clip and starts the steam. The fast clip
        // plays a second later.
        Play("speed 30", "wait 1");
        Assert.Equal("train slow", game.train.engineAS.clip.name);
        Assert.True(game.train.engineSteam.isPlaying);
        Assert.Equal("up", game.ui.gameplay.speedHandle.sprite.name);
        Play("wait 1");
        Assert.Equal("train fast", game.train.engineAS.clip.name);
        Assert.True(game.train.engineAS.isPlaying);
    }

    [Fact]
    public void DirectionSliderSetsTheDirectionAndHidesTheIndicators()
    {
        // Choosing left hides the right indicator even though the request was for a right turn.
        Play("play", "wait 0.5", "request right must", "direction 1");
        Assert.Equal(DIRECTION.LEFT, game.train.currentDirection);
        Assert.False(game.ui.gameplay.rightIndicator.activeSelf);
        // A slider value of 0.5 still counts as left. Only 0 gives straight.
        Play("direction 0.5");
        Assert.Equal(DIRECTION.LEFT, game.train.currentDirection);
        Play("direction -1");
        Assert.Equal(DIRECTION.RIGHT, game.train.currentDirection);
        Play("direction 0");
        Assert.Equal(DIRECTION.STRAIGHT, game.train.currentDirection);
    }

    [Fact]
    public void CameraCyclesAndHornPlaysTheVictorySound()
    {
        Play("play", "wait 0.5", "camera");
        // The first camera command switches to the second camera, and the next one switches back
        // to the first.
        Assert.True(game.train.cameras[1].activeSelf && !game.train.cameras[0].activeSelf);
        Play("camera", "horn");
        Assert.True(game.train.cameras[0].activeSelf && !game.train.cameras[1].activeSelf);
        Assert.Contains("sound: victory", output.ToString());
    }

    [Fact]
    public void LostRunCountsDownThenShowsGameOverWithTheHighScore()
    {
        // Setting the stored high score to 0 makes the game-over stats show this run's score as
        // the high score. PlayerPrefs is shared, so the test sets it itself.
        PlayerPrefs.SetInt("highscore", 0);
        Lose();
        int score = game.train.score;
        // The counter shows 2, 1 and 0, two seconds apart, with one countdown sound for each.
        // Splitting the output and subtracting one counts those sounds.
        Assert.Equal("2", game.ui.continueTimer.counter.sprite.name);
        Play("wait 2");
        Assert.Equal("1", game.ui.continueTimer.counter.sprite.name);
        Play("wait 2");
        Assert.Equal("0", game.ui.continueTimer.counter.sprite.name);
        Assert.Equal(3, output.ToString().Split("sound: countdown").Length - 1);
        // The continue screen hides 6 s after the loss. The game-over ad follows 2 s later, and
        // the game-over view 1 s after that.
        Play("wait 2");
        Assert.False(Shows(game.ui.continueTimer));
        Play("wait 2");
        Assert.Contains("ad: game over interstitial", output.ToString());
        Assert.False(Shows(game.ui.gameOver));
        Play("wait 1");
        Assert.True(Shows(game.ui.gameOver));
        Assert.Contains("sound: failed", output.ToString());
        Assert.Equal("Score : " + score + "\n High Score : " + score, game.ui.gameOver.stats.text);
        Assert.True(score > 0);
    }

    [Fact]
    public void HighScoreIsReplacedOnlyWhenBeaten()
    {
        // A score of 40 keeps the stored 50. A score of 60 replaces it. The stats text is worked
        // out each time the view is activated.
        PlayerPrefs.SetInt("highscore", 50);
        game.train.score = 40;
        game.ui.gameOver.gameObject.SetActive(true);
        Assert.Equal("Score : 40\n High Score : 50", game.ui.gameOver.stats.text);
        game.ui.gameOver.gameObject.SetActive(false);
        game.train.score = 60;
        game.ui.gameOver.gameObject.SetActive(true);
        Assert.Equal("Score : 60\n High Score : 60", game.ui.gameOver.stats.text);
        Assert.Equal(60, PlayerPrefs.GetInt("highscore", 0));
    }

    [Fact]
    public void WatchOnContinueResumesGameplayWithTheScoreKept()
    {
        Lose();
        int score = game.train.score;
        // Watching the video keeps the score, puts the cars back at their start with speed 0, and
        // stops the countdown. Ten seconds later no further countdown sound has played.
        Play("watch");
        Assert.Contains("ad: rewarded video", output.ToString());
        Assert.True(Shows(game.ui.gameplay));
        Assert.Equal(score, game.train.score);
        Assert.Equal(new double[] { 10, 8, 6 }, CarOffsets());
        Assert.Equal(0, game.cars[0].Speed);
        Play("wait 10");
        Assert.True(Shows(game.ui.gameplay));
        Assert.Equal(1, output.ToString().Split("sound: countdown").Length - 1);
    }

    [Fact]
    public void CountdownStopsWhileTheRewardedVideoPlays()
    {
        // The handler runs 6.5 s of game time inside the video's completion. That is longer than
        // the 6 s the countdown needs to close the continue screen, so gameplay must still win.
        AdsManager.RewardVideoAction longVideo = () => Engine.Run(6.5f);
        AdsManager.OnCompleteRewardVideo += longVideo;
        Lose();
        Play("watch");
        // The event is static, so the handler is removed here to keep it from running in later
        // tests.
        AdsManager.OnCompleteRewardVideo -= longVideo;
        Play("wait 3");
        Assert.True(Shows(game.ui.gameplay));
    }

    [Fact]
    public void RestartPlaysAgainAndHomeShowsTheTitleWithTheTrainRunning()
    {
        Lose();
        // Waiting 9 s after the loss covers 6 s of countdown, 2 s to the ad and 1 s to game over.
        Play("wait 9", "restart");
        Assert.True(Shows(game.ui.gameplay));
        Assert.Equal(0, game.train.score);
        Lose();
        // After returning home the train keeps running on the title screen: the first car moves at
        // speed 10 and the score stays 0.
        Play("wait 9", "home", "wait 0.5");
        Assert.True(game.ui.title.activeSelf);
        Play("wait 2");
        Assert.Equal(10, game.cars[0].Speed);
        Assert.Equal(0, game.train.score);
    }

    [Theory]
    [InlineData(125, "02 05")]
    [InlineData(671, "11 11")]
    public void CurrentTimeStringShowsMinutesAndSeconds(int seconds, string expected)
    {
        game.ui.gameplay.currentTime = seconds;
        Assert.Equal(expected, game.ui.gameplay.GetCurrentTimeString());
    }
}
