using UnityEngine;

public class PipePool : MonoBehaviour
{

    public float spawnRate = 4f; // time between spawning a new pipe
    public int pipePoolSize = 5; // how many pipes are in the game at same time
    public float pipeYMin = -2f; // minimum Height
    public float pipeYMax = 2f; // maximum Height
	private float spawnXPos = 20f; // where pipes start spawning
    
    public SpriteRenderer pipeup;
    public SpriteRenderer pipedown;


    private Vector2 objectPoolPosition = new Vector2(-5f, -30f);
    private float timeSinceLastSpawn;
    private int currentPipe;
    public GameObject pipePrefabs;
    private GameObject[] pipes;

    // Use this for initialization
    private void Start()
    {
        // initializing our array with the right size.
        pipes = new GameObject[pipePoolSize];

        // First create all the pipes in our array so we can reuse them
        for (int i = 0; i < pipePoolSize; i++)
        {
            // All pipes are created once, parked at objectPoolPosition, then moved rather than
            // re-instantiated.
            pipes[i] = Instantiate(pipePrefabs, objectPoolPosition, Quaternion.identity);
        }

    }

    private void Update()
    {
        timeSinceLastSpawn += Time.deltaTime;

        // After spawnRate passed we can spawn new pipes.
        if (GameControl.Instance.isGameOver == false && timeSinceLastSpawn >= spawnRate)
        {
            // reset this value so we can spawn again after enough time has passed again
            timeSinceLastSpawn = 0f;

            // choose a random point to spawn the pipes
            float spawnYPos = Random.Range(pipeYMin, pipeYMax);

            // go to the next pipe in the queue. Once its at the end it starts from the beginning
            pipes[currentPipe].transform.position = new Vector2(spawnXPos, spawnYPos);
            // Round-robin reuse: with 5 pipes and a spawn every 4 s, a pipe is moved again after
            // 20 s.
            currentPipe++;

            // reset this number so it stays in bounds
            if (currentPipe >= pipePoolSize)
            {  // reset so it stays inside our bounds.
                currentPipe = 0;
            }

            // Tints apply only when the score equals a milestone at the moment a pipe spawns.
            if (GameControl.Instance.score == 50)
            {
                pipeup.color = new Color(0, 255, 0);
                pipedown.color = new Color(0, 255, 0);
            }
            if (GameControl.Instance.score == 100)
            {
                pipeup.color = new Color(0, 0, 255);
                pipedown.color = new Color(0, 0, 255);
            }

            if (GameControl.Instance.score == 500)
            {
                pipeup.color = new Color(255, 255, 0);
                pipedown.color = new Color(255, 255, 0);
            }



        }
    }
}
