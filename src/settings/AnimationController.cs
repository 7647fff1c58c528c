/*
 * Animates the settings panel. On start it records each row's authored horizontal position, pushes
 * the rows 700 units off to either side and slides them back in a staggered cascade. Its Exit
 * coroutine slides them out again and then asks SettingsManager to unload the scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

namespace settings
{
    public class AnimationController : MonoBehaviour
    {
        public RectTransform sounds;
        public RectTransform music;
        public RectTransform backButton;
        public RectTransform haptics;
        public RectTransform langauge;
        public RectTransform aboutUs;

        /// <summary>
        /// Overwritten in Start with the rows' scene-authored x positions, so values set in the
        /// Inspector are replaced.
        /// </summary>
        public float soundposition;
        public float musicPosition;
        public float hapticsPosition;
        public float languagePosition;
        public float aboutUsPosition;

        public Image background;

        public SettingsManager sm;

        private void Start()
        {

            // These must be read before Animations runs, since its zero-duration tweens would
            // otherwise leave -700 or 700 here.
            soundposition = sounds.anchoredPosition.x;
            musicPosition = music.anchoredPosition.x;
            hapticsPosition = haptics.anchoredPosition.x;
            languagePosition = langauge.anchoredPosition.x;
            aboutUsPosition = aboutUs.anchoredPosition.x;

            StartCoroutine(Animations());
            
        }
        // Update is called once per frame
        void Update()
        {
            
        }

        System.Collections.IEnumerator Animations()
        {
            background.DOFade(0, 0);
            sounds.DOAnchorPosX(-700, 0);
            music.DOAnchorPosX(-700, 0);
            haptics.DOAnchorPosX(-700, 0);
            langauge.DOAnchorPosX(700, 0);
            aboutUs.DOAnchorPosX(700, 0);
            

            backButton.localScale = Vector3.zero;

            background.DOFade(0.8f, 0.2f);


            sounds.DOAnchorPosX(soundposition, 0.2f);
            langauge.DOAnchorPosX(languagePosition, 0.2f);

            // Each 0.2 s slide starts 0.15 s after the previous one, so they overlap: sounds and
            // language at 0 s, about-us at 0.15 s, music at 0.3 s, haptics at 0.45 s, back button
            // at 0.6 s.
            yield return new WaitForSeconds(0.15f);

            aboutUs.DOAnchorPosX(aboutUsPosition, 0.2f);

            yield return new WaitForSeconds(0.15f);

            music.DOAnchorPosX(musicPosition, 0.2f);

            yield return new WaitForSeconds(0.15f);

            haptics.DOAnchorPosX(hapticsPosition, 0.2f);

            yield return new WaitForSeconds(0.15f);

            backButton.DOScale(1, 0.15f);


        }

        public System.Collections.IEnumerator Exit()
        {
            sounds.DOAnchorPosX(-700, 0.2f);
            langauge.DOAnchorPosX(-700, 0.2f);
            yield return new WaitForSeconds(0.15f);
            aboutUs.DOAnchorPosX(-700, 0.2f);
            yield return new WaitForSeconds(0.15f);
            music.DOAnchorPosX(700, 0.2f);
            yield return new WaitForSeconds(0.15f);
            haptics.DOAnchorPosX(700, 0.2f);
            yield return new WaitForSeconds(0.15f);
            
            // Reached after 0.6 s of waits; the background snaps to transparent instantly, and the
            // unload is requested right after the back button's shrink starts rather than after it
            // ends.
            background.DOFade(0, 0);
            backButton.DOScale(0, 0.15f);

            sm.ExitMenu();
        }
    }
}
