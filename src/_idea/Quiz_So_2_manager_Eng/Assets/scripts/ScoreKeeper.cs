using UnityEngine;
using UnityEngine.Diagnostics;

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

    public float  CalculateScore()
    {
        int perstContner = Mathf.RoundToInt(
            ((float)correctQuestions / (float)seenQuestions * 100)
        );
        int degree = calculateDeg(perstContner);
        double ansFix = 0;
        for (int i = 0; i < degree; i++)
        {
            ansFix = ansFix + ((perstContner % 10) * (System.Math.Pow(10, degree-1-i)));
            perstContner = perstContner / 10;
        }

        return (float)ansFix;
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
