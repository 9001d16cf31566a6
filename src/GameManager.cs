/*
 * Persistent singleton that runs rounds and scores across scene loads. Update counts survivors
 * every frame, and once only one is left it either freezes the balls and schedules StartNewRound,
 * or, on the last round, schedules setScores. StartNewRound reloads the arena and hooks
 * getAllPlayers and ShowScore to the scene change. getAllPlayers refreshes the player list, and
 * ShowScore holds everyone still through a countdown before StartGameplay frees them. The score
 * array is indexed in the same order as playersArray, and dying players call UpdateScores to award
 * points.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Players, RoundsChanger and SceneMananger reach the manager through this instance, which is
    /// set by the first Awake.
    /// </summary>
    public static GameManager myGameManager;
    public GameObject[] playersArray;
    private int[] score;
    public int rounds;
    public int currentRound;
    /// <summary>
    /// Set while a next round is pending, so Update schedules StartNewRound only once.
    /// getAllPlayers clears it after the new scene loads.
    /// </summary>
    private bool startingRound;
    public Text desiredRounds;
    public AudioClip countdown;
    public bool gameEnded;

    void Awake()
    {
        if (myGameManager == null)
        {
            myGameManager = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        currentRound = 1;
        rounds = 3;
        playersArray = GameObject.FindGameObjectsWithTag("Player");
        score = new int[playersArray.Length];
    }

    // Update is called once per frame
    void Update()
    {
        if (score.Length == 4)
        {
            Debug.Log(score[0] + " " + score[1] + " " + score[2] + " " + score[3]);
        }
          
        // Only exactly one survivor ends a round. With rounds at 3, the ends of rounds 1 and 2
        // reload the arena, and the end of round 3 shows the results.
        if(CountAlivePlayers() == 1)
        {
            if (currentRound != rounds && !startingRound)
            {
                startingRound = true;
                stopSpikeballs();
                Invoke("StartNewRound", 1);
            }
            else if(currentRound == rounds && !gameEnded)
            {
                gameEnded = true;
                Invoke("setScores", 1);
            }
        }
    }

    void setScores()
    {
        GameObject scores = GameObject.FindGameObjectWithTag("CanvasResults");
        // The results canvas children are not in score order. For two players, child 2 shows score
        // 0 and child 1 shows score 1. For four players, children 4, 2, 1 and 3 show scores 0 to
        // 3.
        if(playersArray.Length == 2)
        {
            scores.transform.GetChild(2).GetComponentInChildren<Text>().text = "= " + score[0];
            scores.transform.GetChild(1).GetComponentInChildren<Text>().text = "= " + score[1];
        }
        else
        {
            scores.transform.GetChild(4).GetComponentInChildren<Text>().text = "= " + score[0];
            scores.transform.GetChild(2).GetComponentInChildren<Text>().text = "= " + score[1];
            scores.transform.GetChild(1).GetComponentInChildren<Text>().text = "= " + score[2];
            scores.transform.GetChild(3).GetComponentInChildren<Text>().text = "= " + score[3];

        }

        scores.GetComponent<Canvas>().enabled = true;
        // StartnewGame resets the round and removes the ShowScore handler before it loads scene 4.
        Invoke("StartnewGame", 2f);
    }

    /// <summary>
    /// Returns 0 for an empty array. Every entry must carry a Players component.
    /// </summary>
    public int CountAlivePlayers()
    {
        int numberOfAlivePlayers = 0;
        if (playersArray.Length > 0)
        {
            for (int i = 0; i < playersArray.Length; i++)
            {
                if (playersArray[i].GetComponent<Players>().isAlive)
                {
                    numberOfAlivePlayers++;
                }
            }
        }
        return numberOfAlivePlayers;
    }

    void StartnewGame()
    {
        currentRound = 1;

        SceneManager.activeSceneChanged -= ShowScore;
        SceneManager.LoadScene(4);

        gameEnded = false;
    }

    void stopSpikeballs()
    {
        GameObject[] spikeballsInScene = GameObject.FindGameObjectsWithTag("Spikeball");
        for (int i = 0; i < spikeballsInScene.Length; i++)
        {
            spikeballsInScene[i].GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }

    /// <summary>
    /// Scene index 2 holds the two-player arena and 1 holds the four-player one. Each handler is
    /// removed before it is added, so it runs once a load.
    /// </summary>
    void StartNewRound()
    {
        currentRound++;

        if (GameObject.FindGameObjectsWithTag("Player").Length == 2)
        {
            SceneManager.LoadScene(2);
        }
        else
        {
            SceneManager.LoadScene(1);
        }

        SceneManager.activeSceneChanged -= getAllPlayers;
        SceneManager.activeSceneChanged += getAllPlayers;
        SceneManager.activeSceneChanged -= ShowScore;
        SceneManager.activeSceneChanged += ShowScore;
    }

    public void getAllPlayers(Scene previousScene, Scene newScene)
    {
        playersArray = GameObject.FindGameObjectsWithTag("Player");

        // StartNewRound raises currentRound before it loads the scene, so the score array is
        // rebuilt only on the first arena load, which SceneMananger hooks up. The array is sized
        // to that arena's player count.
        if (currentRound == 1)
        {
            score = new int[playersArray.Length];
        }
        startingRound = false;
    }

    public void ShowScore(Scene previousScene, Scene newScene)
    {
        // Players and balls are held still while the countdown clip plays. StartGameplay frees
        // them after countdown.length seconds.
        givePlayersVelocity(0f);
        stopSpikeballs();

        GameObject.FindGameObjectWithTag("CanvasScore").GetComponent<Canvas>().enabled = true;
        GameObject.FindGameObjectWithTag("CanvasCountdown").GetComponent<Canvas>().enabled = true;

        Camera.main.GetComponent<AudioSource>().PlayOneShot(countdown);
        Invoke("StartGameplay", countdown.length);
    }

    public void StartGameplay()
    {
        givePlayersVelocity(25f);
        // Only the first ball found with the Spikeball tag is launched.
        GameObject.FindGameObjectWithTag("Spikeball").GetComponent<SpikeBall>().BeginPlay();
    }

    void givePlayersVelocity(float value)
    {
        for (int i = 0; i < playersArray.Length; i++)
        {
            playersArray[i].GetComponent<Players>().speed = value;
        }
    }

    /// <summary>
    /// A dying player calls this with its own name. Every other player still alive gains a point,
    /// so with A, B and C alive and D dead, B's death gives A and C one point each.
    /// </summary>
    public void UpdateScores(string playerName)
    {
        if (playersArray.Length > 0)
        {
            for (int i = 0; i < playersArray.Length; i++)
            {
                if (playersArray[i].name != playerName)
                {
                    if (playersArray[i].GetComponent<Players>().isAlive)
                    {
                        score[i]++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clamps the round count to the range 3 to 9. For example, 3 plus -1 gives 3, 8 plus 2 gives
    /// 9, and 5 plus 1 gives 6.
    /// </summary>
    public void ChangeRounds(int value)
    {
        if (rounds + value <= 3)
        {
            rounds = 3;
        }
        else if(rounds + value >= 9)
        {
            rounds = 9;
        }
        else
        {
            rounds += value;
        }

        // The new count is shown through the Text tagged desiredRounds, not through the
        // desiredRounds field.
        GameObject.FindGameObjectWithTag("desiredRounds").GetComponent<Text>().text = rounds.ToString();
    }
}
