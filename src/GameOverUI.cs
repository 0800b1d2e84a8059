/*
 * Game-over panel. On enable it plays the failure sound, saves the TrainController score as the
 * new high score when it beats the stored one, and shows both values. Its buttons restart a run or
 * go back to the title with the train in free-run mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour
{
    public Text stats;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnEnable()
    {
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.FAILED);
        // The PlayerPrefs key "highscore" holds the best score, and 0 is used when nothing has
        // been saved. For example, with 120 saved and a score of 150, 150 is stored and shown.
        int highScore = PlayerPrefs.GetInt("highscore", 0);
        if (TrainController.getInstance.score > highScore)
        {
            PlayerPrefs.SetInt("highscore", TrainController.getInstance.score);
            highScore = TrainController.getInstance.score;
        }

        stats.text = "Score : " + TrainController.getInstance.score + "\n High Score : " + highScore;
    }

    public void OnClickRestart()
    {
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
        gameObject.SetActive(false);
        UIManager.getInstance.ActivateView(UI.GAMEPLAY);
        TrainController.getInstance.ResetTrainPosition();
    }

    public void OnClickHome()
    {
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
        UIManager.getInstance.ActivateViewWithDelay(UI.TITLE, .5f);

        // The title appears after 0.5 s, but the train is reset and set rolling right away, so it
        // is already moving when the title shows.
        TrainController.getInstance.FreeRun();
    }

    public void InitializeGameOver(int time, int remaingtime)
    {
        stats.text = "Time : " + time + "\n Remaining Time : " + remaingtime;
    }
}
