/*
 * Runs a chase in which the player moves forward by alternating right and left steps, from arrow
 * keys on PC or the public step methods on mobile. Each accepted step adds a forward impulse,
 * capped by speedClamp. Stepping with the same foot twice, or sooner than minimunTimeBetwenSteps,
 * makes the player fall and stop for fallRecovery seconds. Touching an "Enemy" loses and loads
 * LosePerseg after 5 seconds; touching "WinCollider" wins and hides the enemy.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MobilePersegChara : MonoBehaviour
{
    public float runForce;
    public float maxSpeed;
    public float fallRecovery;
    public float minimunTimeBetwenSteps;
    /// <summary>
    /// True after a right step and false after a left one; the next step must use the other foot.
    /// </summary>
    private bool step;
    /// <summary>
    /// False at start and after a fall, so either foot can open a run without the timing check.
    /// </summary>
    private bool firstStep;
    public Image fallFeedback;
    public Image loseFeedBack;
    public Text LoseText;
    public AudioSource leftFootEmiter;
    public AudioSource rigthFootEmiter;
    private AudioSource mainAudioSource;
    public AudioClip leftFootstep;
    public AudioClip rigthFootstep;
    public AudioClip scareSound;
    public AudioClip fallSound;
    public GameObject enemy;
    public GameObject RButton;
    public GameObject LButton;
    public bool IsMobile;


    private Rigidbody rgb;
    private float speedClamp;
    private bool canStep = true;

    void Start()
    {
        mainAudioSource = gameObject.GetComponent<AudioSource>();
        fallFeedback.gameObject.SetActive(false);
        speedClamp = maxSpeed;
        LoseText.text = "Corra do Meliante!";
        rgb = gameObject.GetComponent<Rigidbody>();
        loseFeedBack.gameObject.SetActive(false);
        if (IsMobile)
        {
            // The on-screen step buttons are shown only on mobile, where the keys are not read.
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
        // Only forward speed is capped, and a cap of 0, during a fall or after the end, cuts
        // forward motion to zero.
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

    public void detectStepLeft()
    {
        if (!firstStep)
        {
            firstStep = true;
            step = false;
            inpulseCharacter();
            StartCoroutine(canStepRoutine());
            leftFootEmiter.PlayOneShot(leftFootstep);
        }
        else if (step && canStep)
        {
            // Example: after a right step, a left press after the minimum gap is accepted; a
            // second left press, or one within the gap, goes to FallRoutine.
            step = false;
            inpulseCharacter();
            StartCoroutine(canStepRoutine());
            leftFootEmiter.PlayOneShot(leftFootstep);
        }
        else
        {
            StartCoroutine(FallRoutine());
        }

    }

    public void detectStepRigth()
    {
        if (!firstStep)
        {
            firstStep = true;
            step = true;
            inpulseCharacter();
            StartCoroutine(canStepRoutine());
            rigthFootEmiter.PlayOneShot(rigthFootstep);
        }
        else if (!step && canStep)
        {
            step = true;
            inpulseCharacter();
            StartCoroutine(canStepRoutine());
            rigthFootEmiter.PlayOneShot(rigthFootstep);
        }
        else
        {
            StartCoroutine(FallRoutine());
        }

    }

    IEnumerator FallRoutine()
    {
        mainAudioSource.PlayOneShot(fallSound);
        // The cap in Update now stops forward motion until recovery.
        speedClamp = 0;
        fallFeedback.gameObject.SetActive(true);
        LoseText.text = "Tropessou, corra mais devagar";
        yield return new WaitForSeconds(fallRecovery);
        LoseText.text = "Fuja do meliante";
        fallFeedback.gameObject.SetActive(false);
        // Clearing firstStep lets the run restart with either foot.
        firstStep = false;
        // LoseCondition and WinCondition set maxSpeed to 0, so a fall after the end does not
        // restore movement.
        speedClamp = maxSpeed;
    }

    IEnumerator canStepRoutine()
    {
        // Blocks the next step until the minimum gap has passed; each accepted step starts a fresh
        // wait.
        canStep = false;
        yield return new WaitForSeconds(minimunTimeBetwenSteps);
        canStep = true;

    }

    void inpulseCharacter()
    {
        rgb.AddForce(Vector3.forward * runForce, ForceMode.Impulse);
    }

    void LoseCondition()
    {

        mainAudioSource.PlayOneShot(scareSound);
        loseFeedBack.gameObject.SetActive(true);
        maxSpeed = 0;
        speedClamp = 0;
        LoseText.color = Color.red;
        LoseText.text = "Você Perdeu!";
        Invoke("loadLose", 5);
    }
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
    }

    void loadLose()
    {
        SceneLoader.LoadScene("LosePerseg");
    }
}
