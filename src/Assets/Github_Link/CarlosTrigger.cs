/*
 * Plays random calls while the player stands inside this trigger, one every six seconds, and sends
 * the scene to index 17 after five calls in a single stay.
 */
using UnityEngine;

public class CarlosTrigger : MonoBehaviour
{
    bool Marlene;
    private bool canCall = true;
    bool startTimer;
    private float callTimer;
    private float callMaxTime = 6;
    bool onetime;

    public AudioSource CarlosVoice;
    public AudioClip CarlosCall01;
    public AudioClip CarlosCall02;
    public AudioClip ScarySound;

    public Scene07Control SceneControl;
    int MaxCalls;

    // Start is called before the first frame update
    void Start()
    {
        callTimer = callMaxTime;
    }

    // Update is called once per frame
    void Update()
    {
        // The first call comes on entry; with the six-second cooldown the fifth lands about 24
        // seconds in, and onetime makes the game-over jump happen once.
        if (canCall == true && Marlene == true && onetime == false)
        {
            ChamarMarlene();
            canCall = false;
        }

        if (startTimer == true && onetime == false)
        {
            callTimer -= Time.deltaTime;
            if (callTimer < 0)
            {
                canCall = true;
                callTimer = callMaxTime;
                startTimer = false;
            }
        }
        if (MaxCalls == 5 && onetime == false)
        {
            onetime = true;
            SceneControl.indexToGo = 17;
            SceneControl.ChangeSceneIndex();
        }
    }

    void ChamarMarlene()
    {
        // Integer Random.Range excludes 3, so this is 1 or 2 with equal odds.
        int Calls = Random.Range(1, 3);
        if (Calls == 1)
        {
            CarlosVoice.PlayOneShot(CarlosCall01);

        }
        else
        {
            CarlosVoice.PlayOneShot(CarlosCall02);
        }
        MaxCalls++;
        startTimer = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Marlene = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Marlene = false;
            // Leaving resets the count, though a cooldown already running still finishes.
            MaxCalls = 0;
        }
    }
}
