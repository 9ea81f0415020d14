using UnityEngine;

public class ScrollingObject : MonoBehaviour
{
    public int scrollSpeedVariation = 1;
    private Rigidbody2D rb2d;

    private void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();

        // moves our object forward. scrollspeed from GameControl
        rb2d.velocity = new Vector2(GameControl.Instance.scrollSpeed / scrollSpeedVariation, 0);
    }

    private void Update()
    {
        // stops when game is over
        if (GameControl.Instance.isGameOver == true)
        {
            rb2d.velocity = Vector2.zero;
        }
    }
}
