/*
 * Runs the ColorTap mode, where the indicator shows a target color and shapes keep spawning.
 * Clicking a shape of that color scores, and clicking any other color ends the game. Shapes report
 * clicks through ShapeClickedEvent, which updates the score, the difficulty and the 8-second
 * timer. Update counts that timer and the indicator's color timer down each frame. Once the state
 * turns to GameOver, Update stops spawning and coroutines, disables shape colliders and shows the
 * game over canvas. It also handles ads and the restart counter stored in PlayerPrefs, once per
 * game over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ColorTapManager : MonoBehaviour
{
    GameObject ScoreUITextGO;
    GameObject HighScoreUITextGO;
    GameObject ColorTapIndicatorGO;
    GameObject ShapeManagerGO;
    GameObject AudioManagerGO;
    GameObject PauseManagerGO;
    GameObject TimeManagerGO;
    GameObject MenuManagerGO;

    [SerializeField]
    GameObject GameOverCanvasGO;
    [SerializeField]
    GameObject ScoreZoneGO;
    [SerializeField]
    GameObject NewBestScoreZoneGO;
    [SerializeField]
    GameObject ScoreGO;

    private State CurrentState;
    private ShapeManager.Color CurrentColor;
    private int CurrentScore;
    private int HighScore;
    /// <summary>
    /// Guards the one-time game over sequence in Update, which would otherwise start again on every
    /// frame while the state stays GameOver.
    /// </summary>
    private bool hasBeenGameOver = false;

    // AdMob
    private AdMobManager AdMobManager;
    private bool BannerHasBeenDisplayed;
    /// <summary>
    /// Count of game overs, saved under restartcounter; an interstitial is shown when it is a
    /// multiple of 3.
    /// </summary>
    private int RestartCounter;

    // Difficulté
    float Timer = 8f;
    /// <summary>
    /// Timer is the number of seconds left before game over if no correct click comes.
    /// ScoreHasBeenChanged retunes the shape lifetimes, the points per hit and TimerCounter, the
    /// indicator's duration in seconds. MaxShapes caps how many shapes Spawn allows on screen.
    /// </summary>
    float MinShapeLifeTime = 2f;
    float MaxShapeLifeTime = 4f;
    int ScoreToIncrement = 10;
    float TimerCounter = 5;
    int MinShapes = 5;
    int MaxShapes = 6;

    /// <summary>
    /// Zeroes the current score display and loads the best score from the highscore key before
    /// Start runs.
    /// </summary>
    void Awake()
    {
        ScoreUITextGO = GameObject.FindWithTag("ScoreTag");
        ScoreUITextGO.GetComponent<GameScore>().Score = 0;
        HighScoreUITextGO = GameObject.FindWithTag("BestScoreTag");
        HighScore = PlayerPrefs.GetInt("highscore");
        HighScoreUITextGO.GetComponent<GameScore>().Score = HighScore;
        ColorTapIndicatorGO = GameObject.FindWithTag("ColorIndicatorTag");
        ShapeManagerGO = GameObject.FindWithTag("ShapeManagerTag");
        AudioManagerGO = GameObject.FindWithTag("AudioManagerTag");
        TimeManagerGO = GameObject.Find("TimeManager");
        MenuManagerGO = GameObject.Find("MenuManager");

        MenuManagerGO.GetComponent<MenuManager>().GameMode = MenuManager.Mode.ColorTap;
    }

    // Use this for initialization
    void Start()
    {
        CurrentState = State.Playing;
        this.InitIndicatorColor();
        // Spawn runs every 0.05 seconds from the first frame until CancelInvoke at game over.
        this.InvokeRepeating("Spawn", 0f, 0.05f);

        RestartCounter = PlayerPrefs.GetInt("restartcounter");
        // A missing key reads as 0. Starting at 1 means the first game over shows no interstitial
        // and the third one does.
        if (RestartCounter == 0)
        {
            PlayerPrefs.SetInt("restartcounter", 1);
            RestartCounter = PlayerPrefs.GetInt("restartcounter");
        }

        this.AdMobManager = FindObjectOfType<AdMobManager>();
        this.AdMobManager.RequestInterstitial();
    }

    // Update is called once per frame
    void Update()
    {
        // Entered on the first frame that sees GameOver. CancelInvoke stops Spawn and
        // StopAllCoroutines ends any click-sound coroutines still waiting. The game over coroutine
        // starts after that call, so it is not stopped too.
        if (CurrentState == State.GameOver && hasBeenGameOver == false)
        {
            this.hasBeenGameOver = true;
            this.CancelInvoke();
            this.StopAllCoroutines();
            this.DeactivateColliderOnCurrentShapes();
            StartCoroutine(this.ShowGameOverCanvas());
        }
        else if (CurrentState == State.Playing)
        {
            // Mise à jour du chrono
            this.CountDownTimer();
            // The check runs before the decrement, so reaching zero ends the game on the next
            // frame. The return also keeps the ad block below from running until that next frame.
            if (Timer <= 0)
            {
                CurrentState = State.GameOver;
                return;
            }
            else if (Timer < 5f)
            {
                // Below 5 of the 8 seconds the TimeManager darkens; a correct click resets Timer
                // to 8, which switches it back to lightening.
                TimeManagerGO.GetComponent<TimeManager>().CurrentColorTransition = TimeManager.ColorTransition.Darken; // Assombris
            }
            else if (Timer >= 5f)
            {
                TimeManagerGO.GetComponent<TimeManager>().CurrentColorTransition = TimeManager.ColorTransition.Lighten; // Eclair
            }
            Timer -= Time.deltaTime;
        }

        // BannerHasBeenDisplayed limits this to one pass per game over. Example: a counter of 3
        // shows the interstitial and saves 4, and a counter of 4 shows only the banner and saves
        // 5.
        if (CurrentState == State.GameOver && this.AdMobManager != null && BannerHasBeenDisplayed == false)
        {
            this.AdMobManager.RequestBannerBottom();
            if (RestartCounter % 3 == 0)
            {
                this.AdMobManager.ShowInterstitial();
            }
            BannerHasBeenDisplayed = true;
            // The compound assignment increments the field and saves the new value in one step.
            PlayerPrefs.SetInt("restartcounter", RestartCounter += 1);
        }
    }

    /*
     * Algo d'apparition des formes
     * */
    private void Spawn()
    {
        // Taken before anything is spawned below, so shapes added in this call are not part of the
        // checks.
        GameObject[] CurrentShapes = GameObject.FindGameObjectsWithTag("ShapeTag");
        string currentColorString = CurrentColor.ToString().ToLower();

        if (CurrentShapes.Length < MaxShapes) // Spawn uniquement si le nombre de formes actuel est < MaxShapes
        {
            // Each call under MaxShapes adds one random shape. If an earlier shape's name contains
            // the target color name, SpawnRandomShapes is also called. If none does, the last pass
            // adds a shape of the target color. With no shapes present, the loop is skipped and
            // only the random shape is added.
            ShapeManagerGO.GetComponent<ShapeManager>().SpawnRandomShape(MinShapeLifeTime, MaxShapeLifeTime);
            for (int i = 0; i < CurrentShapes.Length; i++)
            {
                if (CurrentShapes[i].name.ToLower().Contains(currentColorString)) // Si couleur trouvée -> break;
                {
                    ShapeManagerGO.GetComponent<ShapeManager>().SpawnRandomShapes(MinShapes, MaxShapes, MinShapeLifeTime, MaxShapeLifeTime);
                    break;
                }
                else if (CurrentShapes[i].name.ToLower().Contains(currentColorString) == false && i == CurrentShapes.Length - 1) // Sinon si -> on spawn une forme écrit en couleur + celle que l'on souhaite
                {
                    // Integer Random.Range excludes the upper bound, so this picks type 0, 1 or 2.
                    ShapeManager.Type randomType = (ShapeManager.Type)UnityEngine.Random.Range(0, 3);
                    ShapeManagerGO.GetComponent<ShapeManager>().ShapeToSpawn(CurrentColor, randomType, MinShapeLifeTime, MaxShapeLifeTime);
                }
            }
        }
    }

    private void CountDownTimer()
    {
        // The indicator image drains from 1 to 0 over TimerCounter seconds: 5 seconds at start and
        // 1.5 from a score of 3000. Unity clamps fillAmount to 0..1, so the zero check is reached
        // exactly. A new color in 0..4 is then drawn, possibly the same one, and the indicator is
        // reset and recolored.
        Image image = ColorTapIndicatorGO.GetComponent<ColorTapIndicator>().TimerImage;
        image.fillAmount -= (Time.deltaTime / TimerCounter);

        if (image.fillAmount == 0)
        {
            CurrentColor = (ShapeManager.Color)Random.Range(0, 5);
            ColorTapIndicatorGO.GetComponent<ColorTapIndicator>().ResetTimer();
            ColorTapIndicatorGO.GetComponent<ColorTapIndicator>().ChangeColor(CurrentColor);
        }
    }

    private enum State
    {
        Playing,
        GameOver
    }

    private void InitIndicatorColor()
    {
        CurrentColor = (ShapeManager.Color)Random.Range(0, 5);
        ColorTapIndicatorGO.GetComponent<ColorTapIndicator>().ChangeColor(CurrentColor);
    }

    private void ScoreHasBeenChanged()
    {
        // Picks a difficulty tier from the total score, and each tier sets only some fields.
        // Fields a tier leaves alone keep earlier values, and from 5000 up no branch matches, so
        // the last tier stays in force. Example: a hit taking the score from 290 to 300 selects
        // the second tier, with TimerCounter 4 and lifetimes of 1.5 to 3 seconds.
        this.CurrentScore = ScoreUITextGO.GetComponent<GameScore>().Score;

        if (CurrentScore < 300)
        {
            // Minvalue de base
            MinShapeLifeTime = 2f;
            MaxShapeLifeTime = 3f;
        }
        else if (CurrentScore < 500)
        {
            TimerCounter = 4f;
            MinShapeLifeTime = 1.5f;
            MaxShapeLifeTime = 3f;
        }
        else if (CurrentScore < 1000)
        {
            TimerCounter = 3f;
            MinShapeLifeTime = 1f;
            MaxShapeLifeTime = 2f;
        }
        else if (CurrentScore < 2000)
        {
            ScoreToIncrement = 20;
            TimerCounter = 2.5f;
            MinShapeLifeTime = 0.8f;
            MaxShapeLifeTime = 1.6f;
        }
        else if (CurrentScore < 3000)
        {
            ScoreToIncrement = 50;
            TimerCounter = 2f;
            MinShapeLifeTime = 0.5f;
            MaxShapeLifeTime = 1f;
        }
        else if (CurrentScore < 5000)
        {
            ScoreToIncrement = 100;
            TimerCounter = 1.5f;
            MinShapeLifeTime = 0.6f;
            MaxShapeLifeTime = 0.9f;
        }
    }

    /// <summary>
    /// Plays one of click_1 to click_5 or wrong_1 to wrong_2 on the clicked shape's own
    /// AudioSource. It waits for the clip's length before marking the shape CanBeDestroyed, so that
    /// change comes after the sound.
    /// </summary>
    IEnumerator ClickedShapeSound(GameObject shapeClicked, bool isGood)
    {
        AudioSource audioSource = shapeClicked.GetComponent<AudioSource>();

        if (isGood)
        {
            int random = UnityEngine.Random.Range(1, 6);
            audioSource.clip = Resources.Load<AudioClip>("click_" + random);
        }
        else
        {
            int random = UnityEngine.Random.Range(1, 3);
            audioSource.clip = Resources.Load<AudioClip>("wrong_" + random);
        }

        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);
        shapeClicked.GetComponent<ShapeEffect>().CurrentState = ShapeEffect.State.CanBeDestroyed;
    }

    public void ShapeClickedEvent(GameObject shapeClicked)
    {
        // A matching color resets Timer to 8, adds ScoreToIncrement, retunes the difficulty from
        // the new score and spawns at once if below MaxShapes. A miss plays a wrong sound and sets
        // GameOver, leaving the shutdown to Update.
        if (shapeClicked.GetComponent<ShapeEffect>().Color == CurrentColor)
        {
            Timer = 8f;
            StartCoroutine(ClickedShapeSound(shapeClicked, true));

            ScoreUITextGO.GetComponent<GameScore>().Score += ScoreToIncrement;
            this.ScoreHasBeenChanged();
            GameObject[] CurrentShapes = GameObject.FindGameObjectsWithTag("ShapeTag");
            if (CurrentShapes.Length < MaxShapes)
            {
                this.Spawn();
            }
        }
        else
        {
            StartCoroutine(ClickedShapeSound(shapeClicked, false));
            CurrentState = State.GameOver;
            return;
        }
    }

    IEnumerator ShowGameOverCanvas()
    {
        // CurrentScore is only refreshed on correct clicks, so it holds the final score; a score
        // equal to the saved best does not count as a new one.
        bool isBestScore = CurrentScore > HighScore;
        if (isBestScore)
        {
            PlayerPrefs.SetInt("highscore", CurrentScore);
        }

        // Stops the AudioManager object's own AudioSource before the result sound is played.
        AudioManagerGO.GetComponent<AudioSource>().Stop();
        GameOverCanvasGO.SetActive(true);

        GameObject panelGO = GameObject.Find("Background");
        Animator panelAnimator = panelGO.GetComponent<Animator>();
        panelAnimator.Play("gameover");
        // Length of the first clip in the panel's controller, used below to wait out the
        // animation.
        float panelClipLength = panelAnimator.runtimeAnimatorController.animationClips[0].length;

        ScoreGO.GetComponent<Text>().text = ScoreUITextGO.GetComponent<GameScore>().Score.ToString();
        
        if (isBestScore)
        {
            NewBestScoreZoneGO.SetActive(true);
            AudioManagerGO.GetComponent<AudioManager>().NewBestScoreSound();
        }
        else
        {
            ScoreZoneGO.SetActive(true);
            AudioManagerGO.GetComponent<AudioManager>().GameOverSound();
        }

        // Time is frozen only after that length has passed in scaled time.
        yield return new WaitForSeconds(panelClipLength);
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Disables the CircleCollider2D of every shape tagged ShapeTag; shapes without one are
    /// skipped.
    /// </summary>
    public void DeactivateColliderOnCurrentShapes()
    {
        GameObject[] CurrentShapes = GameObject.FindGameObjectsWithTag("ShapeTag");
        foreach (GameObject CurrentShape in CurrentShapes)
        {
            CircleCollider2D collider = CurrentShape.GetComponent<CircleCollider2D>();
            if (collider != null)
            {
                collider.enabled = false;
            }
        }
    }
}
