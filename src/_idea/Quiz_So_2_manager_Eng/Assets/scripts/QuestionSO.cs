/*
 * Holds one question's text, its answer assets and the correct index in private serialized fields
 * that only getters read; GetAnswer returns the text of the AnswerSO at that index.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Quiz Question", fileName = "New Question")]
public class QuestionSO : ScriptableObject
{
    [TextArea(2,6)]
    [SerializeField] private string question = "שאלה";
    [SerializeField] private AnswerSO[] answers;
    [SerializeField] private int correctAnswerIndex;

    public string GetQuestion()
    {
        return question;
    }

    public string GetAnswer(int index)
    {
        return answers[index].GetAnswer();
    }

    public int GetCorrectAnswerIndex()
    {
        return correctAnswerIndex;
    }
}
