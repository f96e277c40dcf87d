/*
 * ScriptableObject asset holding one editable answer string, created from the asset menu and read
 * back through GetAnswer.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Quiz Answers", fileName = "New Answers") ]
public class AnswerSO : ScriptableObject
{
    [TextArea(2,6)]
    [SerializeField] private string answer = "תשובה";
    public string GetAnswer()
    {
        return answer;
    }
}
