/*
 * Tracks the current run's score, keeps a three-place high-score table in PlayerPrefs, and shows
 * the game-over UI. Other scripts reach it through the static Instance. Score adds a point until
 * the run ends. Die ranks and saves the score, sets isGameOver and shows the end-of-run objects.
 * Start tints the sprite from the stored colour choice and shows the stored top score.
 */
using UnityEngine;
using UnityEngine.UI;

// singleton pattern
public class GameControl : MonoBehaviour
{
    public static GameControl Instance;

    // scroll speed for our scrolling objects
    public float scrollSpeed = -8f;

    public bool isGameOver = false;

    public int score = 0;
    private int r, g, b;

    public SpriteRenderer renderer;
    public Text scoreText;
    public Text highScore;

    public GameObject newHighScore;

    public GameObject gameOverText;
    public GameObject toMenu;
    public GameObject startAgain;
    public GameObject hScore;
    public int hs;


    void Awake()
    {
        // if theres no instance of this GameControl let it be this
        if (Instance == null)
        {
            // The first instance to wake becomes the shared one, and a later copy destroys its own
            // object.
            Instance = this;
        }
        // else destroy this if theres already a GameControl
        else if (Instance != this)
        {
            Destroy(gameObject);
        }


    }

    private void Start()
    {
        r = PlayerPrefs.GetInt("red", 255);
        g = PlayerPrefs.GetInt("green", 255);
        b = PlayerPrefs.GetInt("blue", 255);

        renderer.color = new Color(r, g, b);

        // GetInt returns 0 when no high score is stored yet.
        highScore.text = "HIGHSCORE: " + (PlayerPrefs.GetInt("HighScore").ToString());
    }

    private void Update()
    {
    
    }


    public void Score()
    {
        // cannot score game over
        if (isGameOver)
            return;

        score++;

        scoreText.text = score.ToString();

        // The banner appears as soon as the run passes the stored best, before Die saves the new
        // score.
        if (score > PlayerPrefs.GetInt("HighScore"))
        {
            newHighScore.SetActive(true);
        }


    }

    public void Die()
    {
        //third place
		if((score > PlayerPrefs.GetInt("HighScore3")) && (score < PlayerPrefs.GetInt("HighScore2")))
		{
			
			PlayerPrefs.SetInt("HighScore3", score);
			
		}
		//second place
		else if((score > PlayerPrefs.GetInt("HighScore2")) && (score < PlayerPrefs.GetInt("HighScore")))
		{
			
			// A new second place first moves the old second entry down to third, then takes its
			// slot.
			PlayerPrefs.SetInt("HighScore3", PlayerPrefs.GetInt("HighScore2"));
			
			PlayerPrefs.SetInt("HighScore2", score);
			
		}
		//first
        else if (score > PlayerPrefs.GetInt("HighScore"))
        {
            // A new best moves both lower entries down one place before overwriting the top, so
            // the order of these writes matters.
            PlayerPrefs.SetInt("HighScore3", PlayerPrefs.GetInt("HighScore2"));
            PlayerPrefs.SetInt("HighScore2", PlayerPrefs.GetInt("HighScore"));


            PlayerPrefs.SetInt("HighScore", score);

            highScore.text = "HIGHSCORE: " + score.ToString();
        }
        isGameOver = true;
		
		gameOverText.SetActive(true);
        toMenu.SetActive(true);
        startAgain.SetActive(true);
        hScore.SetActive(true);

    }
}
