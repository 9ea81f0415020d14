using UnityEngine;

public class RepeatingBackground : MonoBehaviour
{
    private BoxCollider2D groundCollider;
    private float groundHorizontalLength;

    // Use this for initialization
    private void Start()
    {
        // getting the component
        groundCollider = GetComponent<BoxCollider2D>();

        // storing value
        groundHorizontalLength = groundCollider.size.x;
    }

    // Update is called once per frame
    private void Update()
    {
        // call on if we need to reposition a background
        if (transform.position.x < -groundHorizontalLength)
        {
            RepositionBackground();
        }

    }

    private void RepositionBackground()
    {
        // offset of two background lengths
        Vector2 groundOffset = new Vector2(groundHorizontalLength * 2f, 0);

        // real position of background
        transform.position = (Vector2)transform.position + groundOffset;
    }
}
