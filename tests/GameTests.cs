/*
 * Plays the quiz through Scene.Do command strings and checks the text screen they return. Each
 * test calls Scene.Load first, which rebuilds the scene from scratch, and then keeps only the
 * latest screen in the screen field, from which Shown pulls one object's text. Questions reads the
 * same file keyed by question text, so Right finds the correct index for whichever question is
 * displayed.
 */
using Xunit;

// Plays the game through the example's scene and typed commands, as a player does.
public class GameTests
{
    /// <summary>
    /// A repeated question text makes ToDictionary throw while the class initialises, failing every
    /// test here.
    /// </summary>
    private static readonly Dictionary<string, string[]> Questions =
        File.ReadLines(Scene.Questions).Select(line => line.Split('|')).ToDictionary(fields => fields[0]);

    private string screen = "";

    private string Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            screen = Scene.Do(command);
        }
        return screen;
    }

    /// <summary>
    /// Matches name plus ': ', so answer0 does not match answer0Text; returns null when no such
    /// line is shown, and scoreText: score:0/0 gives score:0/0.
    /// </summary>
    private string Shown(string name)
    {
        return screen.Split('\n').Where(line => line.StartsWith(name + ": ")).Select(line => line[(name.Length + 2)..]).FirstOrDefault();
    }

    /// <summary>
    /// Valid only while a question is displayed; after an answer the text is a result message and
    /// the lookup throws KeyNotFoundException, so tests call it before clicking.
    /// </summary>
    private int Right() => int.Parse(Questions[Shown("questionText")][5]);

    private void Load() => Scene.Load(Scene.Questions);

    // A new game of that many questions and seconds a question.
    private void Start(int questions, int seconds)
    {
        Load();
        // The sliders can be found only once settingsButton has opened the settings, and
        // startButton only after backButton returns to the menu.
        Do("click settingsButton", "set numSlider " + questions, "set timerSlider " + seconds, "click backButton", "click startButton");
    }

    [Fact]
    public void LaunchShowsOnlyTheStartMenu()
    {
        Load();
        Assert.Equal("startButton\nsettingsButton\nexitButton\n", Do(""));
    }

    [Fact]
    public void StartShowsAQuestionFromTheQuestionAssets()
    {
        Start(5, 30);
        string[] question = Questions[Shown("questionText")];
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(question[i + 1], Shown("answer" + i + "Text"));
            Assert.Contains("answer" + i + " [default]\n", screen);
        }
        Assert.Equal("score:0/0", Shown("scoreText"));
        Assert.Contains("progressBar = 1\n", screen);
        Assert.DoesNotContain("startButton", screen);
    }

    [Fact]
    public void AnswerMarksRightAndWrong()
    {
        Start(5, 30);
        int right = Right();
        Do("click answer" + right);
        Assert.Equal("!tcerroC", Shown("questionText"));
        Assert.Contains("answer" + right + " [correct] disabled\n", screen);
        Assert.Equal("score:1/1", Shown("scoreText"));

        // 36 frames, 3.6 s; the assertions that follow expect the next question by then.
        Do("wait 3.5");
        right = Right();
        int wrong = (right + 1) % 4;
        Do("click answer" + wrong);
        Assert.Equal("!tcerrocnI", Shown("questionText"));
        Assert.Contains("answer" + wrong + " [incorrect] disabled\n", screen);
        Assert.Contains("answer" + right + " [correct] disabled\n", screen);
        Assert.Equal("score:1/2", Shown("scoreText"));
    }

    [Fact]
    public void TimerFillsDownRevealsAndLoadsTheNextQuestion()
    {
        Start(5, 5);
        string first = Shown("questionText");
        // 12 frames of 0.1 s have run since the start click (1 with the click, 10 + 1 with wait
        // 1), and the expected 0.76 equals 1 - 1.2 / 5.
        Assert.Contains("Timer fill 0.76\n", Do("wait 1"));

        Do("wait 5");
        Assert.Equal(first, Shown("questionText"));
        Assert.Equal("score:0/0", Shown("scoreText"));

        Do("wait 4");
        Assert.Contains("progressBar = 2\n", screen);
        Do("click answer" + Right(), "wait 3.5");
        Assert.Contains("progressBar = 3\n", screen);
        Assert.Equal("score:1/1", Shown("scoreText"));

        int right = Right();
        Do("wait 6");
        Assert.Equal("!tcerrocnI", Shown("questionText"));
        Assert.Contains("answer" + right + " [correct] disabled\n", screen);
        Assert.Equal("score:1/2", Shown("scoreText"));
    }

    // Answers each question right until the end screen; returns how many questions were shown.
    private int PlayToEnd(string next)
    {
        int shown = 0;
        // The cap of 20 rounds keeps a game that never reaches the end screen from looping
        // forever; each round expects the progress bar to equal the round number and the answers
        // back on the default sprite.
        while (shown < 20 && !screen.Contains("finalScoreText"))
        {
            shown++;
            Assert.Contains("progressBar = " + shown + "\n", screen);
            Assert.Contains("answer0 [default]\n", screen);
            Do("click answer" + Right());
            Assert.Equal("score:" + shown + "/" + shown, Shown("scoreText"));
            Do(next);
        }
        return shown;
    }

    [Fact]
    public void EveryGamePlaysTheChosenNumberOfQuestions()
    {
        Start(10, 30);
        Assert.Equal(10, PlayToEnd("wait 3.5"));
        Do("click replayButton");
        Assert.Equal(10, PlayToEnd("wait 3.5"));
        Do("click menuButton", "click settingsButton", "click noTimerToggle", "click backButton", "click startButton");
        Assert.Equal(10, PlayToEnd("click nextButton"));
        Do("click replayButton");
        Assert.Equal(10, PlayToEnd("click nextButton"));
        Do("click menuButton", "click settingsButton", "click noTimerToggle");
    }

    [Fact]
    public void FinalScoreKeepsTheZerosOfThePercentage()
    {
        // Each tuple is question count, right answers and the expected percentage with digits and
        // sign written reversed, so 1 of 10 gives %01 and 2 of 3, about 66.7, gives %76.
        foreach ((int questions, int right, string percent) in new[] { (5, 3, "%06"), (10, 1, "%01"), (1, 1, "%001"), (3, 1, "%33"), (3, 2, "%76"), (1, 0, "%0") })
        {
            Start(questions, 30);
            for (int i = 0; i < questions; i++)
            {
                // The first right questions get their correct answer, the rest the next index
                // round the four, each followed by the 3.6 s wait.
                Do("click answer" + (i < right ? Right() : (Right() + 1) % 4), "wait 3.5");
            }
            Assert.Equal("יפה מאוד!! לפי החישובים שלי אתה יודע לבנות " + percent + " מחשב!!", Shown("finalScoreText"));
        }
    }

    [Fact]
    public void SettingsShowTheirValuesAndReturnToTheMenu()
    {
        Load();
        Do("click settingsButton");
        Assert.Equal("5", Shown("numSliderText"));
        Do("set numSlider 7", "set difficultySlider 2", "set timerSlider 30");
        Assert.Equal("7", Shown("numSliderText"));
        Assert.Equal("2", Shown("difficultySliderText"));
        Assert.Equal("30", Shown("timerSliderText"));
        Do("set difficultySlider 3");
        Assert.Equal("רמת מבחן", Shown("difficultySliderText"));
        Assert.Equal("startButton\nsettingsButton\nexitButton\n", Do("click backButton"));
    }

    [Fact]
    public void NoTimerModeWaitsForTheNextButton()
    {
        Load();
        Do("click settingsButton", "set numSlider 2", "set timerSlider 30", "click noTimerToggle");
        Assert.Equal("∞", Shown("timerSliderText"));
        Do("click backButton", "click startButton", "click answer0");
        // This holds only because the settings canvas, whose noTimerToggle also contains Timer, is
        // hidden during the quiz.
        Assert.DoesNotContain("Timer", screen);
        Assert.Contains("nextButton grey\n", screen);
        Assert.Contains("nextButton grey\n", Do("wait 10"));
        Assert.Contains("progressBar = 1\n", screen);

        Do("click nextButton");
        Assert.Contains("progressBar = 2\n", screen);
        Assert.DoesNotContain("nextButton", screen);
        // Clicking noTimerToggle a second time turns the timer back on, shown by 30 and the Timer
        // fill line in the new game.
        Do("click answer0", "click nextButton", "click menuButton", "click settingsButton", "click noTimerToggle");
        Assert.Equal("30", Shown("timerSliderText"));
        Assert.Contains("Timer fill", Do("click backButton", "click startButton"));
    }

    [Fact]
    public void ExitEndsTheGame()
    {
        Load();
        Do("click exitButton");
        // isPlaying is cleared by Application.Quit and set back to true by the next Scene.Load.
        Assert.False(UnityEngine.Application.isPlaying);
    }
}
