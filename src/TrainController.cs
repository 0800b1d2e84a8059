/*
 * Drives the train along splines. Every car, and the optional camera, is a SplineFollow, and this
 * class keeps their speed, spline and offsets in step. Update eases the actual speed toward the
 * target set by the slider, passes it to all followers, sets engine sound and steam, and adds the
 * truncated speed to the score once per second during a run. ResetTrainPosition, ContinueGame and
 * FreeRun put every follower back on startPath at the saved start offset. One instance is
 * published in Awake and reached through getInstance.
 */
using Battlehub.SplineEditor;
using UnityEngine;

public class TrainController : MonoBehaviour
{
    /// <summary>
    /// Set only in Awake, so getInstance returns null until this component has woken.
    /// </summary>
    private static TrainController _instance = null;
    public static TrainController getInstance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// True while no run is active. Scoring pauses, and ChangeTrainDirection sets it when called
    /// with no pending quest.
    /// </summary>
    public bool isGameover = true;
    public AudioClip trainSlow;
    public AudioClip trainFast;
    public AudioSource engineAS;

    public GameObject[] cameras;
    public int currentCamera;

    /// <summary>
    /// Target speed set from the HUD slider; currentSpeed follows it gradually.
    /// </summary>
    public float Speed = 1f;
    /// <summary>
    /// Rate of the ease in Update, per second of frame time: higher values reach Speed sooner.
    /// </summary>
    public float Acceleration = 1.0f;
    public int score;
    public DIRECTION currentDirection;

    public ParticleSystem engineSteam;

    private bool isChangingDirection = false;
    /// <summary>
    /// Offset of the lead car on its spline; car i sits compartmentOffset * i behind it.
    /// </summary>
    public float initialOffset;
    public float compartmentOffset;
    public SplineBase path; // Train's initial path
    private float m_prevSpeed;
    public SplineFollow Cam;
    public SplineFollow[] m_follow;
    private SplineBase previousPath;

    private float currentSpeed;
    public SplineBase startPath;
    /// <summary>
    /// Copy of the inspector initialOffset taken in Awake, used to restore the lead offset after
    /// route switches change it.
    /// </summary>
    private float startOffset;

    public bool hasNewDirectionQuest;

    private float scoreTimer;
    private bool isFast = false;
    private bool isSlow = false;

    private void Awake()
    {
        _instance = this;
        startOffset = initialOffset;
    }

    // Use this for initialization
    private void Start()
    {
        currentSpeed = 0;
        SetPath(path);
    }

    // Update is called once per frame
    private void Update()
    {
        // Exponential ease. With currentSpeed 0, Speed 30, deltaTime 0.02 and Acceleration 1, the
        // first step is 30 * 0.02 = 0.6, and each later frame closes 2% of the gap that remains.
        if (!Mathf.Approximately(currentSpeed, Speed))
        {
            currentSpeed = Mathf.Lerp(currentSpeed, Speed, Time.deltaTime * Acceleration);
            SetSpeed(currentSpeed);

            // A new value in the path field reaches the followers only while the speed is still
            // changing.
            if (previousPath != path)
            {
                SetPath(path);
            }
        }

        // The timer keeps growing while the game is over and is reset only by a scoring tick or
        // ResetTrainPosition. After ContinueGame the first point can therefore come on the very
        // next frame.
        scoreTimer += Time.deltaTime;
        if (scoreTimer >= 1f)
        {
            if (!isGameover)
            {
                scoreTimer = 0;
                // Example: at currentSpeed 24.7, a one-second tick adds 24.
                score += (int)currentSpeed;
                UIManager.getInstance.gameplay.score.text = "Score \n" + score;
            }
        }
    }

    private void SetSpeed(float newspeed)
    {
        for (int i = 0; i < m_follow.Length; ++i)
        {
            SplineFollow follow = m_follow[i];
            follow.Speed = newspeed;
        }
        if (Cam != null)
        {
            Cam.Speed = newspeed;
        }

        // Below 3 the engine is muted and steam stops, so a nearly stopped train is silent.
        if (currentSpeed < 3.0f)
        {
            engineAS.volume = 0f;
            engineSteam.Stop();
        }
        else
        {
            engineAS.volume = 0.5f;

            engineSteam.Play();
        }

        // The isSlow and isFast flags swap the clip only when the speed crosses 20, not on every
        // call. Play restarts the source whenever it is not playing.
        if (currentSpeed < 20f)
        {
            if (!isSlow)
            {
                isSlow = true;
                isFast = false;
                engineAS.clip = trainSlow;
            }
            if (!engineAS.isPlaying)
            {
                engineAS.Play();
            }
        }
        else
        {
            if (!isFast)
            {
                isFast = true;
                isSlow = false;
                engineAS.clip = trainFast;
            }
            if (!engineAS.isPlaying)
            {
                engineAS.Play();
            }
        }
        m_prevSpeed = newspeed;
    }

    /// <summary>
    /// Example: initialOffset 10 and compartmentOffset 2 put cars 0, 1 and 2 at offsets 10, 8 and
    /// 6, with the camera at 10.
    /// </summary>
    public void SetPath(SplineBase path)
    {
        for (int i = 0; i < m_follow.Length; ++i)
        {
            SplineFollow follow = m_follow[i];
            follow.Offset = initialOffset - compartmentOffset * i;
            follow.Spline = path;
        }

        if (Cam != null)
        {
            Cam.Spline = path;
            Cam.Offset = initialOffset;
        }

        previousPath = path;
    }

    /// <summary>
    /// Works like ResetTrainPosition but keeps score and scoreTimer, so a continued run keeps its
    /// score. Only currentSpeed and the HUD sliders go back to 0, and Speed keeps its value.
    /// </summary>
    public void ContinueGame()
    {
        UIManager.getInstance.gameplay.directionSlider.value = 0;

        ResetTrainCamera();
        isGameover = false;
        UIManager.getInstance.gameplay.speedSlider.value = 0;
        currentSpeed = 0;
        initialOffset = startOffset;
        for (int i = 0; i < m_follow.Length; ++i)
        {
            SplineFollow follow = m_follow[i];
            follow.Offset = initialOffset - compartmentOffset * i;
            follow.UpdatePath(startPath, follow.Offset, true);
            follow.Speed = currentSpeed;
        }

        if (Cam != null)
        {
            Cam.Spline = startPath;
            Cam.Offset = startOffset;
            Cam.Speed = currentSpeed;
        }

        previousPath = startPath;
        isChangingDirection = false;
    }

    public void ResetTrainPosition()
    {
        UIManager.getInstance.gameplay.directionSlider.value = 0;

        ResetTrainCamera();
        isGameover = false;
        score = 0;
        scoreTimer = 0;
        UIManager.getInstance.gameplay.speedSlider.value = 0;
        currentSpeed = 0;
        initialOffset = startOffset;
        for (int i = 0; i < m_follow.Length; ++i)
        {
            SplineFollow follow = m_follow[i];
            follow.Offset = initialOffset - compartmentOffset * i;
            follow.UpdatePath(startPath, follow.Offset, true);
            follow.Speed = currentSpeed;
        }

        if (Cam != null)
        {
            Cam.Spline = startPath;
            Cam.Offset = startOffset;
            Cam.Speed = currentSpeed;
        }

        previousPath = startPath;
        isChangingDirection = false;
    }

    /// <summary>
    /// Moves every car and the camera onto route.newRoute, using the initialOffset that
    /// OnChangeDirection set just before.
    /// </summary>
    public void SetNewRoute(DirectionChanger route)
    {
        for (int i = 0; i < m_follow.Length; ++i)
        {
            SplineFollow follow = m_follow[i];
            follow.Offset = initialOffset - compartmentOffset * i;
            follow.UpdatePath(route);
        }

        if (Cam != null)
        {
            Cam.Spline = route.newRoute;
            Cam.Offset = initialOffset;
        }
        previousPath = route.newRoute;
        isChangingDirection = false;
    }

    /// <summary>
    /// The flag blocks re-entry while the route is being swapped. SetNewRoute clears it before
    /// returning, so the next call is accepted again.
    /// </summary>
    public void OnChangeDirection(DirectionChanger dc)
    {
        if (!isChangingDirection)
        {
            isChangingDirection = true;

            initialOffset = dc.newRouteOffset;

            SetNewRoute(dc);
        }
    }

    /// <summary>
    /// With no pending direction quest, the run ends and the continue panel opens after 1 s. The
    /// direction is recorded in both cases.
    /// </summary>
    public void ChangeTrainDirection(DIRECTION direction)
    {
        if (!hasNewDirectionQuest)
        {
            isGameover = true;
            UIManager.getInstance.ActivateViewWithDelay(UI.CONTINUE, 1f);
        }

        currentDirection = direction;
    }

    /// <summary>
    /// A required request always creates a quest. An optional one does so when Random.Range(0, 100)
    /// returns 0 to 74, a 75 in 100 chance. Only LEFT and RIGHT light an indicator.
    /// </summary>
    public void OnChangeDirectionRequest(DIRECTION direction, bool isMust)
    {
        if (isMust)
        {
            SetQuest();
            if (direction == DIRECTION.LEFT)
            {
                UIManager.getInstance.gameplay.leftIndicator.SetActive(true);
            }
            else if (direction == DIRECTION.RIGHT)
            {
                UIManager.getInstance.gameplay.rightIndicator.SetActive(true);
            }
            hasNewDirectionQuest = true;
        }
        else
        {
            int rand = Random.Range(0, 100);
            if (rand < 75)
            {
                SetQuest();
                if (direction == DIRECTION.LEFT)
                {
                    UIManager.getInstance.gameplay.leftIndicator.SetActive(true);
                }
                else if (direction == DIRECTION.RIGHT)
                {
                    UIManager.getInstance.gameplay.rightIndicator.SetActive(true);
                }
                hasNewDirectionQuest = true;
            }
            else
            {
                // Do nothing, no quest this time :)
            }
        }
    }

    private void SetQuest()
    {
        for (int i = 0; i < m_follow.Length; ++i)
        {
            SplineFollow follow = m_follow[i];
            follow.hasDirectionQuest = true;
        }
    }

    /// <summary>
    /// Resets the run, then marks it over and sets every follower to speed 10, so the train keeps
    /// rolling without scoring.
    /// </summary>
    public void FreeRun()
    {
        ResetTrainPosition();
        isGameover = true;
        for (int i = 0; i < m_follow.Length; ++i)
        {
            SplineFollow follow = m_follow[i];
            follow.Speed = 10f;
        }

        if (Cam != null)
        {
            Cam.Speed = 10f;
        }
    }

    /// <summary>
    /// Needs at least one entry in cameras, and leaves only the first one active.
    /// </summary>
    private void ResetTrainCamera()
    {
        currentCamera = 0;
        foreach (GameObject cam in cameras)
        {
            cam.SetActive(false);
        }
        cameras[currentCamera].SetActive(true);
    }

    public void ToggleTrainCameras()
    {
        // Cycles through the cameras and wraps to 0: with three cameras, index 2 goes back to 0.
        currentCamera++;
        if (currentCamera >= cameras.Length)
        {
            currentCamera = 0;
        }

        foreach (GameObject cam in cameras)
        {
            cam.SetActive(false);
        }

        cameras[currentCamera].SetActive(true);

    }
}
