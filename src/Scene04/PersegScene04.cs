/*
 * Runs a chase in which the player alternates left and right inputs to push the character forward
 * with impulses, and each valid step plays a random footstep from that foot's side. Pressing the
 * same foot twice, or stepping before the minimum gap has passed, starts a fall that stops
 * movement for fallRecovery seconds and resets the pattern. Touching the enemy loses and returns
 * to the menu, and reaching the win collider makes Scene04Control enter step 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PersegScene04 : MonoBehaviour
{


    public float runForce;
    public float maxSpeed;
    /// <summary>
    /// Seconds a fall keeps the character stopped.
    /// </summary>
    public float fallRecovery;
    /// <summary>
    /// Seconds after a step before the next step is accepted.
    /// </summary>
    public float minimunTimeBetwenSteps;
    public Image fallFeedback;
    public Image loseFeedBack;
    public Text LoseText;

    public AudioSource leftFootEmiter;
    public AudioSource rigthFootEmiter;
    AudioSource mainAudioSource;
    ResonanceAudioSource mainRessonanceAudio;
    public AudioClip scareSound;
    public AudioClip fallSound;
    public AudioClip step1;
    public AudioClip step2;
    public AudioClip step3;
    public AudioClip step4;
    public AudioClip step5;
    public AudioClip step6;
    public GameObject enemy;
    public GameObject RButton;
    public GameObject LButton;
    public Scene04Control SceneControl;
    Rigidbody rgb;
    /// <summary>
    /// canStep is false during the minimum gap. step records the last foot (true = right).
    /// firstStep is false at start and after a fall, when either foot is accepted.
    /// </summary>
    bool canStep = true, step, firstStep;
    /// <summary>
    /// Current forward speed cap: maxSpeed normally, and 0 during a fall or after the chase ends.
    /// </summary>
    float speedClamp;
    public bool IsMobile;    



    void Start()
    {
        mainAudioSource = gameObject.GetComponent<AudioSource>();
        mainRessonanceAudio = gameObject.GetComponent<ResonanceAudioSource>();
        fallFeedback.gameObject.SetActive(false);
        speedClamp = maxSpeed;
        LoseText.text = "Corra do Meliante!";
        rgb = gameObject.GetComponent<Rigidbody>();
        loseFeedBack.gameObject.SetActive(false);
        if (IsMobile)
        {
            RButton.SetActive(true);
            LButton.SetActive(true);
        }
        else
        {
            RButton.SetActive(false);
            LButton.SetActive(false);
        }
    }

    void Update()
    {
        // Enforces the cap by overwriting velocity, which also zeroes sideways and vertical
        // motion. With a cap of 0, any forward motion is cancelled, which is how falls and endings
        // halt the character.
        if (rgb.velocity.z > speedClamp)
        {
            rgb.velocity = new Vector3(0, 0, speedClamp);
        }
        if (!IsMobile)
        {
            KeyInput();
        }
    }

    void KeyInput()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            detectStepRigth();
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            detectStepLeft();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            LoseCondition();
        }
        if (other.CompareTag("WinCollider"))
        {
            WinCondition();
        }
    }

    #region PcMovement

    public void detectStepLeft()
    {
        AudioClip tempStepSound;
        // Values 1–6, since the upper bound is excluded, each mapping to one step clip.
        int soundIndex = Random.Range(1, 7);

        if (soundIndex == 1)
        {
            tempStepSound = step1;
        }
        else if (soundIndex == 2)
        {
            tempStepSound = step2;
        }
        else if (soundIndex == 3)
        {
            tempStepSound = step3;
        }
        else if (soundIndex == 4)
        {
            tempStepSound = step4;
        }
        else if (soundIndex == 5)
        {
            tempStepSound = step5;
        }
        else
        {
            tempStepSound = step6;
        }

        if (!firstStep)
        {
            firstStep = true;
            step = false;
            inpulseCharacter();
            StartCoroutine(canStepRoutine());
            leftFootEmiter.PlayOneShot(tempStepSound);

        }
        else
        {
            // Left is valid only after a right step and once the gap has passed. Example: right at
            // t and left at t+0.1 with a 0.3 s gap causes a fall.
            if (step && canStep)
            {
                step = false;
                inpulseCharacter();
                StartCoroutine(canStepRoutine());
                leftFootEmiter.PlayOneShot(tempStepSound);
            }
            else
            {
                StartCoroutine(FallRoutine());
            }
        }
    }

    public void detectStepRigth()
    {
        AudioClip tempStepSound;
        int soundIndex = Random.Range(1, 7);

        if (soundIndex == 1)
        {
            tempStepSound = step1;
        }
        else if (soundIndex == 2)
        {
            tempStepSound = step2;
        }
        else if (soundIndex == 3)
        {
            tempStepSound = step3;
        }
        else if (soundIndex == 4)
        {
            tempStepSound = step4;
        }
        else if (soundIndex == 5)
        {
            tempStepSound = step5;
        }
        else
        {
            tempStepSound = step6;
        }

        if (!firstStep)
        {
            firstStep = true;
            step = true;
            inpulseCharacter();
            StartCoroutine(canStepRoutine());
            rigthFootEmiter.PlayOneShot(tempStepSound);
        }
        else
        {
            // Right is valid only after a left step and once the gap has passed.
            if (!step && canStep)
            {
                step = true;
                inpulseCharacter();
                StartCoroutine(canStepRoutine());
                rigthFootEmiter.PlayOneShot(tempStepSound);
            }
            else
            {
                StartCoroutine(FallRoutine());
            }
        }
    }

    IEnumerator FallRoutine()
    {
        mainAudioSource.PlayOneShot(fallSound);
        speedClamp = 0;
        fallFeedback.gameObject.SetActive(true);
        LoseText.text = "Tropessou, corra mais devagar";
        yield return new WaitForSeconds(fallRecovery);
        LoseText.text = "Fuja do meliante";
        fallFeedback.gameObject.SetActive(false);
        firstStep = false;

        // Restores maxSpeed, which is 0 after a win or loss, so a fall that finishes then cannot
        // restart the run.
        speedClamp = maxSpeed;
    }

    IEnumerator canStepRoutine()
    {
        canStep = false;
        yield return new WaitForSeconds(minimunTimeBetwenSteps);
        canStep = true;
    }

    void inpulseCharacter()
    {
        // Each valid step adds runForce as an instant forward impulse, and speed builds up to
        // speedClamp.
        rgb.AddForce(Vector3.forward * runForce, ForceMode.Impulse);

    }
    #endregion

    #region Win/lose
    void LoseCondition()
    {
        // Boosts gain for the scare sound and hides the enemy so it cannot trigger again. The menu
        // loads 10 s later.
        mainRessonanceAudio.gainDb = 15;
        mainAudioSource.PlayOneShot(scareSound);
        loseFeedBack.gameObject.SetActive(true);
        enemy.SetActive(false);
        maxSpeed = 0;
        speedClamp = 0;
        LoseText.color = Color.red;
        LoseText.text = "Você Perdeu!";
        Invoke("loadLose", 10f);
    }

    /// <summary>
    /// Stops the character and hides the enemy. Scene04Control enters step 5 five seconds later.
    /// </summary>
    void WinCondition()
    {
        maxSpeed = 0;
        speedClamp = 0;
        LoseText.color = Color.yellow;
        LoseText.text = "meliante dibrado com sussesso";
        enemy.SetActive(false);
        Invoke("loadWin", 5);
    }

    void loadWin()
    {
        SceneControl.indexToGo = 5;
        SceneControl.ChangeSceneIndex();
    }

    void loadLose()
    {
        mainRessonanceAudio.gainDb = 0;
        if (IsMobile)
        {
            SceneLoader.LoadScene("MainMenuMob");
        }
        else
        {
            SceneLoader.LoadScene("MainMenuPc");
        }
    }
    #endregion
}
