// Stand-in for the Skillz tournament service: a launch begins a free practice match at once with
// the tournament's settings that the start passes in; scores and forfeits are printed. No payment
// of any kind.
using System;
using System.Collections.Generic;

namespace SkillzSDK
{
    public class Match
    {
        public Dictionary<string, string> GameParams;
    }
}

public interface SkillzMatchDelegate
{
    void OnMatchWillBegin(SkillzSDK.Match matchInfo);

    void OnSkillzWillExit();
}

public static class SkillzCrossPlatform
{
    static Dictionary<string, string> tournament = new Dictionary<string, string>();
    static SkillzMatchDelegate player;
    static bool inProgress;
    static float musicVolume = 1;
    static float sfxVolume = 1;

    // The tournament's settings, and no match yet.
    public static void Setup(Dictionary<string, string> settings)
    {
        tournament = settings;
        player = null;
        inProgress = false;
        musicVolume = sfxVolume = 1;
    }

    public static void LaunchSkillz(SkillzMatchDelegate matchDelegate)
    {
        player = matchDelegate;
        inProgress = true;
        Console.WriteLine("Skillz: practice match begins");
        matchDelegate.OnMatchWillBegin(new SkillzSDK.Match { GameParams = new Dictionary<string, string>(tournament) });
    }

    public static bool IsMatchInProgress() => inProgress;

    public static void ReportFinalScore(int score)
    {
        inProgress = false;
        Console.WriteLine("Skillz: final score " + score);
    }

    public static void AbortMatch()
    {
        inProgress = false;
        Console.WriteLine("Skillz: match aborted, a forfeit");
        player?.OnSkillzWillExit();
    }

    public static void setSkillzBackgroundMusic(string fileName) => Console.WriteLine("Skillz: background music " + fileName);

    public static float getSkillzMusicVolume() => musicVolume;

    public static void setSkillzMusicVolume(float volume) => musicVolume = volume;

    public static float getSFXVolume() => sfxVolume;

    public static void setSFXVolume(float volume) => sfxVolume = volume;
}
