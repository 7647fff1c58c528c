using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace aboutus
{
    /// <summary>
    /// Animates the about-us panel in when it starts and out on request, using DOTween on the logo,
    /// two buttons and the background.
    /// </summary>
    public class AnimationController : MonoBehaviour
    {
        public RectTransform logo, moregamesButton, link, backButton;


        /// <summary>
        /// Start fills moregamesButtonPosition and linkPosition with the buttons' resting x
        /// positions.
        /// </summary>
        public float logoposition, moregamesButtonPosition, linkPosition;

        public Image background;
        public AboutUsManager ab;
        // Start is called before the first frame update
        void Start()
        {
            // These are read before Animations moves the buttons to ±1500. Reading them afterwards
            // would make the buttons slide back to the off-screen spots.
            moregamesButtonPosition = moregamesButton.anchoredPosition.x;
            linkPosition = link.anchoredPosition.x;
            StartCoroutine(Animations());
        }

        // Update is called once per frame
        void Update()
        {

        }

        IEnumerator Animations()
        {
            // Zero-duration tweens hide the background, logo and back button, and push the buttons
            // off-screen before the entry plays.
            background.DOFade(0f, 0f);
            logo.DOScale(Vector3.zero, 0f);
            moregamesButton.DOAnchorPosX(-1500, 0f);
            link.DOAnchorPosX(1500, 0f);
            backButton.DOScale(Vector3.zero,0f);
            // Entry timeline: the background fades to 0.8 from 0 s, the logo at 0.25 s, more-games
            // at 0.45 s, the link at 0.65 s and the back button at 0.85 s.
            background.DOFade(0.8f, 0.25f);
            yield return new WaitForSeconds(0.25f);
            logo.DOScale(Vector3.one, 0.3f);

            yield return new WaitForSeconds(0.2f);
            moregamesButton.DOAnchorPosX(moregamesButtonPosition, 0.25f);
            yield return new WaitForSeconds(0.2f);
            link.DOAnchorPosX(linkPosition, 0.25f);

            yield return new WaitForSeconds(0.2f);
            backButton.DOScale(1f, 0.25f);
        }

        /// <summary>
        /// The two buttons leave in the opposite direction to how they entered. ab.ExitMenu runs
        /// after four 0.15 s waits, about 0.6 s in.
        /// </summary>
        public IEnumerator Exit()
        {
            moregamesButton.DOAnchorPosX(700, 0.2f);
            yield return new WaitForSeconds(0.15f);
            link.DOAnchorPosX(-700, 0.2f);
            yield return new WaitForSeconds(0.15f);
            logo.DOScale(Vector3.zero, 0.2f);
            yield return new WaitForSeconds(0.15f);
            backButton.DOScale(Vector3.zero,0.2f);
            yield return new WaitForSeconds(0.15f);
            // The background vanishes at once instead of fading.
            background.DOFade(0, 0);
            backButton.DOScale(0, 0.15f);
            ab.ExitMenu();
        }
    }
}
