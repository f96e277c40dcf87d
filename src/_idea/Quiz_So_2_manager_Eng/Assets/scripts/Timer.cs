/*
 * Drives a two-phase countdown shown as an Image fill: an answering phase of answeringTime
 * seconds, then a reveal phase of showCorrectAnswerTime seconds. Phase and countdown live in
 * static fields so Quiz can read and set them without a reference. The end of answering sets
 * outOfTime, and the end of the reveal sets loadNextQuestion for Quiz to act on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    
    public static float showCorrectAnswerTime = 3f;
    public float answeringTime = 20f;
    public static bool isAnsweringQuestion = true;
    public static bool outOfTime = false;
    public static float timerValue = 20f;
    private float fillFraction = 0f;
    public static bool loadNextQuestion;



    void Update()
    {
        updateTimer();
    }

    private void updateTimer()
    {
        Image timerImage = GetComponentInChildren<Image>();
        // Time is subtracted every frame, even while the object is active but the phase has just
        // flipped, so timerValue is always the remaining seconds of the current phase.
        timerValue -= Time.deltaTime;

        if (isAnsweringQuestion)
        {
            if (timerValue > 0)
            {
                // Fill runs from 1 down to 0. For example, 10 s left of 20 gives 0.5.
                fillFraction = timerValue / answeringTime;
                timerImage.fillAmount = fillFraction;
            }
            else
            {
                // Switches to the reveal phase, restarts the clock at showCorrectAnswerTime and
                // raises outOfTime for Quiz.
                isAnsweringQuestion = false;
                outOfTime = true;
                timerValue = showCorrectAnswerTime;
            }
        }
        else
        {
            if (timerValue > 0)
            {

                fillFraction = timerValue / showCorrectAnswerTime;
                timerImage.fillAmount = fillFraction;
                // outOfTime stays true for only the first reveal frame that still has time left.
                // Quiz must see it in that window.
                outOfTime = false;
            }
            else
            {
                // The reveal is over: restart the answering clock and ask Quiz to load the next
                // question.
                timerValue = answeringTime;
                isAnsweringQuestion = true;
                loadNextQuestion = true;
            }
        }
    }

    /// <summary>
    /// Also restarts the current countdown at the new length, not just future phases.
    /// </summary>
    public void setAnsewringTime(float time)
    {
        answeringTime = time;
        timerValue = time;
    }

    public float getAnsweringTime()
    {
        return answeringTime;
    }
}
