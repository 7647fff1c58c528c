/*
 * Plays the main menu's intro once when the object starts. Each animated element is first
 * collapsed or made transparent, then popped back in with DOTween in a staggered sequence timed by
 * coroutine waits, and the first SoundsManager sound clip plays as the second wave begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace MainMenu
{
    public class AnimationController : MonoBehaviour
    {
        public Transform logo;

        public Transform soundButton;

        public Transform settingsButton;

        public Transform moreGamebutton;

        public Transform tutorialButton;

        public Transform startButton;

        public Transform characters;

        public Transform crossPromo;

        // Start is called before the first frame update
        void Start()
        {
            // A zero-duration tween snaps the promo to zero scale before the coroutine runs, so it
            // grows from nothing.
            crossPromo.DOScale(Vector3.zero, 0);
            StartCoroutine(Animations());
        }

        // Update is called once per frame
        void Update()
        {

        }

        System.Collections.IEnumerator Animations()
        {



            logo.localScale = Vector3.zero;
            soundButton.localScale = Vector3.zero;
            settingsButton.localScale = Vector3.zero;
            tutorialButton.localScale = Vector3.zero;
            startButton.localScale = Vector3.zero;
            characters.GetComponent<Image>().DOFade(0, 0);



            logo.DOScale(Vector3.one, 0.3f);
            characters.GetComponent<Image>().DOFade(1, 0.3f);
            crossPromo.DOScale(Vector3.one, 0.6f);

            // Timeline: logo, characters and promo start at 0 s; the sound and settings buttons at
            // 0.3 s; tutorial at 0.55 s; the start button at 0.7 s, finishing at 1.1 s.
            yield return new WaitForSeconds(0.3f);

            // Needs the SoundsManager singleton to exist with at least one entry in soundsClips.
            SoundsManager.instance.soundsClips[0].PlayOneShot(SoundsManager.instance.soundsClips[0].clip);
            soundButton.DOScale(Vector3.one, 0.25f);
            settingsButton.DOScale(Vector3.one, 0.30f);

            yield return new WaitForSeconds(0.25f);

            tutorialButton.DOScale(Vector3.one, 0.20f);

            yield return new WaitForSeconds(0.15f);
            startButton.DOScale(Vector3.one, 0.40f);

        }
    }
}
