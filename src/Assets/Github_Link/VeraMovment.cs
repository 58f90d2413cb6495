/*
 * Moves a guide along WayPoints with a walking loop only while the player is inside its trigger,
 * and plays a random call every five seconds while the player is outside. Passing the last
 * waypoint sends Scene07Control to index 4.
 */
using UnityEngine;

public class VeraMovment : MonoBehaviour
{
    public GameObject[] WayPoints;

    public AudioSource VersAS;
    public AudioSource VeraCall;

    public AudioClip VeraWalk;
    public AudioClip VeraCall1;
    public AudioClip VeraCall2;

    int current;
    float wpRadius = 1;
    public float Speed;

    public Scene07Control SceneControl;

    bool Marlene;
    bool canCall = true;
    bool startTimer;
    float callMaxTime = 5;
    float callTimer;

    // Start is called before the first frame update
    void Start()
    {
        callTimer = callMaxTime;
    }

    // Update is called once per frame
    void Update()
    {
        // A waypoint counts as reached within wpRadius (1 unit); the index advances before the
        // move, so the guide heads for the next point in the same frame.
        if(Vector3.Distance(WayPoints[current].transform.position, transform.position) < wpRadius)
        {
            current++;
            if(current >= WayPoints.Length)
            {
                Debug.Log("Chegou");
                SceneControl.indexToGo = 4;
                SceneControl.ChangeSceneIndex();
                return;
            }
        }

        if (Marlene == true)
        {
            // MoveTowards never overshoots the target and covers at most Speed units per second.
            transform.position = Vector3.MoveTowards(transform.position, WayPoints[current].transform.position, Time.deltaTime * Speed);
            if(VersAS.isPlaying == false)
            {
                VersAS.clip = VeraWalk;
                VersAS.Play();
            }
        }
        else
        {
            if(VersAS.isPlaying == true)
            {
                VersAS.Stop();
            }
            // The first call comes as soon as the player leaves; later ones wait out the
            // five-second timer below.
            if(canCall == true)
            {
            ChamarMarlene();
            canCall = false;
            }
        }
        if(startTimer == true)
        {
            callTimer -= Time.deltaTime;
            if(callTimer < 0)
            {
                canCall = true;
                callTimer = callMaxTime;
                startTimer = false;
            }
        }
    }

    void ChamarMarlene()
    {
        // Returns 1 or 2, since the integer upper bound is excluded.
        int Calls = Random.Range(1, 3);
        if (Calls == 1)
        {
            VeraCall.PlayOneShot(VeraCall1);

        }
        else
        {
            VeraCall.PlayOneShot(VeraCall2);
        }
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
        }
    }
}
