/*
 * Drives the player from a single touch swipe: a vertical drag past moveInputDeadZone walks
 * forward or back, a horizontal drag past lookInputDeadZone turns, and lifting the finger stops
 * both. The resulting -1/0/1 values feed Move, Look and Audio. Each of these is gated by
 * TurotialControl.tutorialIndex (1 turn, 2 walk, 3 both), and all of them run only while the
 * static CanWalk is true.
 */
using UnityEngine;


public class OneJoyMobileControlChara : MonoBehaviour
{
    public Rigidbody rgb;
    public float moveSpeed;
    public float turnSpeed;
    public float moveInputDeadZone;
    public float lookInputDeadZone;
    private Vector2 toutchStartPosition;
    private int moveInput = 0;
    private int lookInput = 0;
    public AudioClip footStepsAudio;
    public AudioClip turnStepsAudio;
    private AudioSource playerAudioSource;
    /// <summary>
    /// Static and never set in this class; it starts false, so nothing moves until other code sets
    /// it.
    /// </summary>
    public static bool CanWalk;

    // Start is called before the first frame update
    void Start()
    {
        rgb = gameObject.GetComponent<Rigidbody>();
        playerAudioSource = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        GetToutchInput();

        if (CanWalk)
        {
            Move();
            Look();
            Audio();
        }
        else
        {

            playerAudioSource.Stop();

        }

    }

    void Move()
    {
        if(TurotialControl.tutorialIndex == 2 || TurotialControl.tutorialIndex == 3)
        {
            // Input is -1, 0 or 1, so the speed here is exactly moveSpeed or zero; the whole
            // velocity, vertical part included, is replaced.
            rgb.velocity = transform.forward * moveInput * moveSpeed;
        }
        
    }

    void Look()
    {
        if (TurotialControl.tutorialIndex == 1 || TurotialControl.tutorialIndex == 3)
        {
            gameObject.transform.Rotate(Vector3.up * lookInput * turnSpeed);
        }



    }

    void Audio()
    {
        // Footsteps follow the touch input, not the body's real speed, and play at volume 0.8.
        if (moveInput != 0 && !playerAudioSource.isPlaying && !DetectWall.onWall)
        {
            if(TurotialControl.tutorialIndex == 2 || TurotialControl.tutorialIndex == 3)
            {
                playerAudioSource.clip = footStepsAudio;
                playerAudioSource.volume = 0.8f;
                playerAudioSource.Play();
            }
            
        }
        else if(lookInput != 0 && !playerAudioSource.isPlaying)
        {
            if(TurotialControl.tutorialIndex == 1 || TurotialControl.tutorialIndex == 3)
            {
                playerAudioSource.clip = turnStepsAudio;
                playerAudioSource.volume = 0.4f;
                playerAudioSource.Play();
            }
            
        }
        else if (lookInput == 0 && moveInput == 0)
        {
            playerAudioSource.Stop();
        }

        if (DetectWall.onWall)
        {
            playerAudioSource.Stop();
        }
    }

    void GetToutchInput()

    {
        // Every touch writes the same fields, so with several fingers the last one handled in the
        // loop decides. A stationary touch keeps the previous values.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch toutch = Input.GetTouch(i);

            switch (toutch.phase)
            {
                case TouchPhase.Began:
                    // This is the swipe origin: later comparisons measure from here, not from the
                    // previous frame.
                    toutchStartPosition = toutch.position;
                    break;
                case TouchPhase.Moved:
                    //move direction
                    if (toutch.position.y > toutchStartPosition.y + moveInputDeadZone)
                    {
                        // Example: start y 200 and dead zone 50 give 1 at y 260, 0 at y 230 and -1
                        // at y 140.
                        moveInput = 1;
                    }
                    else if (toutch.position.y < toutchStartPosition.y - moveInputDeadZone)
                    {
                        moveInput = -1;
                    }
                    else
                    {
                        moveInput = 0;
                    }
                    //look dirrection
                    if (toutch.position.x > toutchStartPosition.x + lookInputDeadZone)
                    {
                        lookInput = 1;
                    }
                    else if (toutch.position.x < toutchStartPosition.x - lookInputDeadZone)
                    {
                        lookInput = -1;
                    }
                    else
                    {
                        lookInput = 0;
                    }
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    // Only lifting the finger clears input; until then the last direction keeps
                    // acting.
                    moveInput = 0;
                    lookInput = 0;
                    break;
            }


        }


    }
}
