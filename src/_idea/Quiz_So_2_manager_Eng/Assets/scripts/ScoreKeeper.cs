/*
 * Counts questions seen and answered correctly for the current round and turns them into a
 * whole-number percentage string for the end screen. Quiz raises both counters as answers land or
 * time runs out, and resetScore zeroes them when a round restarts.
 */
using UnityEngine;

public class ScoreKeeper : MonoBehaviour
{
    private int correctQuestions = 0;
    private int seenQuestions = 0;

    public int getCorrectQuestions()
    {
        return correctQuestions;
    }

    public int getSeenQuestions()
    {
        return seenQuestions;
    }

    public void incCorrectQuestions()
    {
        correctQuestions++;
    }

    public void incSeenQuestions()
    {
        seenQuestions++;
    }

    public void resetScore()
    {
        correctQuestions = 0;
        seenQuestions = 0;
    }

    public string  CalculateScore()
    {
        // Whole percentage, rounded. For example, 7 correct of 8 seen gives 87.5, which rounds to
        // 88.
        int perstContner = Mathf.RoundToInt((float)correctQuestions / seenQuestions * 100);
        // calculateDeg counts decimal digits and returns 0 for 0, so Max ensures one pass and a 0%
        // score yields "0" rather than an empty string.
        int degree = System.Math.Max(1, calculateDeg(perstContner));
        string ansFix = "";
        for (int i = 0; i < degree; i++)
        {
            ansFix = ansFix + (perstContner % 10);
            perstContner = perstContner / 10;
        }

        return ansFix;
    }

    private int calculateDeg(int num)
    {
        int deg = 0;
        while (num != 0)
        {
            num = num / 10;
            deg++;
        }

        return deg;
    }
    
}
