using UnityEngine;

public class Pipe : MonoBehaviour
{
    // when fish enters the pipe you get one point
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only colliders carrying Fish score; each entry adds one point.
        Fish fish = other.GetComponent<Fish>();
        if (fish != null)
        {
            GameControl.Instance.Score();
        }
    }

}
