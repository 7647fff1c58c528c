/*
 * Rotates the first child of each of this object's children to 90 degrees on z and scales each
 * child to 0.6, either through Fix or when F is pressed. Each frame it also compares this object's
 * child count with playerObject's. Once both have had children, it calls ShowEnd a single time
 * when either one becomes empty.
 */
using UnityEngine;

public class FixBoneRotation : MonoBehaviour
{
    public static FixBoneRotation instance;

    public PlayGameController playGameController;
    /// <summary>
    /// Set only once both sides have children, so ShowEnd cannot fire before play has started.
    /// </summary>
    bool flag;

    public Transform playerObject;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    public void Fix()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            // Each child needs a first child with a RectTransform, or this line throws.
            this.transform.GetChild(i).GetChild(0).GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, 90);
            this.transform.GetChild(i).transform.localScale = new Vector3(.6f, .6f, .6f);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            Fix();
        }

        if (this.transform.childCount > 0 && playerObject.childCount > 0 && flag == false)
        {
            flag = true;
        }
        if (this.transform.childCount == 0 && flag == true)
        {
            // The flag is cleared first, so later frames with no children do not call ShowEnd
            // again.
            flag = false;
            playGameController.ShowEnd();
        }
        if (playerObject.childCount == 0 && flag == true)
        {
            flag = false;
            playGameController.ShowEnd();
        }
    }
}
