/*
 * Title screen. On enable it asks AdsManager for a cross-promotional interstitial, and the Escape
 * key goes to UIManager's back handling. Its buttons start a run, open settings, or open external
 * pages, and Play switches to gameplay and resets the train after the same half-second delay.
 */
using UnityEngine;

public class TitleUI : MonoBehaviour
{
    /// <summary>
    /// Left at its default value, UI.TITLE, Escape makes GotoPreviousUI quit the application.
    /// </summary>
    [HideInInspector] public UI type;

    private void OnEnable()
    {
        AdsManager.getInstance.ShowCrosspromotionalInterstitial();
    }

    private void Awake()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBack(type);
        }
    }

    public void OnBack(UI thizview)
    {
        UIManager.getInstance.GotoPreviousUI(thizview);
    }

    public void OnClickPlay()
    {
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
        UIManager.getInstance.ActivateViewWithDelay(UI.GAMEPLAY, .5f);
        // Called by method name, so this string must match ResetTrain. The 0.5 s matches the view
        // delay, so the reset happens as gameplay appears.
        Invoke("ResetTrain", .5f);
    }

    private void ResetTrain()
    {
        TrainController.getInstance.ResetTrainPosition();
    }

    public void OnClickSettings()
    {
        UIManager.getInstance.ActivateViewWithDelay(UI.SETTINGS, .5f);
    }

    public void OnClickPrivacyPolicy()
    {
        Application.OpenURL("http://studio.example/privacy-policy.html");
    }

    public void OnClickMoreGames()
    {
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
        // The tap sound plays first, and the store page opens half a second later.
        Invoke("ShowMoreGames", .5f);
    }

    private void ShowMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Developer");
    }
}
