/*
 * Main-menu actions: opens the Tutorial and Settings scenes on top of the menu, toggles mute the
 * same way as Gameplay_UIManager, and starts a match through SkillzCrossPlatform. Update keeps the
 * off icon matched to the Music and Sound prefs every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    public static MainMenuManager instance;

    public CanvasGroup main;
    public GameObject offIcon;

    private void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (PlayerPrefs.GetInt("Music")==0 && PlayerPrefs.GetInt("Sound")==0)
        {
            offIcon.SetActive(true);

        }
        else if(PlayerPrefs.GetInt("Music")==1 || PlayerPrefs.GetInt("Sound") == 1){
            
            offIcon.SetActive(false);
        }
    }

    /// <summary>
    /// Opens an external store page in the system browser.
    /// </summary>
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.mimemex.Dominoes&hl=en");
    }

    public void TutorialPressed()
    {
        SceneManager.LoadSceneAsync("Tutorial", LoadSceneMode.Additive);
    }
   
    /// <summary>
    /// The menu canvas fades out over 0.7 s while Settings loads additively on top of it.
    /// </summary>
    public void OpenSettings()
    {
        main.DOFade(0, 0.7f);
        SceneManager.LoadSceneAsync("Settings", LoadSceneMode.Additive);

    }

    /// <summary>
    /// Same toggle as Gameplay_UIManager.MusicButtonPressed, with offIcon's visibility serving as
    /// the current state.
    /// </summary>
    public void MusicButtonPressed()
    {
        if (offIcon.activeInHierarchy)
        {
            for (int i = 0; i < SoundsManager.instance.musicClips.Count; i++)
            {
            
                SoundsManager.instance.musicClips[i].mute = false;
            
            }
            PlayerPrefs.SetInt("Music",1);
            PlayerPrefs.SetInt("Sound",1);
            offIcon.SetActive(false);
        }
        else
        {
            for (int i = 0; i < SoundsManager.instance.musicClips.Count; i++)
            {
                
                SoundsManager.instance.musicClips[i].mute = true;
                
            } 
            PlayerPrefs.SetInt("Music",0);
            PlayerPrefs.SetInt("Sound",0);
            
            offIcon.SetActive(true);
        }
       
        
    }

    /// <summary>
    /// Sets the background music before launching with a new GameController, then records
    /// "FirstTime" as "False".
    /// </summary>
    public void Play()
    {
		SkillzCrossPlatform.setSkillzBackgroundMusic("music.mp3");
		SkillzCrossPlatform.LaunchSkillz(new GameController());
        PlayerPrefs.SetString("FirstTime","False");
    }
    
    
    
}
