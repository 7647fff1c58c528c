/*
 * Holds the pause menu's settings and the ways out of it. Awake restores music, sound and haptics
 * from PlayerPrefs into the sliders, the "off" overlays and the haptics label. The slider
 * callbacks push volumes into SoundsManager's clips and save them. Update mutes or unmutes every
 * clip each frame according to whether the matching overlay is active, so the overlays decide
 * muting. Both close buttons play ac.Exit first. That animation ends in ExitMenu, which clears
 * Gameplay_UIManager.instance.paused and unloads the PauseMenu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace pause
{
    public class PauseMenuManager : MonoBehaviour
    {
        #region INSPECTOR_VARIABLES
        public Slider music, soundEffect;
        public Text playerScoreText, otherScoreText;
        public GameObject musicOff, soundEffectOff;
        public AnimationController ac;

        public GameObject hapticsOff;
        public Text hapticsText;
        #endregion

        #region BUILT_IN
        private void Awake()
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so music starts off until a value is
            // saved. In that case the slider keeps its Inspector value.
            if (PlayerPrefs.GetInt("Music") == 0)
            {
                musicOff.SetActive(true);
            }
            else
            {
                music.value = PlayerPrefs.GetFloat("MusicValue");
            }

            if (PlayerPrefs.GetInt("Sound") == 0)
            {
                soundEffectOff.SetActive(true);
            }
            else
            {
                soundEffect.value = PlayerPrefs.GetFloat("SoundValue");
            }

            // Only the exact string "ON" enables haptics; a missing key or any other value reads
            // as off.
            if (PlayerPrefs.GetString("Haptics") == "ON")
            {
                hapticsOff.SetActive(false);
                hapticsText.text = "Haptics ON";
            }
            else
            {
                hapticsOff.SetActive(true);
                hapticsText.text = "Haptics OFF";
            }
        }

        private void Update()
        {
            // This is re-applied every frame, so any clip unmuted elsewhere is muted again while
            // the overlay is active. activeInHierarchy is also false when a parent object is
            // inactive.
            if (musicOff.activeInHierarchy)
            {
                for (int i = 0; i < SoundsManager.instance.musicClips.Count; i++)
                {
                    SoundsManager.instance.musicClips[i].mute = true;
                }
            }
            else
            {
                for (int i = 0; i < SoundsManager.instance.musicClips.Count; i++)
                {
                    SoundsManager.instance.musicClips[i].mute = false;
                }
            }

            if (soundEffectOff.activeInHierarchy)
            {
                for (int i = 0; i < SoundsManager.instance.soundsClips.Count; i++)
                {
                    SoundsManager.instance.soundsClips[i].mute = true;
                }
            }
            else
            {
                for (int i = 0; i < SoundsManager.instance.soundsClips.Count; i++)
                {
                    SoundsManager.instance.soundsClips[i].mute = false;
                }
            }
        }
        #endregion

        #region OTHER_FUNCTIONS

        public void OnMusicChanged()
        {
            for (int i = 0; i < SoundsManager.instance.musicClips.Count; i++)
            {
                SoundsManager.instance.musicClips[i].volume = music.value;
            }
            // At 0 the overlay turns on and Music is set to 0, but MusicValue keeps the last
            // positive value. For example, dragging to 0.5 and then to 0 leaves MusicValue at 0.5.
            // Awake only reads MusicValue when Music is 1.
            if (music.value <= 0)
            {
                musicOff.SetActive(true);
                PlayerPrefs.SetInt("Music", 0);
            }
            else
            {
                PlayerPrefs.SetInt("Music", 1);
                PlayerPrefs.SetFloat("MusicValue", music.value);
                musicOff.SetActive(false);
            }
        }

        public void OnSoundChanged()
        {
            for (int i = 0; i < SoundsManager.instance.soundsClips.Count; i++)
            {
                SoundsManager.instance.soundsClips[i].volume = soundEffect.value;
            }
            // Sound follows the same rule as music: 0 or below sets Sound to 0 and leaves
            // SoundValue at its last positive value.
            if (soundEffect.value <= 0)
            {
                soundEffectOff.SetActive(true);
                PlayerPrefs.SetInt("Sound", 0);
            }
            else
            {
                PlayerPrefs.SetInt("Sound", 1);
                PlayerPrefs.SetFloat("SoundValue", soundEffect.value);
                soundEffectOff.SetActive(false);
            }
        }

        public void OnHapticsClick()
        {
            // The toggle reads the overlay's state rather than PlayerPrefs. The device vibrates
            // once only when haptics is switched on.
            if (hapticsOff.activeInHierarchy == true)
            {
                hapticsOff.SetActive(false);
                hapticsText.text = "Haptics ON";
                PlayerPrefs.SetString("Haptics", "ON");
                Handheld.Vibrate();
            }
            else
            {
                hapticsOff.SetActive(true);
                hapticsText.text = "Haptics OFF";
                PlayerPrefs.SetString("Haptics", "OFF");
            }

        }

        public void OnHowToPlayClicked()
        {
            // Loading additively keeps the pause scene and the gameplay scene loaded underneath
            // the tutorial.
            SceneManager.LoadSceneAsync("Tutorial", LoadSceneMode.Additive);
        }

        /// <summary>
        /// Runs the exit animation; the animation itself calls ExitMenu when it finishes.
        /// </summary>
        public void ExitPauseMenu()
        {
            StartCoroutine(ac.Exit());
        }

        public void ExitMenu()
        {
            Gameplay_UIManager.instance.paused = false;
            SceneManager.UnloadSceneAsync("PauseMenu");
        }
        /// <summary>
        /// Continue uses the same exit animation as ExitPauseMenu, so it also ends in ExitMenu.
        /// </summary>
        public void ContinuePressed()
        {
            StartCoroutine(ac.Exit());
        }

        /// <summary>
        /// Continue has the same effect as ExitMenu: it clears the paused flag and unloads the
        /// PauseMenu scene.
        /// </summary>
        public void Continue()
        {
            Gameplay_UIManager.instance.paused = false;
            SceneManager.UnloadSceneAsync("PauseMenu");
        }

        public void ExitMatch()
        {
            SkillzCrossPlatform.AbortMatch();
        }

        #endregion
    }
}
