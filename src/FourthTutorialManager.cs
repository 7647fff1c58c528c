/*
 * Types a fixed score sum into scoreText, one piece at a time, once the component starts. The text
 * is built as "1 + 3 + 6 + 6 = 16 POINTS!". ClearText restarts the animation from empty text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FourthTutorialManager : MonoBehaviour
{
    public Text scoreText;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Count());
    }

    IEnumerator Count()
    {
        // Timing: "1" appears at 1.5 s. Eight steps of 0.25 s bring "16" in at 3.5 s. Six letter
        // steps of 0.1 s finish with "S!" at 4.1 s.
        yield return new WaitForSeconds(1.5f);
        scoreText.text = "1";
        yield return new WaitForSeconds(.25f);
        // Each step appends to the current text, so anything else that writes scoreText during the
        // run is kept in front of later pieces.
        scoreText.text = scoreText.text + " + ";
        yield return new WaitForSeconds(.25f);
        scoreText.text = scoreText.text + "3";
        yield return new WaitForSeconds(.25f);
        scoreText.text = scoreText.text + " + ";
        yield return new WaitForSeconds(.25f);
        scoreText.text = scoreText.text + "6";
        yield return new WaitForSeconds(.25f);
        scoreText.text = scoreText.text + " + ";
        yield return new WaitForSeconds(.25f);
        scoreText.text = scoreText.text + "6";
        yield return new WaitForSeconds(.25f);
        scoreText.text = scoreText.text + " = ";
        yield return new WaitForSeconds(.25f);
        scoreText.text = scoreText.text + "16";
        // The shorter 0.1 s delays make the word POINTS type faster than the numbers before it.
        yield return new WaitForSeconds(.1f);
        scoreText.text = scoreText.text + " P";
        yield return new WaitForSeconds(.1f);
        scoreText.text = scoreText.text + "O";
        yield return new WaitForSeconds(.1f);
        scoreText.text = scoreText.text + "I";
        yield return new WaitForSeconds(.1f);
        scoreText.text = scoreText.text + "N";
        yield return new WaitForSeconds(.1f);
        scoreText.text = scoreText.text + "T";
        yield return new WaitForSeconds(.1f);
        scoreText.text = scoreText.text + "S!";
    }

    public void ClearText()
    {
        // The running Count is stopped before the text is cleared. Otherwise it would keep
        // appending onto the restarted text and mix two sequences.
        StopAllCoroutines();
        scoreText.text = "";
        StartCoroutine(Count());
    }
}
