using UnityEngine;

public class Fish : MonoBehaviour
{
    public float upForce = 200f;
    public float tiltSmooth = 5f;
    AudioSource audio;

    public bool isDead = false;

    private Rigidbody2D rb2d;
    private Quaternion downRotation;
    private Quaternion forwardRotation;

    // Use this for initialization
    private void Start()
    {
        // initializing some values
        rb2d = GetComponent<Rigidbody2D>();
        downRotation = Quaternion.Euler(0, 0, -90);
        forwardRotation = Quaternion.Euler(0, 0, 35);
        audio = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    private void Update()
    {
        if (isDead)
        {
            return;
        }
        // upforce
        if (Input.GetMouseButtonDown(0))
        {
            transform.rotation = forwardRotation;
            // Velocity is zeroed before the push so every flap gives the same lift, whether the
            // fish was falling or rising.
            rb2d.velocity = Vector2.zero;
            rb2d.AddForce(new Vector2(0, upForce));
            audio.Play();
        }

        // make fish nose down
        transform.rotation = Quaternion.Lerp(transform.rotation, downRotation, tiltSmooth * Time.deltaTime);
    }

    // if fish hit something it dies
    private void OnCollisionEnter2D()
    {
        isDead = true;
        rb2d.velocity = Vector2.zero;
        GameControl.Instance.Die();
    }
}
