/*
 * In-game pause and sound controls plus a sliding extras panel. Pausing loads the PauseMenu scene
 * on top and sets paused, which GameManager reads to freeze its clock, and the button locks after
 * GameManager.pauseTimes presses. The sound toggle mutes or unmutes every SoundsManager music
 * source and writes the Music and Sound prefs. Update then redraws the off icon from those prefs
 * each frame.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gameplay_UIManager : MonoBehaviour
{
    public static Gameplay_UIManager instance;
    public Button pasueButton;
    public int pauseCount;
    public bool paused;
    public GameObject offMusic;

    public RectTransform ExtraBones;
    
    public GameObject arrow;
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Uses equality, so with pauseTimes at 2 the second press disables the button.
    /// </summary>
    public void PauseButtonPressed()
    {
        SceneManager.LoadSceneAsync("PauseMenu" ,LoadSceneMode.Additive);
        pauseCount++;
        paused = true;
        if (pauseCount == GameManager.pauseTimes)
        {
            pasueButton.interactable = false;
        }
    }

    public void MusicButtonPressed()
    {
        // A visible off icon means sound is muted, so this branch unmutes; both keys are written
        // together so Update agrees with the toggle.
        if (offMusic.activeInHierarchy)
        {
            for (int i = 0; i < SoundsManager.instance.musicClips.Count; i++)
            {
            
                SoundsManager.instance.musicClips[i].mute = false;
            
            }
            PlayerPrefs.SetInt("Music",1);
            PlayerPrefs.SetInt("Sound",1);
            offMusic.SetActive(false);
        }
        else
        {
            for (int i = 0; i < SoundsManager.instance.musicClips.Count; i++)
            {
                
                SoundsManager.instance.musicClips[i].mute = true;
                
            } 
            PlayerPrefs.SetInt("Music",0);
            PlayerPrefs.SetInt("Sound",0);
            
            offMusic.SetActive(true);
        }
       
        
    }


    void Update()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so when neither key has been set the off
        // icon shows.
        if (PlayerPrefs.GetInt("Music")==0&& PlayerPrefs.GetInt("Sound")==0)
        {
            offMusic.SetActive(true);
        }
        else if(PlayerPrefs.GetInt("Music")==1 || PlayerPrefs.GetInt("Sound") == 1)
        {
            offMusic.SetActive(false);

        }
    }


    /// <summary>
    /// Slides ExtraBones to x 0 over half a second; CloseExtra moves it back to x 116.
    /// </summary>
    public void OpenExtra()
    {
        ExtraBones.DOAnchorPosX(0, 0.5f);
    }
    
    public void CloseExtra()
    {
        ExtraBones.DOAnchorPosX(116, 0.5f);
    }
}
