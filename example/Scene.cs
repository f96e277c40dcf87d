// Plays Unity's part for the quiz: builds in code the scene the scripts expect, loads the question
// assets, runs frames at a fixed step, takes typed commands and prints what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Seconds each frame advances; wait 3.5 runs Math.Round(3.5 / 0.1) = 35 frames plus the one
    /// every command ends with, 3.6 s in all.
    /// </summary>
    public const float Step = 0.1f;
    public static readonly string Questions = Path.Combine(AppContext.BaseDirectory, "questions.txt");

    public static void Main(string[] args)
    {
        // The first argument, when given, replaces the default question file; the empty command
        // prints the opening screen after one frame.
        Load(args.Length > 0 ? args[0] : Questions);
        Console.WriteLine(Do(""));
        string command;
        while (Application.isPlaying && (command = Console.ReadLine()) != null)
        {
            Console.WriteLine(Do(command));
        }
    }

    public static void Load(string questionsFile)
    {
        // PlayerLoop.Load empties the object lists before calling Build, so every Load starts a
        // fresh scene, and the question file is read inside that call.
        PlayerLoop.Load(() => Build(LoadQuestions(questionsFile)));
    }

    // click NAME, set NAME VALUE or wait SECONDS; then one frame, and the screen.
    public static string Do(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // GameObject.Find matches only active objects, so naming a hidden or unknown object leaves
        // target null and the command just runs frames.
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        Button button = target?.GetComponent<Button>();
        Slider slider = target?.GetComponent<Slider>();
        // The last word is the number; when it does not parse, TryParse leaves 0, and the
        // invariant culture makes 3.5 parse whatever the machine's locale.
        float.TryParse(words.LastOrDefault(), NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
        string verb = words.FirstOrDefault();
        // A click on a button whose interactable is false is ignored, though the frame still runs.
        if (verb == "click" && button != null && button.interactable)
        {
            button.onClick.Invoke();
        }
        else if (verb == "set" && slider != null)
        {
            // Going through value clamps to the slider's range and fires onValueChanged only when
            // the value changes, so setting the current value again calls no handler.
            slider.value = number;
        }
        for (int frame = verb == "wait" ? (int)Math.Round(number / Step) : 0; frame > 0; frame--)
        {
            PlayerLoop.Frame(Step);
        }
        // Every command, known or not, ends with one frame so Start and Update see the change
        // before the screen is read.
        PlayerLoop.Frame(Step);
        return Screen();
    }

    private static string Screen()
    {
        string screen = "";
        // Roots, the canvases and managers, are left out; active children are listed in creation
        // order, one per line, e.g. answer1 [default] or Timer fill 0.76.
        foreach (GameObject shown in GameObject.Shown().Where(item => item.parent != null))
        {
            TextMeshProUGUI text = shown.GetComponent<TextMeshProUGUI>();
            Slider slider = shown.GetComponent<Slider>();
            Image image = shown.GetComponent<Image>();
            Button button = shown.GetComponent<Button>();
            screen += shown.name + (text != null ? ": " + text.text : "") + (slider != null ? " = " + slider.value : "")
                + (image?.sprite != null ? " [" + image.sprite.name + "]" : "")
                + (shown.GetComponent<Timer>() != null ? " fill " + image.fillAmount.ToString("0.00") : "")
                + (image != null && image.color == Color.grey ? " grey" : "")
                + (button != null && !button.interactable ? " disabled" : "") + "\n";
        }
        return screen;
    }

    private static List<QuestionSO> LoadQuestions(string questionsFile)
    {
        List<QuestionSO> questions = new List<QuestionSO>();
        // Blank lines are skipped; each other line splits on '|' into the question, four answers
        // and the correct index, so fewer than six fields throws IndexOutOfRangeException and a
        // non-numeric sixth field throws FormatException.
        foreach (string[] fields in File.ReadLines(questionsFile).Where(line => line.Trim() != "").Select(line => line.Split('|')))
        {
            QuestionSO question = ScriptableObject.CreateInstance<QuestionSO>();
            // QuestionSO keeps these in private fields with getters only, so they are written by
            // reflection.
            Set(question, "question", fields[0]);
            Set(question, "answers", fields.Skip(1).Take(4).Select(text =>
            {
                AnswerSO answer = ScriptableObject.CreateInstance<AnswerSO>();
                Set(answer, "answer", text);
                return answer;
            }).ToArray());
            Set(question, "correctAnswerIndex", int.Parse(fields[5]));
            questions.Add(question);
        }
        return questions;
    }

    // The scene, with the [SerializeField] fields set as Unity's scene loading sets them.
    private static void Build(List<QuestionSO> questions)
    {
        GameManager manager = Add<GameManager>("GameManager", null);
        Add<ScoreKeeper>("ScoreKeeper", null);
        // Declared before the start and replay buttons so their handlers can capture it; it is
        // assigned below, before any command can click them.
        Quiz quiz = null;

        startScript start = Add<startScript>("startCanvas", null);
        Set(start, "startButton", Button("startButton", start.gameObject, () =>
        {
            manager.OnPressStart();
            quiz.onStart();
        }));
        Set(start, "settingsButton", Button("settingsButton", start.gameObject, manager.onPressSettings));
        Set(start, "exitButton", Button("exitButton", start.gameObject, manager.onPressExit));

        GameObject settings = Add<settingsScript>("settingsCanvas", null).gameObject;
        timerSliderScript timerScript = settings.AddComponent<timerSliderScript>();
        // The question count bounds numSlider, so a file with fewer than five questions clamps the
        // starting 5 down to that count.
        Set(manager, "numSlider", Slider("numSlider", settings, 1, questions.Count, 5, manager.onChangeValue));
        Set(manager, "difficultySlider", Slider("difficultySlider", settings, 1, 3, 1, manager.onChangeDiffValue));
        Set(timerScript, "timerSlider", Slider("timerSlider", settings, 5, 60, 20, timerScript.onChangeValue));
        Add<TextMeshProUGUI>("timerButton", Button("noTimerToggle", settings, timerScript.onPressTimerButton).gameObject).text = "ללא טיימר";
        Button("backButton", settings, manager.OnSettingsReturnToMain);

        quiz = Add<Quiz>("quizCanvas", null);
        Set(quiz, "questions", questions);
        Set(quiz, "questionText", Add<TextMeshProUGUI>("questionText", quiz.gameObject));
        GameObject[] answers = new GameObject[4];
        for (int i = 0; i < answers.Length; i++)
        {
            // Each lambda needs its own copy; capturing the loop variable i would hand every
            // button the value 4 left after the loop.
            int index = i;
            answers[i] = Button("answer" + i, quiz.gameObject, () => quiz.onAnswerSelected(index)).gameObject;
            answers[i].AddComponent<Image>();
            Add<TextMeshProUGUI>("answer" + i + "Text", answers[i]);
        }
        Set(quiz, "answerButtons", answers);
        // Sprite names are what Screen prints in brackets, e.g. answer2 [correct].
        Set(quiz, "defaultAnswerSprite", new Sprite { name = "default" });
        Set(quiz, "correctAnswerSprite", new Sprite { name = "correct" });
        Set(quiz, "incorrectAnswerSprite", new Sprite { name = "incorrect" });
        Set(quiz, "scoreText", Add<TextMeshProUGUI>("scoreText", quiz.gameObject));
        // The Image lets Screen show the button's grey colour; the same button goes to
        // timerSliderScript at the end of Build.
        Button next = Button("nextButton", quiz.gameObject, quiz.onPressNextQuestion);
        next.gameObject.AddComponent<Image>();
        Set(quiz, "noTimerButton", next);
        // One slider, with no listener, no text child and range 0 to 5, is both the quiz's
        // progress bar and the manager's progSlider.
        Slider progress = Add<Slider>("progressBar", quiz.gameObject);
        progress.maxValue = 5;
        Set(quiz, "prograssBar", progress);
        Set(manager, "progSlider", progress);
        Add<Timer>("Timer", quiz.gameObject).gameObject.AddComponent<Image>();

        endScreen end = Add<endScreen>("endCanvas", null);
        Set(end, "finalScoreText", Add<TextMeshProUGUI>("finalScoreText", end.gameObject));
        Set(end, "replayButton", Button("replayButton", end.gameObject, () =>
        {
            manager.OnReplayLevel();
            quiz.onStart();
        }));
        Set(end, "returnToMenuButton", Button("menuButton", end.gameObject, manager.OnReturnToMain));

        Set(timerScript, "noTimerButton", next);
    }

    private static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return new GameObject(name, parent).AddComponent<T>();
    }

    private static Button Button(string name, GameObject parent, Action onClick)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Range is set before value and the listener is added last, so building clamps without calling
    /// onChange; the text child starts with the initial value.
    /// </summary>
    private static Slider Slider(string name, GameObject parent, float min, float max, float value, Action onChange)
    {
        Slider slider = Add<Slider>(name, parent);
        Add<TextMeshProUGUI>(name + "Text", slider.gameObject).text = value.ToString();
        slider.minValue = min;
        slider.maxValue = max;
        slider.value = value;
        slider.onValueChanged.AddListener(changed => onChange());
        return slider;
    }

    private static void Set(object target, string field, object value)
    {
        // A field name not found on the target's type makes GetField return null and this line
        // throw NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
