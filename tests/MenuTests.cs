/*
 * Boots into the main menu and checks it and the screens it opens: the entrance animation, the
 * mute button, the store link, the tutorial, starting a match, and the Settings and AboutUs
 * scenes. Most tests start from Boot, and use Play only where a match must be running. They step
 * time with wait, so each check lands at a known point of an animation or a scene change.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void EntrancePopsTheMenuInAndPlaysTheFirstEffect()
    {
        Boot();
        Assert.Equal(0, Get<Transform>("Logo").localScale.x);
        // The logo starts at scale 0. The first Play click line is printed between 0.25 and 0.35
        // seconds in, while the cross promo is mid-pop.
        Do("wait 0.25");
        Assert.DoesNotContain("Play click", Output);
        Do("wait 0.1");
        Assert.Contains("Play click", Output);
        Assert.InRange(Get<Transform>("CrossPromo").localScale.x, 0.4, 0.8);
        // By 1.35 seconds all six parts are at full scale and the characters are fully opaque.
        Do("wait 1");
        foreach (string name in new[] { "Logo", "SoundButton", "SettingsButton", "TutorialButton", "StartButton", "CrossPromo" })
        {
            Assert.Equal(1, Get<Transform>(name).localScale.x, 3);
        }
        Assert.Equal(1, Get<Image>("Characters").color.a, 3);
    }

    [Fact]
    public void MuteSwitchesTheMusicAndSavesBothPrefs()
    {
        Boot();
        Assert.True(Shown("OffIcon"));
        // Each press saves one value to both Music and Sound, first 1 and then 0, and mutes the
        // music to match.
        Do("click MainMenu MusicButtonPressed", "wait 0.01");
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.False(Shown("OffIcon"));
        Assert.False(Get<AudioSource>("music").mute);
        Do("click MainMenu MusicButtonPressed", "wait 0.01");
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(Shown("OffIcon"));
        Assert.True(Get<AudioSource>("music").mute);
        // Setting Sound alone hides the icon a frame later, so the icon follows the saved value
        // and not only the button.
        PlayerPrefs.SetInt("Sound", 1);
        Do("wait 0.01");
        Assert.False(Shown("OffIcon"));
    }

    [Fact]
    public void MoreGamesOpensTheStore()
    {
        Boot();
        Do("click MainMenu MoreGames");
        Assert.Contains("Open https://play.google.com/store/apps/details?id=", Output);
    }

    [Fact]
    public void TutorialCountsThePointsAndClearTextReplaysThem()
    {
        Boot();
        // After four seconds of tutorial the main menu is still loaded and the sum 1 + 3 + 6 + 6 =
        // 16 is written, with POINTS! added within 0.2 seconds.
        Do("click MainMenu TutorialPressed", "wait 4");
        Assert.True(Loaded("MainMenu"));
        Assert.StartsWith("1 + 3 + 6 + 6 = 16", Get<Text>("ScoreText").text);
        Do("wait 0.2");
        Assert.Equal("1 + 3 + 6 + 6 = 16 POINTS!", Get<Text>("ScoreText").text);
        // ClearText empties the line, and the full line is written again within 4.2 seconds.
        Do("click Tutorial ClearText");
        Assert.Equal("", Get<Text>("ScoreText").text);
        Do("wait 4.2");
        Assert.Equal("1 + 3 + 6 + 6 = 16 POINTS!", Get<Text>("ScoreText").text);
    }

    [Fact]
    public void PlayBeginsAMatchOnTheGameboard()
    {
        Boot("Time=3", "gameGoal=150", "Rounds=3");
        // Before any frame runs, the click has set the Skillz music, begun the match and saved
        // FirstTime as False. After one frame the board has replaced MainMenu and uses the
        // tournament's settings.
        Do("click MainMenu Play");
        Assert.Contains("Skillz: background music music.mp3", Output);
        Assert.True(SkillzCrossPlatform.IsMatchInProgress());
        Assert.Equal("False", PlayerPrefs.GetString("FirstTime"));
        Do("wait 0.01");
        Assert.False(Loaded("MainMenu"));
        Assert.Equal("03:00", Get<Text>("Timer").text);
        Assert.Equal(150, (int)Get<GameManager>("GameManager").gameGoal);
        Assert.Equal(3, (int)Get<GameManager>("GameManager").roundsNum);
        // Sounds lives in DontDestroyOnLoad, so it survives when the menu unloads.
        Assert.Equal("DontDestroyOnLoad", Program.Find("Sounds").scene.name);
    }

    [Fact]
    public void AMatchWithoutAKeyKeepsThePreviousValue()
    {
        // The second match gives only Time, so Play's defaults are skipped, and goal 50 and rounds
        // 4 carry over from the first match.
        Play("Time=2", "gameGoal=50", "Rounds=4");
        Play("Time=1");
        Assert.Equal("01:00", Get<Text>("Timer").text);
        Assert.Equal(50, (int)Get<GameManager>("GameManager").gameGoal);
        Assert.Equal(4, (int)Get<GameManager>("GameManager").roundsNum);
    }

    static void OpenSettings() => Do("click MainMenu OpenSettings", "wait 1");

    [Fact]
    public void SettingsShowTheSavedChoices()
    {
        Boot();
        // The prefs are set before the screen opens, so it shows them rather than the defaults.
        PlayerPrefs.SetString("Haptics", "ON");
        PlayerPrefs.SetInt("Music", 1);
        PlayerPrefs.SetFloat("MusicValue", 0.4f);
        OpenSettings();
        Assert.Equal(0, Get<CanvasGroup>("MainMenu").alpha, 3);
        Assert.Equal("Haptics ON", Get<Text>("HapticsText").text);
        Assert.False(Shown("HapticsOff"));
        Assert.Equal("English", Get<Text>("LanguageText").text);
        Assert.Equal(0.4, Get<Slider>("MusicSlider").value, 3);
        Assert.False(Shown("MusicOff"));
        // With Sound unset, the sound off mark shows, even though the sound slider reads 1.
        Assert.True(Shown("SoundOff"));
        Assert.Equal(1, Get<Slider>("SoundSlider").value);
        Assert.Equal(-200, X(Get<Transform>("SoundsPanel")), 3);
        Assert.Equal(200, X(Get<Transform>("LanguagePanel")), 3);
        Assert.Equal(0.8, Get<Image>("SettingsBackground").color.a, 3);
    }

    [Fact]
    public void SlidersSetTheVolumesAndTheOffMarks()
    {
        Boot();
        OpenSettings();
        // Each slider sets its source's volume and saves it, and music above zero saves Music as
        // 1.
        Do("slide MusicSlider 0.5", "slide SoundSlider 0.3", "wait 0.01");
        Assert.Equal(0.5, Get<AudioSource>("music").volume, 3);
        Assert.Equal(0.3, Get<AudioSource>("click").volume, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(0.3, PlayerPrefs.GetFloat("SoundValue"), 3);
        Assert.False(Get<AudioSource>("click").mute);
        // Sliding the music to 0 turns it off and mutes it, but MusicValue keeps the last level,
        // 0.5, and the sound is untouched.
        Do("slide MusicSlider 0", "wait 0.01");
        Assert.True(Shown("MusicOff"));
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal(0.5, PlayerPrefs.GetFloat("MusicValue"), 3);
        Assert.True(Get<AudioSource>("music").mute);
        Assert.False(Get<AudioSource>("click").mute);
    }

    [Fact]
    public void HapticsSwitchOnWithOneVibrationAndOff()
    {
        Boot();
        OpenSettings();
        // Two presses go ON and then OFF, and only switching on vibrates, so one Vibrate is
        // printed in all.
        Do("click Settings HapticsButtonPressed");
        Assert.Equal("Haptics ON", Get<Text>("HapticsText").text);
        Assert.Equal("ON", PlayerPrefs.GetString("Haptics"));
        Do("click Settings HapticsButtonPressed");
        Assert.Equal("Haptics OFF", Get<Text>("HapticsText").text);
        Assert.Equal("OFF", PlayerPrefs.GetString("Haptics"));
        Assert.Equal(1, Printed("Vibrate"));
    }

    [Fact]
    public void LanguageShowsSoonThenSavesEnglish()
    {
        Boot();
        OpenSettings();
        // The first press shows Soon and saves nothing, and the second press saves English.
        Do("click Settings ChangeLanguage");
        Assert.Equal("Soon", Get<Text>("LanguageText").text);
        Assert.Equal("", PlayerPrefs.GetString("Language"));
        Do("click Settings ChangeLanguage");
        Assert.Equal("English", Get<Text>("LanguageText").text);
        Assert.Equal("English", PlayerPrefs.GetString("Language"));
    }

    [Fact]
    public void CloseSettingsSlidesOutAndUnloads()
    {
        Boot();
        OpenSettings();
        // Within 0.5 seconds both panels are out at -700, and by one second Settings has unloaded
        // and the menu shows again.
        Do("click Settings CloseSettings", "wait 0.5");
        Assert.Equal(-700, X(Get<Transform>("SoundsPanel")), 3);
        Assert.Equal(-700, X(Get<Transform>("AboutUsPanel")), 3);
        Do("wait 0.5");
        Assert.False(Loaded("Settings"));
        Assert.Equal(1, Get<CanvasGroup>("MainMenu").alpha, 3);
    }

    [Fact]
    public void AboutScreenAnimatesOpensTheSiteAndCloses()
    {
        Boot();
        OpenSettings();
        Do("click Settings OpenAboutUsScreen", "wait 1.5");
        Assert.Equal(1, Get<Transform>("AboutLogo").localScale.x, 3);
        Assert.Equal(-150, X(Get<Transform>("AboutMoreGamesButton")), 3);
        Assert.Equal(150, X(Get<Transform>("Link")), 3);
        Assert.Equal(1, Get<Transform>("AboutBackButton").localScale.x, 3);
        Assert.Equal(0.8, Get<Image>("AboutBackground").color.a, 3);
        Do("click AboutUs OpenLink");
        Assert.Contains("Open https://www.gamestudio.example/", Output);
        // Closing AboutUs unloads only that scene, and Settings beneath it stays loaded.
        Do("click AboutUs CloseSettings", "wait 1");
        Assert.False(Loaded("AboutUs"));
        Assert.True(Loaded("Settings"));
    }
}
