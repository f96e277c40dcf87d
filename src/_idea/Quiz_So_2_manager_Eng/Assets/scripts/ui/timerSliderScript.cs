/*
 * Lets the settings UI set the answer time from a slider or switch the timer off entirely. The
 * static timerOn flag tells Quiz to use manual advance instead. Switching off remembers the
 * current answer time and restores it when switched back on, and OnDisable greys the no-timer
 * button to show that state.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class timerSliderScript : MonoBehaviour
{
    private Timer timer;
    [SerializeField] private Slider timerSlider;
    private TextMeshProUGUI timerVal;
    public static bool timerOn = true;
    private float keepTimerVal;
    [Header("Button Colors")] 
    [SerializeField] private Button noTimerButton;
    public Color pressedColor = Color.grey;
    private Color originalColor  = Color.white;

    void Awake()
    {
        timer = FindObjectOfType<Timer>();
        timerVal = timerSlider.GetComponentInChildren<TextMeshProUGUI>();
            
    }


    /// <summary>
    /// The null check skips updates if no Timer was found in Awake. Otherwise the slider value
    /// becomes the answer time, and the label shows it.
    /// </summary>
    public void onChangeValue()
    {
        if (timer != null)
        {
            timer.setAnsewringTime(timerSlider.value);
            timerVal.text = timer.getAnsweringTime().ToString();
        }
    }

    /// <summary>
    /// Uses the Timer object's active state as the on/off toggle. Turning off stores the answer
    /// time in keepTimerVal, sets an infinite answer time so no countdown can expire, and hides the
    /// Timer.
    /// </summary>
    public void onPressTimerButton()
    {
        if (timer.gameObject.activeSelf)
        {
            keepTimerVal = timer.getAnsweringTime();
            timer.setAnsewringTime(float.PositiveInfinity);
            timer.gameObject.SetActive(false);
            timerVal.text = "∞";
            timerOn = false;
        }
        else
        {
            // Turning back on hides the manual next button and restores the stored time. For
            // example, 15 saved becomes 15 again and the label reads "15".
            noTimerButton.gameObject.SetActive(false);
            timer.gameObject.SetActive(true);
            timerOn = true;
            timer.setAnsewringTime(keepTimerVal);
            timerVal.text = timer.getAnsweringTime().ToString();
        }
    }
    
    /// <summary>
    /// Runs whenever this object is disabled, so the button colour reflects timerOn as it was at
    /// that moment: grey while the timer is off, white otherwise.
    /// </summary>
    public void OnDisable()
    {
        if (!timerOn)
        {
            noTimerButton.GetComponent<Image>().color = pressedColor;
        }
        else
        {
            noTimerButton.GetComponent<Image>().color = originalColor;
        }
    }
    
    
}
