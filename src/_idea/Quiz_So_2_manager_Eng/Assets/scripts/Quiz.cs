/*
 * Runs one quiz round: draws questions at random without repeats, fills the answer buttons, scores
 * clicks through ScoreKeeper and recolours the buttons. It shares static flags with Timer
 * (loadNextQuestion, isAnsweringQuestion, outOfTime, timerValue) and reads
 * timerSliderScript.timerOn. Timer's countdown ends each phase, and Update reacts by loading the
 * next question or revealing the answer. With the timer switched off, noTimerEngine shows a manual
 * next button instead, and onPressNextQuestion sets the same flags Timer would. The round ends by
 * setting isComplete when the progress bar reaches its maximum or the seen count equals it, which
 * GameManager polls.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;

public class Quiz : MonoBehaviour
{
    [Header("questions")]
    [SerializeField] private List<QuestionSO> questions = new List<QuestionSO>();
    [SerializeField] private TextMeshProUGUI questionText;
    private List<QuestionSO> remainingQuestions;
    private QuestionSO currentQuestion;

    [Header("answers")] [SerializeField] private GameObject[] answerButtons;

    [SerializeField] private Sprite defaultAnswerSprite;
    [SerializeField] private Sprite correctAnswerSprite;
    [SerializeField] private Sprite incorrectAnswerSprite;

    [Header("scoring")] 
    [SerializeField]  private TextMeshProUGUI scoreText;
    [SerializeField]  private Button noTimerButton;
    private ScoreKeeper scoreKeeper;
    
    [Header("Prograss Bar")]
    [SerializeField] private Slider prograssBar; 
    
    private Timer timer;

    public bool isComplete;
    public bool noAutoAnswer;

    void Awake()
    {
        // A copy, so drawn questions are removed from remainingQuestions while the serialized list
        // stays whole for a later restart.
        remainingQuestions = new List<QuestionSO>(questions);
        
        scoreKeeper = FindObjectOfType<ScoreKeeper>();
        if (prograssBar == null)
        {
            prograssBar = FindObjectOfType<Slider>();
        }
        timer = FindAnyObjectByType<Timer>();
        
        // The bar starts at 0 and getNextQuestion raises it to 1, so its value counts questions
        // shown. The Timer flags are set to the answering phase with no pending load.
        prograssBar.value = 0;
        noAutoAnswer = true;
        Timer.loadNextQuestion = false;
        Timer.isAnsweringQuestion = true;
        if (remainingQuestions.Count > 0)
        {
            getNextQuestion();
        }
        else
        {
            Debug.LogWarning("No questions available at the start.");
        }

    }

    void Update()
    {
        if (Timer.loadNextQuestion)
        {
            // The check comes before loading, so with maxValue 5 the round completes when a sixth
            // load is requested after question 5. loadNextQuestion stays true here, so this branch
            // repeats each frame.
            if (prograssBar.value == prograssBar.maxValue) {
                isComplete = true;
                return;
            }
            getNextQuestion();
            Timer.loadNextQuestion = false;
        }
        else if (!Timer.isAnsweringQuestion && Timer.outOfTime && !noAutoAnswer)
        {
            // Time ran out with no click. Buttons lock, the question counts as seen but not
            // correct, and only the right answer is highlighted. noAutoAnswer keeps this from
            // firing before the first click since Awake.
            setButtonState(false);
            scoreKeeper.incSeenQuestions();
            showCorrectAnswer();
        }
        
        noTimerEngine();

        scoreText.text = "score:" + scoreKeeper.getCorrectQuestions().ToString() + "/" + scoreKeeper.getSeenQuestions().ToString();

    }

    /// <summary>
    /// Only acts when the timer is switched off and the question has been answered. Then it either
    /// ends the round once seen equals the bar maximum or locks the buttons and shows noTimerButton
    /// for manual advance.
    /// </summary>
    private void noTimerEngine()
    {
        if (!timerSliderScript.timerOn)
        {
            if (!Timer.isAnsweringQuestion)
            {
                if (scoreKeeper.getSeenQuestions() == prograssBar.maxValue)
                {
                    isComplete = true;
                    return;
                }
                
                Debug.Log("here");
                setButtonState(false);
                noTimerButton.gameObject.SetActive(true);
                scoreText.text = "score:" + scoreKeeper.getCorrectQuestions().ToString() + "/" + scoreKeeper.getSeenQuestions().ToString();
            }
        }
    }

    private void getNextQuestion()
    {
        if (remainingQuestions.Count == 0)
        {
            Debug.Log("No more questions available.");
            return; 
        }
        setDefaultButtonSprite();
        setButtonState(true);
        noTimerButton.gameObject.SetActive(false);

        // Random.Range with int arguments excludes the upper bound, so the index is 0 to Count-1.
        // Removing the pick afterwards means no question repeats within a round.
        int randomIndex = Random.Range(0, remainingQuestions.Count);
        currentQuestion = remainingQuestions[randomIndex];

        displayQuestion(currentQuestion);

        remainingQuestions.RemoveAt(randomIndex);
        prograssBar.value++;

    }

    private void setDefaultButtonSprite()
    {
        foreach (GameObject button in answerButtons)
        {
            Image buttonImage =  button.GetComponent<Image>();
            buttonImage.sprite = defaultAnswerSprite;
        }
    }

    /// <summary>
    /// index is the button position. A right answer gets the correct sprite and a score point, and
    /// a wrong one goes through showCorrectAnswer(index).
    /// </summary>
    public void onAnswerSelected(int index)
    {
        if (index == currentQuestion.GetCorrectAnswerIndex())
        {
            questionText.text = "!tcerroC";
            answerButtons[index].GetComponent<Image>().sprite = correctAnswerSprite;
            scoreKeeper.incCorrectQuestions();

        }
        else
        {
            showCorrectAnswer(index);
        }
        // Forces Timer straight into its reveal phase with a fresh showCorrectAnswerTime, so the
        // answer shows for that long before Timer sets loadNextQuestion.
        Timer.timerValue = Timer.showCorrectAnswerTime;
        Timer.isAnsweringQuestion = false;
        setButtonState(false);
        // From here on, running out of time will auto-reveal the answer in Update.
        noAutoAnswer = false;
        scoreKeeper.incSeenQuestions();
        scoreText.text = "score:" + scoreKeeper.getCorrectQuestions().ToString() + "/" + scoreKeeper.getSeenQuestions().ToString();

    }

    /// <summary>
    /// Marks the picked button wrong, then the correct one right. The order means the correct
    /// sprite wins if both indexes match.
    /// </summary>
    private void showCorrectAnswer(int index)
    {
        questionText.text = "!tcerrocnI";
        answerButtons[index].GetComponent<Image>().sprite = incorrectAnswerSprite;
        answerButtons[currentQuestion.GetCorrectAnswerIndex()].GetComponent<Image>().sprite = correctAnswerSprite;
    }

    private void showCorrectAnswer()
    {
        questionText.text = "!tcerrocnI";
        answerButtons[currentQuestion.GetCorrectAnswerIndex()].GetComponent<Image>().sprite = correctAnswerSprite;
    }
    /// <summary>
    /// Button i gets answer i, so the button order must match the question's answer indexes and
    /// GetCorrectAnswerIndex.
    /// </summary>
    private void displayQuestion(QuestionSO question)
    {
        questionText.text = question.GetQuestion();

        for (int i = 0; i < answerButtons.Length; i++)
        {
            TextMeshProUGUI answerText =  answerButtons[i].GetComponentInChildren<TextMeshProUGUI>();
            answerText.text = question.GetAnswer(i);
        }
    }

    private void setButtonState(bool state)
    {
        foreach (GameObject button in answerButtons)
        {
            button.GetComponent<Button>().interactable =  state;
        }
    }

    /// <summary>
    /// Set to 1, not 0, because this is called just before ShowQuiz with the current question
    /// already on screen.
    /// </summary>
    public void resetSlider()
    {
        prograssBar.value = 1;
    }
    public void resetQuizScore()
    {
        scoreKeeper.resetScore();
    }

    public void onPressNextQuestion()
    {
        Timer.loadNextQuestion = true;
        Timer.isAnsweringQuestion = true;
    }
    /// <summary>
    /// Re-runs Awake to restart: it refills the pool from the full list, puts the bar back to 0 and
    /// draws a fresh first question, which sets the bar to 1.
    /// </summary>
    public void onStart()
    {
        Awake();
    }
}
