/*
 * Moves and turns the player from the Vertical and Horizontal axes and plays footstep or turning
 * sounds. TurotialControl.tutorialIndex decides which actions work: 1 allows turning, 2 walking, 3
 * both. The static CanWalk can freeze all of it and silence the player, and DetectWall.onWall
 * silences it.
 */
using UnityEngine;

public class PcControlChara : MonoBehaviour
{
    public Rigidbody rgb;
    private float moveInput;
    private float lookInput;
    public float walkSpeed;
    
    public float turnSpeed;
    public AudioClip footStepsAudio;
    public AudioClip turnStepsAudio;
    private AudioSource playerAudioSource;

    public static bool CanWalk = true;


    void Start()
    {
        // CanWalk is static, so it keeps its value across scene loads; resetting it here
        // re-enables movement each time this script starts.
        CanWalk = true;
        rgb = gameObject.GetComponent<Rigidbody>();
        playerAudioSource = gameObject.GetComponent<AudioSource>();
    }


    void Update()
    {
        GetInput();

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
        if (TurotialControl.tutorialIndex == 2 || TurotialControl.tutorialIndex == 3)
        {
            // Assigns the whole velocity, vertical part included, so the body stops as soon as the
            // input returns to zero.
            rgb.velocity = transform.forward * moveInput * walkSpeed;
        }

    }

    void Look()
    {
        if (TurotialControl.tutorialIndex == 1 || TurotialControl.tutorialIndex == 3)
        {
            // Not scaled by frame time: full input turns turnSpeed degrees every frame.
            gameObject.transform.Rotate(Vector3.up * lookInput * turnSpeed);
        }
    }

    void GetInput()
    {
        moveInput = Input.GetAxis("Vertical");
        lookInput = Input.GetAxis("Horizontal");

    }

    void Audio()
    {
        // The branches are exclusive: if this condition holds, the turning sound is not tried,
        // even when the stage does not allow walking.
        if (rgb.velocity.magnitude > 0 && !playerAudioSource.isPlaying && !DetectWall.onWall)
        {
            if (TurotialControl.tutorialIndex == 2 || TurotialControl.tutorialIndex == 3)
            {
                playerAudioSource.clip = footStepsAudio;
                playerAudioSource.volume = 1f;
                playerAudioSource.Play();
            }

        }
        else if (lookInput != 0 && !playerAudioSource.isPlaying)
        {
            if (TurotialControl.tutorialIndex == 1 || TurotialControl.tutorialIndex == 3)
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
            // Runs after the branches above, so touching a wall silences any sound that one of
            // them just started.
            playerAudioSource.Stop();
        }
    }


}
