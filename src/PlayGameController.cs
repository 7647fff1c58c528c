using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Deals each round's tiles to both racks and scores the round once a rack runs empty.
/// </summary>
public class PlayGameController : MonoBehaviour
{
    public Sprite White;
    public ModeController modeController;
    public FixBoneRotation fixBoneRotation;
    public DominoePointManager dominoePointManager;

    void Start()
    {
        NewGame();
    }

    /// <summary>
    /// Empties both racks and deals seven tiles of a shuffled double-six set to each: faces to
    /// the player, backs to the opponent. Each tile is named by its values, as "3-5".
    /// </summary>
    public void NewGame()
    {
        Transform[] racks = { fixBoneRotation.playerObject, fixBoneRotation.transform };
        foreach (Transform rack in racks)
        {
            while (rack.childCount > 0)
            {
                Destroy(rack.GetChild(0).gameObject);
            }
        }

        List<string> set = new List<string>();
        for (int a = 0; a <= 6; a++)
        {
            for (int b = a; b <= 6; b++)
            {
                set.Add(a + "-" + b);
            }
        }
        List<int> deck = new List<int>();
        for (int i = 0; i < set.Count; i++)
        {
            deck.Add(i);
        }

        for (int i = 0; i < 14; i++)
        {
            int pick = Random.Range(0, deck.Count);
            int k = deck[pick];
            deck.RemoveAt(pick);
            GameObject tile = new GameObject(set[k]);
            tile.transform.parent = racks[i / 7];
            // Unscrolled, tile n of a rack stands at 75 × n; the rack's arrows shift by 75.
            tile.transform.anchoredPosition = new Vector2(75 * (i % 7 + 1), 0);
            GameObject face = new GameObject("Face");
            face.transform.parent = tile.transform;
            face.AddComponent<Image>().sprite = i < 7 ? modeController.DominosSprites3[k] : White;
        }

        dominoePointManager.playersBonesManager.continuePanel.SetActive(false);
        dominoePointManager.gameObject.SetActive(false);
        GameManager.instance.currentRound++;
        GameManager.instance.currentRoundText.text = GameManager.instance.currentRound.ToString();
        GameManager.instance.roundsTotal.text = GameManager.instance.roundsNum.ToString();
    }

    /// <summary>
    /// The side whose rack is empty (0 the player, 1 the opponent) wins the round and scores the
    /// pips left in the other rack; the point tile then slides toward the winner.
    /// </summary>
    public void ShowEnd()
    {
        int winner = fixBoneRotation.playerObject.childCount == 0 ? 0 : 1;
        Transform loser = winner == 0 ? fixBoneRotation.transform : fixBoneRotation.playerObject;
        int pips = 0;
        for (int i = 0; i < loser.childCount; i++)
        {
            foreach (string value in loser.GetChild(i).gameObject.name.Split('-'))
            {
                pips += int.Parse(value);
            }
        }
        GameManager.instance.CalculateScore(winner, pips);
        dominoePointManager.gameObject.SetActive(true);
        dominoePointManager.MoveDominoe(winner);
    }
}
