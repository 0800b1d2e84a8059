/*
 * In-game HUD. The speed slider sets TrainController.Speed, the direction slider sets
 * TrainController.currentDirection, and buttons switch cameras or play the horn sound. Every frame
 * the speed handle sprite shows whether the slider is above 25. The left and right indicators are
 * cleared on enable and on each direction change, and TrainController lights them when a turn is
 * requested.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayUI : MonoBehaviour
{
    public GameObject leftIndicator;
    public GameObject rightIndicator;

    /// <summary>
    /// Elapsed time in whole seconds, formatted by GetCurrentTimeString.
    /// </summary>
    public int currentTime;

    public Text score;
    public Image speedHandle;

    public Slider speedSlider;
    public Slider directionSlider;

    public Sprite speedHandleDownState;
    public Sprite speedHandleUpState;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // The slider value 25 is the point where the handle switches between its up and down
        // sprites.
        if (speedSlider.value > 25)
        {
            speedHandle.sprite = speedHandleUpState;
        }
        else
        {
            speedHandle.sprite = speedHandleDownState;
        }
    }

    private void OnEnable()
    {
        leftIndicator.SetActive(false);
        rightIndicator.SetActive(false);
    }

    public void UpdateMagazine(int shootablebulelts)
    {
    }

    public string GetCurrentTimeString()
    {
        // currentTime / 60 is integer division, so the floor is already taken. For example, 125
        // gives minutes 2 and seconds 5, shown as "02 05".
        float minutes = Mathf.Floor(currentTime / 60);
        float seconds = Mathf.RoundToInt(currentTime % 60);
        string minutesText = string.Empty;
        string secondsText = string.Empty;
        // Single digits get a leading zero, and minutes and seconds are separated by a space, not
        // a colon.
        if (minutes < 10)
        {
            minutesText = "0" + minutes.ToString();
        }
        else
        {
            minutesText = minutes.ToString();
        }

        if (seconds < 10)
        {
            secondsText = "0" + Mathf.RoundToInt(seconds).ToString();
        }
        else
        {
            secondsText = seconds.ToString();
        }

        return minutesText + " " + secondsText;
    }

    public void OnChangeTrainSpeed()
    {
        // Sets only the target speed; TrainController.Update eases the actual speed toward it.
        TrainController.getInstance.Speed = speedSlider.value;
    }

    public void OnChangeDirection()
    {
        leftIndicator.gameObject.SetActive(false);
        rightIndicator.gameObject.SetActive(false);
        // The slider should rest on -1, 0 or 1: 0 means straight, 1 left and -1 right. Any other
        // value leaves the direction unchanged but still hides both indicators.
        if (Mathf.Approximately(directionSlider.value, 0))
        {
            TrainController.getInstance.currentDirection = DIRECTION.STRAIGHT;
        }
        else if (Mathf.Approximately(directionSlider.value, 1.0f))
        {
            TrainController.getInstance.currentDirection = DIRECTION.LEFT;
        }
        else if (Mathf.Approximately(directionSlider.value, -1.0f))
        {
            TrainController.getInstance.currentDirection = DIRECTION.RIGHT;
        }
    }

    public void OnToggleCamera()
    {
        TrainController.getInstance.ToggleTrainCameras();
    }

    public void OnPlayHorn()
    {
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.VICTORY);
    }
}
