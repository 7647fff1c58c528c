/*
 * Picks a random theme at start and applies it by index to the scene images, one background
 * extension object, and the domino face and back sprites passed to the mode and game controllers.
 * Each array needs entries at indexes 0 and 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ThemesManager : MonoBehaviour
{
    public Image background;
    public Image mainPlayer;
    public Image topPlayer;
    public Image boneYard;
    public Image mainPSeperator;
    public Image topPSep;
    public Sprite[] backgrounds;
    public Sprite[] mainPlayerSprites;
    public Sprite[] topPlayerSprites;
    public Sprite[] boneYardSprites;
    public Sprite[] mainPSeperatorSprites;
    public Sprite[] topPSepSprites;
    public GameObject[] bgExtend;
    public BonesSprites[] bonesSprites;
    public ModeController modeController;
    public PlayGameController playGameController;

    private void Start ()
    {
        // The integer overload excludes 3, so r is 0, 1 or 2. When it is 2, nothing changes and
        // the scene keeps its assigned look.
        int r = UnityEngine.Random.Range( 0, 3 );
        if ( r == 0 || r == 1 )
        {
            background.sprite = backgrounds[r];
            mainPlayer.sprite = mainPlayerSprites[r];
            topPlayer.sprite = topPlayerSprites[r];
            boneYard.sprite = boneYardSprites[r];
            mainPSeperator.sprite = mainPSeperatorSprites[r];
            topPSep.sprite = topPSepSprites[r];
            bgExtend[r].SetActive( true );
            modeController.DominosSprites3 = bonesSprites[r].bonesSprites;
            playGameController.White = bonesSprites[r].backBone;
        }
    }
}

[Serializable]
public class BonesSprites
{
    public List<Sprite> bonesSprites;
    public Sprite backBone;
}
