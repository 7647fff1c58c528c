/*
 * Tests the pause flow through the GameTest helpers: each test calls Play, opens the pause menu,
 * then checks loaded scenes, the game clock, the pause button, saved settings and audio sources.
 * Actions are given to Do as command strings and run in the order listed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTests : GameTest
{
    /// <summary>
    /// Fetched anew on every access, so each read of gameTime comes from the current object.
    /// </summary>
    static GameManager Game => Get<GameManager>("GameManager");

    static void Pause() => Do("click UI PauseButtonPressed", "wait 1");

    [Fact]
    public void PauseLoadsTheMenuOverTheBoardAndStopsTheClock()
    {
        Play();
        Pause();
        Assert.True(Loaded("PauseMenu"));
        Assert.True(Loaded("Gameboard"));
        // gameTime is compared before and after five seconds of waiting; equal values show the
        // clock is stopped while paused.
        float left = Game.gameTime;
        Do("wait 5");
        Assert.Equal(left, (float)Game.gameTime);
        Assert.True(Get<Button>("PauseButton").interactable);
    }

    [Fact]
    public void TheSecondPauseDisablesTheButton()
    {
        Play();
        Pause();
        Do("click PauseMenu Continue");
        // Unlike the first pause, which leaves the button interactable, a second pause disables
        // it.
        Pause();
        Assert.False(Get<Button>("PauseButton").interactable);
    }

    [Fact]
    public void PauseMenuShowsAndChangesTheSettings()
    {
        Play();
        // Set before Pause so the menu opens with sound on at 0.6.
        PlayerPrefs.SetInt("Sound", 1);
        PlayerPrefs.SetFloat("SoundValue", 0.6f);
        Pause();
        Assert.True(Shown("PauseMusicOff"));
        Assert.False(Shown("PauseSoundOff"));
        Assert.Equal(0.6, Get<Slider>("PauseSoundSlider").value, 3);
        Assert.Equal("Haptics OFF", Get<Text>("PauseHapticsText").text);
        // Sliding sound to 0 sets Sound to 0 and mutes click, but SoundValue stays at 0.6.
        Do("slide PauseMusicSlider 0.5", "slide PauseSoundSlider 0", "wait 0.01");
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(0.5, Get<AudioSource>("music").volume, 3);
        Assert.False(Get<AudioSource>("music").mute);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0.6, PlayerPrefs.GetFloat("SoundValue"), 3);
        Assert.True(Get<AudioSource>("click").mute);
        Do("click PauseMenu OnHapticsClick");
        Assert.Equal("Haptics ON", Get<Text>("PauseHapticsText").text);
        Assert.Equal(1, Printed("Vibrate"));
        Do("click PauseMenu OnHowToPlayClicked", "wait 0.01");
        Assert.True(Loaded("Tutorial"));
    }

    [Fact]
    public void ContinueSlidesOutThenRunsTheClock()
    {
        Play();
        Pause();
        Do("click PauseMenu ContinuePressed", "wait 0.3");
        // At 0.3 seconds the panel is at x -700 and paused is still true; the menu unloads only
        // after another 0.5 seconds.
        Assert.Equal(-700, X(Get<Transform>("PauseSounds")), 3);
        Assert.True(Get<Gameplay_UIManager>("UI").paused);
        Do("wait 0.5");
        Assert.False(Loaded("PauseMenu"));
        float left = Game.gameTime;
        Do("wait 1");
        Assert.Equal(left - 1, Game.gameTime, 2);
        Pause();
        // Unlike ContinuePressed, Continue clears paused at once.
        Do("click PauseMenu Continue");
        Assert.False(Get<Gameplay_UIManager>("UI").paused);
        Do("wait 0.01");
        Assert.False(Loaded("PauseMenu"));
    }

    [Fact]
    public void ExitMatchForfeitsAndReturnsToTheMenu()
    {
        Play();
        Pause();
        Do("click PauseMenu ExitMatch");
        Assert.Contains("Skillz: match aborted, a forfeit", Output);
        Assert.False(SkillzCrossPlatform.IsMatchInProgress());
        Do("wait 0.01");
        Assert.True(Loaded("MainMenu"));
        Assert.False(Loaded("Gameboard"));
        Assert.False(Loaded("PauseMenu"));
    }
}
