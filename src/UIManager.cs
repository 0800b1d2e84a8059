/*
 * Switches between the title, continue, gameplay and game-over panels, and ActivateView leaves at
 * most one of them active. A view can be shown at once or after a delay through a coroutine. Game
 * over is staged through Invoke: an interstitial ad after one second, then the panel after one
 * more. It works as a singleton, and getInstance searches the scene when used before Awake has
 * run.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    private static UIManager _instance = null;
    public static UIManager getInstance
    {
        get
        {
            // The lazy lookup covers callers that run before this component's Awake.
            if (_instance == null)
            {
                _instance = FindObjectOfType<UIManager>();
            }
            return _instance;
        }
    }
    public GameObject title;
    public GameOverUI gameOver;
    public ContinueUI continueTimer;
    public GameplayUI gameplay;

    private void Awake()
    {
        _instance = this;

        // Every session starts on the title panel.
        ActivateView(UI.TITLE);
    }

    public void ActivateView(UI type)
    {
        // Cancels pending Invoke calls, such as the staged game-over chain, so switching views
        // within those two seconds stops the ad and the panel from appearing. Coroutines started
        // by ActivateViewWithDelay are not cancelled here.
        CancelInvoke();
        title.gameObject.SetActive(false);
        gameOver.gameObject.SetActive(false);
        continueTimer.gameObject.SetActive(false);
        gameplay.gameObject.SetActive(false);

        // UI values with no case here, such as SETTINGS or LEVELSELECTION, leave every panel
        // hidden.
        switch (type)
        {
            case UI.TITLE:
                title.gameObject.SetActive(true);
                break;

            case UI.GAMEOVER:
                // Game over comes in two steps: ShowInterstitialAd after 1 s, then
                // ActivateGameOverView 1 s later, about 2 s in all.
                Invoke("ShowInterstitialAd", 1f);
                break;

            case UI.CONTINUE:
                continueTimer.gameObject.SetActive(true);
                break;

            case UI.GAMEPLAY:
                Invoke("HideUICamera", 5f);
                gameplay.gameObject.SetActive(true);
                break;
        }
    }

    private void HideUICamera()
    {
    }

    private void ShowLevelCompletedAd()
    {
        Invoke("ShowLevelCompleteUI", 1f);
    }

    private void ShowLevelCompleteUI()
    {
    }

    private void ShowInterstitialAd()
    {
        AdsManager.getInstance.ShowGameOverInterstitial();
        Invoke("ActivateGameOverView", 1f);
    }

    private void ActivateGameOverView()
    {
        gameOver.gameObject.SetActive(true);
    }

    public void GotoPreviousUI(UI thizview)
    {
        // Back from the title quits the application, and back from level selection returns to the
        // title. Other views ignore it.
        switch (thizview)
        {
            case UI.TITLE:
                Application.Quit();
                break;

            case UI.LEVELSELECTION:
                ActivateView(UI.TITLE);
                break;
        }
    }

    public void ActivateViewWithDelay(UI view, float delay)
    {
        // The coroutine runs on this component, so it stops if this GameObject is deactivated
        // before the delay ends.
        StartCoroutine(ActivateViewCouroutine(view, delay));
    }

    private System.Collections.IEnumerator ActivateViewCouroutine(UI view, float delay)
    {
        yield return new WaitForSeconds(delay);

        ActivateView(view);
    }

    public void UpdateGameplayTimer(int seconds, int miliseconds)
    {
        string rem = string.Empty;
        if (seconds < 10)
        {
            rem = "0" + seconds + "'";
        }
        else
        {
            rem = seconds + "'";
        }

        if (miliseconds < 10)
        {
            rem = rem + "0" + miliseconds;
        }
        else
        {
            rem += miliseconds;
        }
    }
}
