/*
 * Fills the end-screen text with the final percentage. Awake finds the ScoreKeeper, and
 * GameManager calls ShowFinalScore each frame while this panel is active, wrapping
 * CalculateScore's string in fixed text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class endScreen : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI finalScoreText;
    private ScoreKeeper scoreKeeper;
    [SerializeField]  private Button replayButton;
    [SerializeField]  private Button returnToMenuButton;

    void Awake()
    {
        scoreKeeper = FindObjectOfType<ScoreKeeper>();
    }
    
    public void ShowFinalScore()
    {
        finalScoreText.text =  "יפה מאוד!! לפי החישובים שלי אתה יודע לבנות %" + scoreKeeper.CalculateScore() + " מחשב!!";

    }
}
