/*
 * Manages one side's hand of tile objects, held as this transform's children. For playerIndex 0, a
 * hand of more than seven children gets left and right arrows that slide every child 75 units per
 * press, and index counts the steps taken. For playerIndex 1 only a count badge appears. Update
 * rechecks childCount every frame, so adding or removing children alone drives the arrows and
 * badge, and dropping to seven or fewer resets index and hides the arrows.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class PlayersBonesManager : MonoBehaviour
{
    [Range(0,1)]
    public int playerIndex;

    public Text bonesCountText;

    public GameObject rightArrow;
    public GameObject leftArrow;
    public GameObject bonesCountContainer;
    public GameObject continuePanel;
    
    /// <summary>
    /// Net number of 75-unit steps scrolled right; reset to 0 whenever the hand shrinks to seven or
    /// fewer.
    /// </summary>
    public int index = 0;

    private bool canEdit = false;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.childCount > 7)
        {
            switch (playerIndex)
            {
                case 0:
                    
                    // The right arrow reappears only at the starting position; once the hand has
                    // scrolled, the press handlers manage the arrows.
                    if (index==0)
                    {
                        rightArrow.SetActive(true);
                        
                    }
                    break;
                
                case 1:
                    bonesCountText.text = transform.childCount.ToString();
                    bonesCountContainer.SetActive(true);
                    break;
            }
        }
        else
        {
            switch (playerIndex)
            {
                    case 0:

                        index = 0;
                        rightArrow.SetActive(false);
                        leftArrow.SetActive(false);
                        break;
                    case 1:
                        bonesCountContainer.SetActive(false);
                        break;
            }
            
        }
    }

    public void OnRightArrowPressed()
    {
        if (!leftArrow.activeInHierarchy)
        {
            leftArrow.SetActive(true);
        }

        // The button stays locked while the tweens run. Each child's sequence has its own
        // callback, so the re-enable and end test run once per child and read childCount when the
        // tween finishes.
        rightArrow.GetComponent<Button>().interactable = false;
        for (int i = 0; i < transform.childCount; i++)
        {
            DOTween.Sequence()
                .Append(transform.GetChild(i).
                    GetComponent<RectTransform>().DOAnchorPosX(transform.GetChild(i).
                                                                   GetComponent<RectTransform>().anchoredPosition.x - 75,0.2f)
                ).AppendCallback(() =>
                {
                    rightArrow.GetComponent<Button>().interactable = true;
                    // Hides the right arrow once the last child reaches 547 + 7*(childCount-7) or
                    // less; e.g. 9 children gives 561.
                    if (transform.GetChild(transform.childCount-1).GetComponent<RectTransform>().anchoredPosition.x <= 547 + 7*(transform.childCount-7))
                    {
                        rightArrow.SetActive(false);
                    }
                });
        }
        
        index++;
        if (index + transform.childCount == transform.childCount)
        {
            rightArrow.SetActive(false);
        }

        


    }

    public void OnLeftArrowPressed()
    {
        if (!rightArrow.activeInHierarchy)
        {
            rightArrow.SetActive(true);
        }

        // Mirror of the right-arrow path: the left button locks until each child's 75-unit move to
        // the right finishes.
        leftArrow.GetComponent<Button>().interactable = false;
        for (int i = 0; i < transform.childCount; i++)
        {
            DOTween.Sequence()
                .Append(transform.GetChild(i).
                    GetComponent<RectTransform>().DOAnchorPosX(transform.GetChild(i).
                                                                   GetComponent<RectTransform>().anchoredPosition.x + 75,0.2f)
                ).AppendCallback(() =>
                {
                    leftArrow.GetComponent<Button>().interactable = true;
                    // Hides the left arrow once the last child is at or beyond 75*childCount; e.g.
                    // 9 children gives 675.
                    if (transform.GetChild(transform.childCount-1).GetComponent<RectTransform>().anchoredPosition.x >= 75*transform.childCount)
                    {
                        leftArrow.SetActive(false);
                    }
                });
        }
        
        index--;
        // Back at the starting position after as many left presses as right ones, so the left
        // arrow hides.
        if (index == 0)
        {
            leftArrow.SetActive(false);
        }
        
    }

    public void RefreshList()
    {
        
    }
    
}
