/*
 * Skillz match delegate. On start it applies the saved music and sound volumes. When a match
 * begins, it loads the Gameboard scene and copies the optional Time, gameGoal and Rounds
 * parameters into static fields for other code. When Skillz exits, it loads MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : SkillzMatchDelegate
{
    /// <summary>
    /// Inside this class, Time means this field and not UnityEngine.Time.
    /// </summary>
    public static float Time;
    public static int gameGoal;
    public static int Rounds;

    // Start is called before the first frame update
    void Start()
    {
        // GetFloat returns 0 for a key that was never saved, so a first run starts with volume 0.
        SkillzCrossPlatform.setSkillzMusicVolume(PlayerPrefs.GetFloat("MusicValue"));
        SkillzCrossPlatform.setSFXVolume(PlayerPrefs.GetFloat("SoundValue"));
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnMatchWillBegin(SkillzSDK.Match matchInfo)
    {
        SceneManager.LoadScene("Gameboard");
        // A missing key keeps the value from the previous match. int.Parse throws on text that is
        // not an integer.
        if (matchInfo.GameParams.ContainsKey("Time"))
        {
            // The value is parsed as an integer and then stored in a float field, so fractional
            // values are not accepted.
            Time = int.Parse(matchInfo.GameParams["Time"]);
        }
        if (matchInfo.GameParams.ContainsKey("gameGoal"))
        {
            gameGoal = int.Parse(matchInfo.GameParams["gameGoal"]);
        }
        if (matchInfo.GameParams.ContainsKey("Rounds"))
        {
            Rounds = int.Parse(matchInfo.GameParams["Rounds"]);
        }
    }
    public void OnSkillzWillExit()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
