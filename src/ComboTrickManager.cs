/*
 * Runs the ComboTrick mode, the same loop as ColorTap but keyed on shape type instead of color.
 * Clicking a shape whose type equals CurrentType scores, and any other type ends the game.
 * ShapeClickedEvent handles the score, the difficulty and the 8-second timer, which Update counts
 * down. Once the state is GameOver, Update stops spawning, disables shape colliders and starts the
 * game over coroutine. The best score is kept under its own PlayerPrefs key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComboTrickManager : MonoBehaviour
{
    GameObject ScoreUITextGO;
    GameObject HighScoreUITextGO;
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
    private ShapeManager.Type CurrentType;
    private int CurrentScore;
    private int HighScore;
    /// <summary>
    /// Guards the one-time game over sequence in Update, which would otherwise start again on every
    /// frame while the state stays GameOver.
    /// </summary>
    private bool hasBeenGameOver = false;

    // Difficulté
    float Timer = 8f;
    /// <summary>
    /// ScoreHasBeenChanged retunes the shape lifetimes, the points per hit and TimerCounter.
    /// MaxShapes caps how many shapes Spawn allows on screen.
    /// </summary>
    float MinShapeLifeTime = 2f;
    float MaxShapeLifeTime = 4f;
    int ScoreToIncrement = 10;
    float TimerCounter = 5;
    int MinShapes = 5;
    int MaxShapes = 6;
    /// <summary>
    /// Zeroes the score display, loads combo_trick_highscore and marks ComboTrick as the
    /// MenuManager's active mode before Start runs.
    /// </summary>
    private void Awake()
    {
        ScoreUITextGO = GameObject.FindWithTag("ScoreTag");
        ScoreUITextGO.GetComponent<GameScore>().Score = 0;
        HighScoreUITextGO = GameObject.FindWithTag("BestScoreTag");
        HighScore = PlayerPrefs.GetInt("combo_trick_highscore");
        HighScoreUITextGO.GetComponent<GameScore>().Score = HighScore;
        ShapeManagerGO = GameObject.FindWithTag("ShapeManagerTag");
        AudioManagerGO = GameObject.FindWithTag("AudioManagerTag");
        TimeManagerGO = GameObject.Find("TimeManager");
        MenuManagerGO = GameObject.Find("MenuManager");

        MenuManagerGO.GetComponent<MenuManager>().GameMode = MenuManager.Mode.ComboTrick;
    }
    // Use this for initialization
    void Start()
    {
        CurrentState = State.Playing;
        // Spawn runs every 0.05 seconds until CancelInvoke at game over.
        this.InvokeRepeating("Spawn", 0f, 0.05f);

        // Unfreezes time, which an earlier pause or game over may have left at 0.
        Time.timeScale = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        // CancelInvoke stops Spawn and StopAllCoroutines ends pending click sounds. The game over
        // coroutine starts afterwards, so it survives.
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
            // The check runs before the decrement, so hitting zero ends the game on the following
            // frame.
            if (Timer <= 0)
            {
                CurrentState = State.GameOver;
                return;
            }
            else if (Timer < 5f)
            {
                // Below 5 of the 8 seconds the TimeManager darkens; a correct click resets Timer
                // and switches it back.
                TimeManagerGO.GetComponent<TimeManager>().CurrentColorTransition = TimeManager.ColorTransition.Darken; // Assombris
            }
            else if (Timer >= 5f)
            {
                TimeManagerGO.GetComponent<TimeManager>().CurrentColorTransition = TimeManager.ColorTransition.Lighten; // Eclair
            }
            Timer -= Time.deltaTime;
        }
    }

    /*
     * Algo d'apparition des formes
     * */
    private void Spawn()
    {
        // Taken before spawning, so shapes added in this call are not checked.
        GameObject[] CurrentShapes = GameObject.FindGameObjectsWithTag("ShapeTag");
        string currentTypeString = CurrentType.ToString().ToLower();

        if (CurrentShapes.Length < MaxShapes) // Spawn uniquement si le nombre de formes actuel est < MaxShapes
        {
            // One random shape is added per call under MaxShapes. If an earlier shape's name
            // contains the type name, SpawnRandomShapes is also called, and otherwise the last
            // pass adds a shape of CurrentType. With no shapes present, only the random shape is
            // added.
            ShapeManagerGO.GetComponent<ShapeManager>().SpawnRandomShape(MinShapeLifeTime, MaxShapeLifeTime);
            for (int i = 0; i < CurrentShapes.Length; i++)
            {
                if (CurrentShapes[i].name.ToLower().Contains(currentTypeString)) // Si type trouvé -> break;
                {
                    ShapeManagerGO.GetComponent<ShapeManager>().SpawnRandomShapes(MinShapes, MaxShapes, MinShapeLifeTime, MaxShapeLifeTime);
                    break;
                }
                else if (CurrentShapes[i].name.ToLower().Contains(currentTypeString) == false && i == CurrentShapes.Length - 1) // Sinon si -> on spawn une forme écrit en couleur + celle que l'on souhaite
                {
                    // Integer Random.Range excludes the upper bound, so this picks color 0 to 4.
                    ShapeManager.Color randomColor = (ShapeManager.Color)UnityEngine.Random.Range(0, 5);
                    ShapeManagerGO.GetComponent<ShapeManager>().ShapeToSpawn(randomColor, CurrentType, MinShapeLifeTime, MaxShapeLifeTime);
                }
            }
        }
    }

    private enum State
    {
        Playing,
        GameOver
    }

    private void ScoreHasBeenChanged()
    {
        // Picks a difficulty tier from the total score; fields a tier leaves alone keep earlier
        // values, and from 5000 up nothing changes. Example: reaching 1000 sets 20 points per hit
        // and lifetimes of 0.8 to 1.6 seconds.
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

    IEnumerator ClickedShapeSound(GameObject shapeClicked, bool isGood)
    {
        // Plays a random click or wrong clip on the shape's own AudioSource and waits for its
        // length before marking the shape CanBeDestroyed.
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

        // A matching type resets Timer to 8, adds points, retunes the difficulty and may spawn at
        // once. A miss sets GameOver, and Update does the shutdown.
        if (shapeClicked.GetComponent<ShapeEffect>().Type == CurrentType)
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
        // CurrentScore changes only on correct clicks; tying the saved best does not count as a
        // new best.
        bool isBestScore = CurrentScore > HighScore;
        if (isBestScore)
        {
            PlayerPrefs.SetInt("combo_trick_highscore", CurrentScore);
        }

        AudioManagerGO.GetComponent<AudioSource>().Stop();
        GameOverCanvasGO.SetActive(true);

        GameObject panelGO = GameObject.Find("Background");
        Animator panelAnimator = panelGO.GetComponent<Animator>();
        panelAnimator.Play("gameover");
        // Length of the first clip in the panel's controller, waited out before time is frozen.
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

        // Time freezes only after that length has passed in scaled time.
        yield return new WaitForSeconds(panelClipLength);
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Disables the CircleCollider2D of every tagged shape that has one.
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
