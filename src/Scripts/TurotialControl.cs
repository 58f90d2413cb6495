/*
 * Runs a two-step tutorial that starts 39 seconds after this component starts and then hands
 * control to Scene01Control. realStart plays the first voice clip and sets tutorialIndex to 1.
 * Update then polls TutorialControler, which advances to step 2 once the voice has finished and
 * the player has turned, and to step 3 once the voice has finished and the player has moved
 * forward. Each step's panel appears 8 seconds after its clip starts, and step 3 starts
 * Scene01Control's flow at index 1.
 */
using UnityEngine;


public class TurotialControl : MonoBehaviour
{
    private bool start;
    /// <summary>
    /// Static, so Scene02Control can set it to 3, past both steps this class checks.
    /// </summary>
    public static int tutorialIndex;

    public bool isMobile;
    public GameObject player;
    // Sequência do Tutorial

    // 0 canvas do tutorial 1 e 2
    // 1 fala3

    public GameObject tutorial1;
    public GameObject tutorial2;

    public AudioSource TutorialVoiceAS;

    public AudioClip tutorialClip1Mob;
    public AudioClip tutorialClip2Mob;
    public AudioClip tutorialClip1PC;
    public AudioClip tutorialClip2PC;

    public Scene01Control ManagerScript;


    // Start is called before the first frame update
    void Start()
    {
        setTutorialPhase(false, false, false);
        Invoke("realStart", 39); 
    }

    void realStart()
    {
        Invoke("phase1", 8f);
        // new changes definindo o index
        tutorialIndex = 1;

        if (isMobile)
        {
            TutorialVoiceAS.PlayOneShot(tutorialClip1Mob);
        }
        else
        {
            TutorialVoiceAS.PlayOneShot(tutorialClip1PC);

        }
        start = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(start)
        {
            TutorialControler();
        }
        
    }
    /// <summary>
    /// rotation.y is the quaternion's y component, not an angle in degrees. The step checks also
    /// wait for TutorialVoiceAS to be silent, so no step can begin while a clip is still speaking.
    /// </summary>
    void TutorialControler()
    {
        
        // Atualização na verificação.
        if(player.transform.rotation.y >= 0 && !TutorialVoiceAS.isPlaying && tutorialIndex == 1)
        {
            // update index
            setTutorialPhase(false, false, false);
            tutorialIndex = 2;
            Invoke("phase2", 8f);
            if (isMobile)
            {
               TutorialVoiceAS.PlayOneShot(tutorialClip2Mob);
            }
            else
            {
                TutorialVoiceAS.PlayOneShot(tutorialClip2PC);
            }
        }
       
        // Step 2 ends once the player's z position passes -140.
        if (player.transform.position.z > -140f && !TutorialVoiceAS.isPlaying && tutorialIndex == 2)
        {
            setTutorialPhase(false, false, false);
            // update index
            tutorialIndex = 3;
            phase3();
        }
    }

    void phase1()
    {
        setTutorialPhase(true, false, false);
    }
    void phase2()
    {
        setTutorialPhase(false, true, false);
    }
    void phase3()
    {
        setTutorialPhase(false, false, true);
        // Sets Scene01Control's static index to 1 before SceneUpdate, which starts the scene's
        // opening step.
        Scene01Control.Scene01Index = 1;
        ManagerScript.SceneUpdate();
    }

    void setTutorialPhase(bool Audio1, bool Audio2, bool Audio3)
    {
        tutorial1.SetActive(Audio1);
        tutorial2.SetActive(Audio2);
    }
}
