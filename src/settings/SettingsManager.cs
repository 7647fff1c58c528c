/*
 * Drives the settings controls and saves them in PlayerPrefs. Awake restores haptics, language,
 * music and sound from saved keys, and the slider and button handlers update volumes, overlays and
 * saved values. Update mutes or unmutes every SoundsManager clip each frame, depending on whether
 * the music and sound "off" overlays are active. Closing hands off to the AnimationController,
 * whose Exit coroutine calls back into ExitMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;



namespace settings
{   
    public class SettingsManager : MonoBehaviour
    {
        public AnimationController ac;


        public Slider music;
        public Slider soundEffect;

        /// <summary>
        /// Update reads the active state of these overlays to decide muting, so showing one mutes
        /// its whole clip list.
        /// </summary>
        public GameObject musicOff;
        public GameObject soundEffectOff;


        bool musicFlag = false;
        bool soundFlag = false;

        public Text hapticsText;
        public GameObject hapticsOff;

        public Text languageText;

        public void CloseSettings()
        {
            // Fades the main menu back in over 0.7 s while the panel animates out; the coroutine
            // runs on this component.
            MainMenuManager.instance.main.DOFade(1,0.7f);
            StartCoroutine(ac.Exit());
        }

        public void ExitMenu()
        {
            SceneManager.UnloadSceneAsync("Settings");
        }

        private void Awake()
        {
            // Any stored value other than "ON", including a missing key, shows haptics as off.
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

            if(PlayerPrefs.GetString("Language") == "Arabic")
            {  
                languageText.text = "Arabic";
            }
            else
            {
                languageText.text = "English";
            }

            // GetInt returns 0 for a missing key, so on a first run music starts muted and the
            // slider keeps its scene value.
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
              
              soundEffect.value =  PlayerPrefs.GetFloat("SoundValue");
            }
        }

        void Update()
        {
            // Runs every frame, so an overlay toggled anywhere takes effect on the next frame, and
            // any mute set on these sources by other code is overwritten.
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
        public void OnMusicChanged()
        {
            for (int i = 0; i < SoundsManager.instance.musicClips.Count; i++)
            {
                SoundsManager.instance.musicClips[i].volume = music.value;
            }
            // At zero the saved MusicValue is left alone, so dragging from 0.6 to 0 stores Music
            // as 0 but keeps 0.6 as the last volume.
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

        public void OnSoundEffectsChanged()
        {
            for (int i = 0; i < SoundsManager.instance.soundsClips.Count; i++)
            {
                SoundsManager.instance.soundsClips[i].volume = soundEffect.value;
            }
            // Same rule as music: zero mutes through the overlay and saves Sound as 0 without
            // touching SoundValue.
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


        public void HapticsButtonPressed()
        {
            // The overlay's state is the toggle: active means currently off, so a press turns
            // haptics on, saves it and vibrates once as feedback.
            if (hapticsOff.activeInHierarchy)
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


        public void ChangeLanguage()
        {
            // Pressing while English is shown only displays "Soon" and saves nothing; the next
            // press falls to the else branch, restoring English and saving it.
            if (languageText.text == "English")
            {
                languageText.text = "Soon";
                return;
            }
            else
            {
                languageText.text = "English";
                PlayerPrefs.SetString("Language", "English");
            }
        }

        public void OpenAboutUsScreen()
        {
            // Loaded additively so the settings scene stays loaded beneath About Us.
            SceneManager.LoadSceneAsync("AboutUs", LoadSceneMode.Additive);
        }
    }
}
