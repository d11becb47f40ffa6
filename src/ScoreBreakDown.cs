/*
 * Plays an animated summary at the end of a run each time the object is enabled. The score counts
 * up through distance and then kill points. Coins then count up through distance, kills, pickups
 * and the multiplier. Each step shows a label that slides down and fades. OnEnable resets colours,
 * text and positions, then BreakDownRoutine runs the score routine and the coin routine one after
 * the other. Every handle it starts goes into coroutines, so SkipBreakDown can stop them and jump
 * to the final totals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreBreakDown : MonoBehaviour
{
    [Tooltip("The amount of time to display text and animate score over")]
    [SerializeField] float displayTime = 3f;
    [SerializeField] float waitTime = 1f;
    [Tooltip("The amount text should move down")]
    [SerializeField] float textMoveUnit = 50f;
    [Tooltip("The time text should fade out over")]
    [SerializeField] float textFadeTime = 1f;
    public Text scoreBreakdown;
    public Text coinBreakdown;
    private ScoreManagerScript scoreManager;
    /// <summary>
    /// True only while BreakDownRoutine is between its start and its end, and SkipBreakDown checks
    /// it.
    /// </summary>
    private bool isRunning;
    private Coroutine coroutine;
    private DeathMenuScript deathMenu;

    /// <summary>
    /// Handles of the outer routine and of the score and coin routines, added across every run.
    /// </summary>
    List<Coroutine> coroutines = new List<Coroutine>();

    /// <summary>
    /// Parsed in InitBreakdown. If a parse fails, the existing colour stays.
    /// </summary>
    private string htmlValueYellowish = "#F8DE00FF";
    private string htmlValueFadingColorOption = "#6DC96BFF";
    [SerializeField] Color baseTextColor = Color.yellow;
    Color newCol;
    Color baseTextColorFadingOption = Color.yellow;
    /// <summary>
    /// Each label's position from the first time it faded, used to put it back.
    /// </summary>
    Dictionary<Text, Vector2> textStartPositions = new Dictionary<Text, Vector2>();
    void Start()
    {
        scoreManager = FindObjectOfType<ScoreManagerScript>();
        deathMenu = FindObjectOfType<DeathMenuScript>();
    }
    public void StartBreakDown() {
        coroutines.Add(StartCoroutine(BreakDownRoutine()));

    }

    IEnumerator BreakDownRoutine() {
        isRunning = true;
        yield return new WaitForEndOfFrame();
        // Yielding on the handle waits for that routine to finish, which keeps score and coins in
        // sequence.
        coroutine = StartCoroutine(ScoreBreakDownRoutine(displayTime, waitTime));
        coroutines.Add(coroutine);
        yield return coroutine;
        // Pauses between steps use real time, while the count-up loops advance by Time.deltaTime
        // and so follow timeScale.
        yield return new WaitForSecondsRealtime(waitTime);
        coroutine = StartCoroutine(CoinBreakDownRoutine(displayTime, waitTime));
        coroutines.Add(coroutine);
        yield return coroutine;
        isRunning = false;
    }

    void InitBreakdown() {
        if(ColorUtility.TryParseHtmlString(htmlValueYellowish, out newCol)){
            baseTextColor = newCol;
        }
        if (ColorUtility.TryParseHtmlString(htmlValueFadingColorOption, out newCol))
        {
            baseTextColorFadingOption = newCol;
        }
        scoreBreakdown.color = baseTextColor;
        coinBreakdown.color = baseTextColor;
        scoreBreakdown.text = "";
        coinBreakdown.text = "";
        foreach (var start in textStartPositions)
        {
            start.Key.rectTransform.position = start.Value;
        }
    }
    private void OnEnable()
    {
       InitBreakdown();
       StartBreakDown();     
    }
    IEnumerator ScoreBreakDownRoutine(float showTime = 3f, float waitTime = 3f) {
        float timer = 0;
        float currentScore = scoreManager.getDistanceDuringRun();
        scoreBreakdown.text = $"+{scoreManager.getDistanceDuringRun()} Distance pt";
        while(timer < showTime) {
            // Example: a distance of 300 with a showTime of 3 shows 150 at timer 1.5.
            deathMenu.score_txt.text = Mathf.Round(Mathf.Lerp(0, currentScore, timer/showTime)).ToString();
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // The loop stops before t reaches 1, so the exact value is written afterwards.
        deathMenu.score_txt.text = scoreManager.getDistanceDuringRun().ToString();

        yield return StartCoroutine(MoveDownAndFade(scoreBreakdown));
        scoreBreakdown.text = "";
        yield return new WaitForSecondsRealtime(waitTime);

        scoreBreakdown.color = baseTextColor;
        timer = 0;
        scoreBreakdown.text = $"+{scoreManager.GetKillPoints()} Kill pt";
        while (timer < showTime)
        {
            // Counts on from the distance. With a distance of 300 and 40 kill points it runs from
            // 300 to 340.
            deathMenu.score_txt.text = Mathf.Round(Mathf.Lerp(currentScore, currentScore+ scoreManager.GetKillPoints(), timer / showTime)).ToString();
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // The final figure comes from scoreCount, not from the sum used during the animation.
        deathMenu.score_txt.text = Mathf.Round(scoreManager.scoreCount).ToString();
        yield return StartCoroutine(MoveDownAndFade(scoreBreakdown));
        scoreBreakdown.text = "";
    }
    IEnumerator CoinBreakDownRoutine(float showTime = 3f, float waitTime = 3f)
    {
        float timer = 0;
        float baseAmount = 0;
        // One coin per 50 distance. Mathf.Round sends halves to the even number, so 275 gives 6
        // and 125 gives 2.
        float targetAmount = Mathf.Round(scoreManager.getDistanceDuringRun() / 50f);
        coinBreakdown.text = $"+{Mathf.Round(scoreManager.getDistanceDuringRun()/50f)} Distance";
        while (timer < showTime)
        {
            deathMenu.totalCoins_txt.text = Mathf.Round(Mathf.Lerp(baseAmount, targetAmount, timer / showTime)).ToString();
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        deathMenu.totalCoins_txt.text = targetAmount.ToString();
        // Each step starts counting from the previous step's total.
        baseAmount = targetAmount;
        yield return StartCoroutine(MoveDownAndFade(coinBreakdown));
        coinBreakdown.text = "";
        coinBreakdown.color = baseTextColor;
        yield return new WaitForSecondsRealtime(waitTime);

        // Two coins per kill.
        targetAmount = baseAmount + (scoreManager.getKillsDuringRun() * 2);
        coinBreakdown.text = $"+{scoreManager.getKillsDuringRun() * 2} Enemy Kill";
        timer = 0;
        while (timer < showTime)
        {
            deathMenu.totalCoins_txt.text = Mathf.Round(Mathf.Lerp(baseAmount, targetAmount, timer / showTime)).ToString();
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        deathMenu.totalCoins_txt.text = Mathf.Round(targetAmount).ToString();
        baseAmount = targetAmount;
        yield return StartCoroutine(MoveDownAndFade(coinBreakdown));
        coinBreakdown.text = "";
        coinBreakdown.color = baseTextColor;
        yield return new WaitForSecondsRealtime(waitTime);


        timer = 0;
        // Coins picked up during the run are added as they are.
        targetAmount = baseAmount + scoreManager.getCoinsDuringRun();
        coinBreakdown.text = $"+{scoreManager.getCoinsDuringRun()} Pick Up";
        while (timer < showTime)
        {
            deathMenu.totalCoins_txt.text = Mathf.Round(Mathf.Lerp(baseAmount, targetAmount, timer / showTime)).ToString();
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        deathMenu.totalCoins_txt.text = Mathf.Round(targetAmount).ToString();
       
        baseAmount = targetAmount;
        yield return StartCoroutine(MoveDownAndFade(coinBreakdown));
        coinBreakdown.text = "";
        coinBreakdown.color = baseTextColor;
        yield return new WaitForSecondsRealtime(waitTime);

        timer = 0;
        // The multiplier scales the running total. Example: 6 + 8 + 10 = 24 at ×1.5 gives 36.
        targetAmount = Mathf.Round(baseAmount * scoreManager.MoneyGainMultipler);
        coinBreakdown.text = $"x{scoreManager.MoneyGainMultipler} MultiplierPowerup";
        while (timer < showTime)
        {
            deathMenu.totalCoins_txt.text = Mathf.Round(Mathf.Lerp(baseAmount, targetAmount, timer / showTime)).ToString();
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // The last figure shown comes from getTotalEarnedCoins, not from targetAmount.
        deathMenu.totalCoins_txt.text = Mathf.Round(scoreManager.getTotalEarnedCoins()).ToString();
    
        yield return StartCoroutine(MoveDownAndFade(coinBreakdown));
        coinBreakdown.text = "";
        coinBreakdown.color = baseTextColor;
    }
    IEnumerator MoveDownAndFade(Text text) {
        // Every fade starts from the fading colour, whatever colour the label had before.
        text.color = baseTextColorFadingOption;
        float timer = 0;
        // The start is kept from the first fade: a fade stopped midway leaves the text lowered
        // until InitBreakdown puts it back.
        if (!textStartPositions.TryGetValue(text, out Vector2 basePos))
        {
            basePos = textStartPositions[text] = text.rectTransform.position;
        }
        while (timer < textFadeTime) {
            Color currentCol = text.color;
            text.rectTransform.position = Vector2.Lerp(basePos, basePos-new Vector2(0,textMoveUnit), timer/textFadeTime);
            // The current colour is reread each frame, so the fade compounds, and it is forced to
            // clear once the loop ends.
            text.color = Color.Lerp(currentCol, Color.clear, timer / textFadeTime);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        text.color = Color.clear;
        // The label returns to its start after fading, so the next step appears at the same place.
        text.rectTransform.position = basePos;
    }

    public void SkipBreakDown() {
        // A skip when no breakdown is running is ignored.
        if (!isRunning) return;
        foreach(Coroutine i in coroutines) {
            if (i != null) StopCoroutine(i);
        }
        scoreBreakdown.text = "";
        coinBreakdown.text = "";

        // Skipping writes the same final totals the animation would end on.
        deathMenu.score_txt.text = Mathf.Round(scoreManager.scoreCount).ToString();
        deathMenu.totalCoins_txt.text = Mathf.Round(scoreManager.getTotalEarnedCoins()).ToString();
    }

}
