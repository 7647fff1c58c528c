/*
 * Animates a dominoe image. It fades in on wake, and MoveDominoe slides it 300 units down or up
 * while fading it out, then resets it, hides it and shows the continue panel of the assigned
 * PlayersBonesManager.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DominoePointManager : MonoBehaviour
{
    public PlayersBonesManager playersBonesManager;
    void Awake()
    {
        gameObject.GetComponent<Image>().DOFade(1, 0);
        gameObject.GetComponent<Image>().DOFade(1, 0.4f);
    }

    public void MoveDominoe(int direction)
    {
        // Only 0 (down to -300) and 1 (up to 300) are handled; any other value starts no tween,
        // and the continue panel is not shown.
        switch (direction)
        {
            case 0:
                DOTween.Sequence()
                .Append(gameObject.GetComponent<RectTransform>().DOAnchorPosY(-300, 1))
                .Join(gameObject.GetComponent<Image>().DOFade(0, 1))
                .AppendCallback(() =>
                {
                    // Zero-duration tweens restore position and alpha before the object is
                    // deactivated, so the next activation starts centered and opaque.
                    gameObject.GetComponent<RectTransform>().DOAnchorPosY(0, 0);
                    gameObject.GetComponent<Image>().DOFade(1, 0);
                    gameObject.SetActive(false);
                    playersBonesManager.continuePanel.SetActive(true);
                }); 
                break;
            case 1:
                DOTween.Sequence()
                .Append(gameObject.GetComponent<RectTransform>().DOAnchorPosY(300, 1))
                .Join(gameObject.GetComponent<Image>().DOFade(0, 1))
                .AppendCallback(() =>
                {
                    gameObject.GetComponent<RectTransform>().DOAnchorPosY(0, 0);
                    gameObject.GetComponent<Image>().DOFade(1, 0);
                    playersBonesManager.continuePanel.SetActive(true);
                    gameObject.SetActive(false);
                });
                break;
        }
    }
}
