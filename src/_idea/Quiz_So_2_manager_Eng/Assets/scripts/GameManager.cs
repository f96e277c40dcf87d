/*
 * Switches between four UI panels (start, quiz, end, settings) by turning their game objects on
 * and off, and wires the buttons and sliders that change which one shows. Update re-picks the
 * panel every frame from two flags plus quiz.isComplete, so the button handlers only set those
 * flags and reset the quiz's bar and score. The panel Quiz chooses takes effect on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameManager : MonoBehaviour
{
    [Header("Canvases")]
    private Quiz quiz;
    private endScreen endScreen;
    public startScript startScript;
    private settingsScript settingsScript;

    [Header("Sliders")]
    [SerializeField] private Slider progSlider;
    [SerializeField] private Slider numSlider;
    [SerializeField] private Slider difficultySlider;

    [Header("Text")] 
    [SerializeField] private TextMeshProUGUI noTimerText;
    

    // States
    [Header("States")] 
    private bool isStartLoaded = true;

    private bool settings = false;

    void Awake()
    {
        // FindObjectOfType and GameObject.Find skip inactive objects, so every panel must still be
        // active when Awake runs, before Start hides the ones not in use.
        quiz = FindObjectOfType<Quiz>();
        endScreen = FindObjectOfType<endScreen>();
        startScript = FindObjectOfType<startScript>();
        settingsScript = FindObjectOfType<settingsScript>();
        noTimerText = GameObject.Find("timerButton").GetComponent<TextMeshProUGUI>();

    }

    void Start()
    {
        ShowStartScreen();
    }

    /// <summary>
    /// Precedence order: start screen, then end screen, then settings, then quiz. A stale flag
    /// higher in the list hides everything below it, which is why the handlers clear flags before
    /// switching.
    /// </summary>
    void Update()
    {
        if (isStartLoaded)
        {
            ShowStartScreen();
        }
        else if (quiz.isComplete)
        {
            ShowEndScreen();
        }
        else if (settings)
        {
            showSettingsScreen();
        }
        else
        {
            ShowQuiz();
        }
    }
    

    void ShowStartScreen()
    {
        startScript.gameObject.SetActive(true);
        quiz.gameObject.SetActive(false);
        endScreen.gameObject.SetActive(false);
        settingsScript.gameObject.SetActive(false);
    }

    void ShowQuiz()
    {
        startScript.gameObject.SetActive(false);
        endScreen.gameObject.SetActive(false);
        settingsScript.gameObject.SetActive(false);
        quiz.gameObject.SetActive(true);
    }

    void ShowEndScreen()
    {
        startScript.gameObject.SetActive(false);
        quiz.gameObject.SetActive(false);
        settingsScript.gameObject.SetActive(false);
        endScreen.gameObject.SetActive(true);
        // Runs every frame while the quiz is complete, so the score text is rebuilt from
        // ScoreKeeper each frame.
        endScreen.ShowFinalScore();
    }

    void showSettingsScreen()
    {
        startScript.gameObject.SetActive(false);
        endScreen.gameObject.SetActive(false);
        quiz.gameObject.SetActive(false);
        settingsScript.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clears isComplete and isStartLoaded so Update falls through to the quiz. The bar is set to 1
    /// and the score to 0 before the panel shows.
    /// </summary>
    public void OnReplayLevel()
    {
        quiz.isComplete = false;
        isStartLoaded = false;
        quiz.resetSlider();
        quiz.resetQuizScore();
        ShowQuiz();
    }

    public void OnReturnToMain()
    {
        isStartLoaded = true;
        quiz.isComplete = false;
        ShowStartScreen();
    }
    
    
    public void OnPressStart()
    {
        isStartLoaded = false;
        quiz.isComplete = false;
        quiz.resetSlider();
        quiz.resetQuizScore();
        ShowQuiz();
    }

    public void onPressExit()
    {
        Application.Quit();
    }

    public void onPressSettings()
    {
        // isStartLoaded must also be cleared, or Update's first branch would keep the start screen
        // up over settings.
        settings = true;
        isStartLoaded = false;
        showSettingsScreen();
    }

    public void OnSettingsReturnToMain()
    {
        // Clearing settings first matters: OnPressStart does not reset it, so a leftover true
        // would show settings instead of the quiz.
        settings = false;
        OnReturnToMain();
    }
    public void onChangeValue()
    {
        // Copies the chosen question count into progSlider's maximum and echoes it on the slider's
        // label. For example, a value of 10 sets maxValue to 10 and the label to "10".
        progSlider.maxValue = numSlider.value;
        TextMeshProUGUI numValueText  = numSlider.GetComponentInChildren<TextMeshProUGUI>();
        numValueText.text = progSlider.maxValue.ToString();
    }
    public void onChangeDiffValue()
    {
        TextMeshProUGUI numValueText  = difficultySlider.GetComponentInChildren<TextMeshProUGUI>();
        // Values below 3 show the number itself. For example, 2 shows "2", while 3 or more shows
        // the fixed Hebrew label instead.
        if (difficultySlider.value < 3)
        {
            numValueText.text = difficultySlider.value.ToString();
        }
        else
        {
            numValueText.text = "רמת מבחן";
        }
    }
}
