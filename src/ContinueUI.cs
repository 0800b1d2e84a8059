/*
 * Runs the continue-offer panel. On enable it shows sprite 2 and counts down to 0 in two-second
 * steps, with a sound at each step. When the countdown ends without a rewarded video started, it
 * hides itself and asks for the game-over view. Tapping watch sets a flag that ends the countdown
 * quietly and requests a video. AdsManager's completion event resumes play through
 * TrainController.ContinueGame, and its cancel event restarts the countdown from 2. The handlers
 * are attached in OnEnable and detached in OnDisable, so only an active panel reacts to ad
 * results.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ContinueUI : MonoBehaviour
{
    public Image counter;
    public Sprite[] countSprites;
    /// <summary>
    /// Index into countSprites; it starts at 2, so countSprites needs at least three entries.
    /// </summary>
    private int currentCount = 2;
    private bool isWatchingVideo = false;

    private void OnEnable()
    {
        AdsManager.OnCompleteRewardVideo += OnCompleteRewardedVideo;
        AdsManager.OnCancelRewardVideo += OnCancelledRewardedVideo;

        isWatchingVideo = false;
        currentCount = 2;

        // Stops a countdown left over from an earlier activation so it cannot run alongside the
        // new one.
        StopAllCoroutines();
        StartCoroutine(UpdateCounter());

        counter.sprite = countSprites[currentCount];
    }

    private void OnDisable()
    {
        AdsManager.OnCompleteRewardVideo -= OnCompleteRewardedVideo;
        AdsManager.OnCancelRewardVideo -= OnCancelledRewardedVideo;
        CancelInvoke();
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private IEnumerator UpdateCounter()
    {
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.COUNTDOWN);
        yield return new WaitForSeconds(2f);
        // Timeline: sprite 2 for 2 s, sprite 1 for 2 s and sprite 0 for 2 s, then failure, about 6
        // s in all if no video is started.
        while (currentCount > 0 && !isWatchingVideo)
        {
            currentCount--;
            counter.sprite = countSprites[currentCount];
            AudioManager.getInstance.PlayEffect(SOUNDEFFECT.COUNTDOWN);
            yield return new WaitForSeconds(2f);
        }

        if (!isWatchingVideo)
        {
            OnFailedVideo();
        }
    }

    private void OnFailedVideo()
    {
        gameObject.SetActive(false);
        // The game-over view comes 1 s later, and UIManager then adds its own staged delays.
        UIManager.getInstance.ActivateViewWithDelay(UI.GAMEOVER, 1f);
    }

    public void OnWatchVide()
    {
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
        isWatchingVideo = true;
        AdsManager.getInstance.ShowRewardedVideo();
    }

    public void OnCompleteRewardedVideo()
    {
        gameObject.SetActive(false);
        UIManager.getInstance.ActivateView(UI.GAMEPLAY);
        TrainController.getInstance.ContinueGame();
    }

    private void OnCancelledRewardedVideo()
    {
        StopAllCoroutines();
        isWatchingVideo = false;
        currentCount = 2;
        StartCoroutine(UpdateCounter());
    }
}
