/*
 * Slides the pause menu's rows in from the sides of the screen and back out again using DOTween.
 * Start records where each row rests, then runs Animations. Animations snaps the rows to ±700
 * off-screen and tweens them back in a staggered order while the background fades in. Exit is
 * started by PauseMenuManager. It slides the rows out in 0.15 s steps and then calls pmm.ExitMenu,
 * which unloads the PauseMenu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using pause;

namespace pause
{
    public class AnimationController : MonoBehaviour
    {

        public RectTransform sounds, music, backButton, cuurentScore, exitbutton, continueButton;


        /// <summary>
        /// These are the resting x positions that Animations returns each row to. The back button
        /// has no entry here because it animates by scale, not position.
        /// </summary>
        public float soundposition, musicPosition, currentScorePosition, exitButtonPosition, continueButtonPosition;

        public Image background;
        public PauseMenuManager pmm;
        // Start is called before the first frame update
        void Start()
        {
            // These are captured before Animations moves the rows to ±700.
            soundposition = sounds.anchoredPosition.x;
            musicPosition = music.anchoredPosition.x;
            currentScorePosition = cuurentScore.anchoredPosition.x;
            exitButtonPosition = exitbutton.anchoredPosition.x;
            continueButtonPosition = continueButton.anchoredPosition.x;

            StartCoroutine(Animations());
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Entry timeline: sounds and exit start at 0 s, continue at 0.15 s, music at 0.30 s and
        /// score at 0.45 s. The back button pops in at 0.60 s and has finished by about 0.75 s.
        /// </summary>
        IEnumerator Animations()
        {
            background.DOFade(0f,0f);
            sounds.DOAnchorPosX(-700, 0);
            music.DOAnchorPosX(-700, 0);
            cuurentScore.DOAnchorPosX(-700, 0);
            exitbutton.DOAnchorPosX(700, 0);
            continueButton.DOAnchorPosX(700, 0);
            // The scale is set directly rather than tweened, so the button is hidden on the same
            // frame that the rows jump off-screen.
            backButton.transform.localScale = Vector3.zero;
            background.DOFade(0.8f, 0.2f);
            sounds.DOAnchorPosX(soundposition, 0.2f);
            exitbutton.DOAnchorPosX(exitButtonPosition, 0.2f);
            yield return new WaitForSeconds(0.15f);
            continueButton.DOAnchorPosX(continueButtonPosition, 0.2f);
            yield return new WaitForSeconds(0.15f);
            music.DOAnchorPosX(musicPosition, 0.2f);
            
            yield return new WaitForSeconds(0.15f);
            cuurentScore.DOAnchorPosX(currentScorePosition, 0.2f);
            yield return new WaitForSeconds(0.15f);
            backButton.DOScale(1f, 0.15f);

        }

        /// <summary>
        /// Sounds, exit and continue leave to the left (-700), while music and score leave to the
        /// right (+700). pmm.ExitMenu runs after four 0.15 s waits, about 0.6 s in, and the back
        /// button's shrink tween starts on that same frame.
        /// </summary>
        public IEnumerator Exit()
        {
            
            sounds.DOAnchorPosX(-700, 0.2f);
            exitbutton.DOAnchorPosX(-700, 0.2f);
            yield return new WaitForSeconds(0.15f);
            continueButton.DOAnchorPosX(-700, 0.2f);
            yield return new WaitForSeconds(0.15f);
            music.DOAnchorPosX(700, 0.2f);
            yield return new WaitForSeconds(0.15f);
            cuurentScore.DOAnchorPosX(700, 0.2f);
            yield return new WaitForSeconds(0.15f);
            
            pmm.ExitMenu();
            backButton.DOScale(0f, 0.15f);
        }
    }
}
