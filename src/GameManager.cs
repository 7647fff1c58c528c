/*
 * Runs a timed two-sided match: a countdown clock and a running score for each side. Awake
 * publishes the singleton and copies goal, minutes and rounds from GameController statics, and
 * Start turns the minutes into seconds. Update ticks the clock unless paused and fires one-time
 * warnings at two minutes and at one minute. It ends the match once, on time-out or when either
 * score reaches gameGoal, by loading build scene 7 additively. CalculateScore and CalculateBonus
 * are called from elsewhere to add points and refresh labels, and ReportScore passes a final total
 * to SkillzCrossPlatform.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Running totals for the local player (index 0) and the opponent (any other index); Update
    /// compares both against gameGoal every frame.
    /// </summary>
    public ObscuredInt playerScore;
    public ObscuredInt otherScore;
    public Text playerScoreText;
    public Text otherScoreText;
    public Text timeLeftText;

    public Text meRoundScoreText;
    public Text himRoundScoreText;

    
    public ObscuredInt roundsNum;
    
    /// <summary>
    /// Holds minutes until Start multiplies it by 60, then the remaining seconds; e.g. 5 becomes
    /// 300 and counts down to 0.
    /// </summary>
    public ObscuredFloat gameTime = 1;
    public ObscuredInt gameGoal = 150;
    
    /// <summary>
    /// fiveBonus becomes 5 once any single award exceeds 5, goal_CompleteBonus becomes 100 only
    /// when the local player reaches the goal, and deltaBonus keeps the last bonus given to the
    /// local player.
    /// </summary>
    public ObscuredInt fiveBonus = 0;
    public ObscuredInt goal_CompleteBonus = 0;
    public ObscuredInt deltaBonus = 0;

    /// <summary>
    /// Assigned in Awake, so the most recently woken GameManager is the one reachable here.
    /// </summary>
    public static GameManager instance;
    [NonSerialized] private GameController gc;
    /// <summary>
    /// Rounded time bonus from CalculateAllBonuses; zeroed when the opponent reaches the goal.
    /// </summary>
    public ObscuredInt lastTime;
    public ObscuredFloat timeBonus;

    public int currentRound;

    private ObscuredInt deltaBonusInd;
    private ObscuredInt fivesBonusInd;
    private ObscuredInt dominoePointsInd;
    /// <summary>
    /// Latched true when the match ends; it freezes the clock and keeps the end-of-match branches
    /// from running again.
    /// </summary>
    private bool timeFlag;
    private bool showTimeOne;
    private bool showTimeTwo;
    private bool showTimeThree;

    private Color orange = new Color(1f, 0.5f, 0f, 1f);
    public int win;

    public Text timeLeftObject;
    public Text gotoText;
    /// <summary>
    /// Start position of the warning label, cached in Awake so each warning animation can put the
    /// label back.
    /// </summary>
    public Vector3 timeleftPos;

    public Text currentRoundText;
    public Text roundsTotal;

    /// <summary>
    /// Static, so every instance shares it; Gameplay_UIManager locks its pause button once its
    /// press count equals this value.
    /// </summary>
    public static ObscuredInt pauseTimes = 2;

    public GameObject plusScore;
    public Transform plusParent;

    public RectTransform mainPlayer;
    public RectTransform topPlayer;

    /// <summary>
    /// Runs before Start, so gameTime still holds minutes at this point.
    /// </summary>
    private void Awake()
    {
        instance = this;
        gameGoal = GameController.gameGoal;
        gameTime = GameController.Time;
        roundsNum = GameController.Rounds;
        timeleftPos = timeLeftObject.GetComponent<RectTransform>().anchoredPosition;
    }


    void Start()
    {
        gameTime *= 60;
        playerScoreText.text = "Score: " + 0;
        otherScoreText.text = "Score: " + 0;
        // Mirrors the volume levels from SkillzCrossPlatform into PlayerPrefs under "MusicValue"
        // and "SoundValue".
        PlayerPrefs.SetFloat("MusicValue", SkillzCrossPlatform.getSkillzMusicVolume());
        PlayerPrefs.SetFloat("SoundValue", SkillzCrossPlatform.getSFXVolume());
    }
    // Update is called once per frame
    void Update()
    {
        // The label shows the value from before this frame's decrement.
        TimeSpan time = TimeSpan.FromSeconds(gameTime); //convert it to Time format
        // The clock stops once the match has ended or while Gameplay_UIManager reports paused.
        if (!timeFlag && !Gameplay_UIManager.instance.paused)
        {
            timeLeftText.text = time.ToString(@"mm\:ss");
            gameTime -= Time.deltaTime;
        }
        
        // Fires once thanks to its flag. The label shrinks to a tenth and flies to gotoText over
        // about 1.5 s, then the callback hides it and restores its cached position and unit scale
        // so the one-minute warning starts from the same place. Vibration happens only when the
        // "Haptics" pref is "ON".
        if (gameTime <= 120 && !showTimeTwo)
        {
            timeLeftText.DOColor(Color.yellow,1f);
            timeLeftObject.gameObject.SetActive(true);
            timeLeftObject.DOColor(Color.yellow, 0.7f);
            timeLeftObject.text = "02:00";
            DOTween.Sequence().Append(timeLeftObject.GetComponent<RectTransform>().DOScale(new Vector3(0.1f, 0.1f, 0.1f),1.5f))
                .Join(timeLeftObject.GetComponent<RectTransform>().DOAnchorPos(gotoText.GetComponent<RectTransform>().anchoredPosition, 1.6f)).AppendCallback(() =>
            {
                timeLeftObject.gameObject.SetActive(false);
                timeLeftObject.GetComponent<RectTransform>().anchoredPosition = timeleftPos;
                timeLeftObject.transform.localScale = Vector3.one;
            });
            if (PlayerPrefs.GetString("Haptics")=="ON")
            {
                Handheld.Vibrate();
            }
            showTimeTwo = true;
        }
        // Same sequence at one minute, in red; a clock that starts at 60 s or less triggers both
        // warnings on the first frame.
        if (gameTime <= 60 && !showTimeThree)
        {
            timeLeftText.DOColor(Color.red,1f);
            timeLeftObject.gameObject.SetActive(true);
            timeLeftObject.DOColor(Color.red, 0.7f);
            timeLeftObject.text = "01:00";
            DOTween.Sequence().Append(timeLeftObject.GetComponent<RectTransform>().DOScale(new Vector3(0.1f, 0.1f, 0.1f),1.5f))
                .Join(timeLeftObject.GetComponent<RectTransform>().DOAnchorPos(gotoText.GetComponent<RectTransform>().anchoredPosition, 1.7f)).AppendCallback(() =>
            {
                timeLeftObject.gameObject.SetActive(false);
                timeLeftObject.GetComponent<RectTransform>().anchoredPosition = timeleftPos;
                timeLeftObject.transform.localScale = Vector3.one;
            });
            if (PlayerPrefs.GetString("Haptics")=="ON")
            {
                Handheld.Vibrate();
            }
            showTimeThree = true;
        }
        
        // gameTime is clamped to 0 before CalculateAllBonuses runs, so a time-out always yields a
        // time bonus of 0, and win is set to 0.
        if (gameTime <= 0 && !timeFlag)
        {
            timeFlag = true;
            gameTime = 0;
            CalculateAllBonuses();
            win = 0;

            timeLeftObject.gameObject.SetActive(false);
            SceneManager.LoadSceneAsync(7, LoadSceneMode.Additive);
        }

        // Checked after the time-out branch, so if both hold in one frame, the timeFlag set above
        // skips this one. Reaching the goal sets win to 1 and the goal bonus to 100, and the time
        // bonus comes from the seconds still left.
        if (playerScore >= gameGoal && !timeFlag)
        {
            CalculateAllBonuses();
            timeFlag = true;
            win = 1;
            goal_CompleteBonus = 100;
            SceneManager.LoadSceneAsync(7, LoadSceneMode.Additive);
        }

        // Bonuses are computed and then zeroed, and win is left as it was.
        if (otherScore >= gameGoal && !timeFlag)
        {
            SceneManager.LoadSceneAsync(7, LoadSceneMode.Additive);
            CalculateAllBonuses();
            timeBonus = 0;
            goal_CompleteBonus = 0;
            lastTime = 0;
            timeFlag = true;
        }
    }

    /// <summary>
    /// UI entry point; it always reports through index 0.
    /// </summary>
    public void ResultPressed(int score)
    {
        ReportScore(0, score);
    }

    /// <summary>
    /// Both known indexes behave the same, any other index sends nothing, and nothing is sent
    /// unless a match is in progress.
    /// </summary>
    public void ReportScore(int indx ,int totalScore)
    {
        switch (indx)
        {
            case 0:
                if (SkillzCrossPlatform.IsMatchInProgress())
                {
                    SkillzCrossPlatform.ReportFinalScore(totalScore);
                }

                break;
            case 1:
                if (SkillzCrossPlatform.IsMatchInProgress())
                {
                    SkillzCrossPlatform.ReportFinalScore(totalScore);
                }

                break;
        }
    }
    
    public void NewRound()
    {

    }

    /// <summary>
    /// Adds an award to the local player (0) or the opponent (any other value), updates that side's
    /// labels and spawns a floating "+score" label.
    /// </summary>
    public void CalculateScore(int player , int score)
    {
        // Nothing here clears fiveBonus, so once any award exceeds 5 it stays at 5.
        if (score > 5)
        {
            fiveBonus = 5;
        }
        
        if (player == 0)
        {
            playerScore += score;
            playerScoreText.text = playerScore.ToString();

            GameObject plus;
            // Created at the world origin, then parented and its anchored position zeroed so it
            // starts at plusParent's anchor; the zero-duration DOScale snaps it to full size.
            plus = Instantiate(plusScore, Vector3.zero, Quaternion.identity);
            plus.transform.localScale = Vector3.zero;
            plus.transform.parent = plusParent;
            plus.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
            plus.transform.DOScale(Vector3.one, 0f);
            plus.GetComponent<Text>().text = "+"+score;
            // Drifts toward (-190,-371) while shrinking to a tenth over 1 s and is then destroyed;
            // the opponent's label heads to (-190,371) instead.
            DOTween.Sequence().Append(plus.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-190,-371),1f))
                .Join(plus.GetComponent<RectTransform>().DOScale(new Vector3(0.1f, 0.1f),1f)).AppendCallback(() =>
                {

                    Destroy(plus);
                });
            
            // The local total label shows a bare number, while the opponent's keeps the "Score: "
            // prefix.
            meRoundScoreText.text = playerScore + " Points";
            
            
        }
        else
        {
            otherScore += score;
            otherScoreText.text = "Score: " + otherScore;
            himRoundScoreText.text = otherScore + " Points";
            
            GameObject plus;
            plus = Instantiate(plusScore, Vector3.zero, Quaternion.identity);
            plus.transform.localScale = Vector3.zero;
            plus.transform.parent = plusParent;
            plus.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
            plus.transform.DOScale(Vector3.one, 0f);
            plus.GetComponent<Text>().text = "+"+score;
            DOTween.Sequence().Append(plus.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-190,371),1f))
                .Join(plus.GetComponent<RectTransform>().DOScale(new Vector3(0.1f, 0.1f),1f)).AppendCallback(() =>
                {

                    Destroy(plus);
                });
        }
    }

    /// <summary>
    /// Works like CalculateScore without the floating label; for the local player it also records
    /// the score in deltaBonus, overwriting the previous value.
    /// </summary>
    public void CalculateBonus(ObscuredInt player, ObscuredInt score)
    {

        if (player == 0)
        {
            deltaBonus = score;
            playerScore += score;
            playerScoreText.text = playerScore.ToString();
            meRoundScoreText.text = playerScore + " Points";

        }
        else
        {
            otherScore += score;
            otherScoreText.text = "Score: " + otherScore;
            himRoundScoreText.text = otherScore + " Points";
        }
        
    }

    /// <summary>
    /// Plays a click, then hands the restart to SceneManagerD's PlayGameController.NewGame.
    /// </summary>
    public void OnPlayAgain()
    {
        Debug.Log("New rounds");
        SoundsManager.instance.SoundOn(SoundsManager.SoundIngame.Click);
        SceneManagerD.instance.PlayGameController.NewGame();
    }

    /// <summary>
    /// Bonus is gameTime * 60 * 0.1; e.g. 30 s left gives 180.0 and lastTime 180, and 0 s gives 0.
    /// Convert.ToInt32 rounds to the nearest integer, with halves going to even.
    /// </summary>
    public void CalculateAllBonuses()
    {
        timeBonus = (gameTime * 60) * 0.1f;
        lastTime = Convert.ToInt32((float)timeBonus);
    }
}
