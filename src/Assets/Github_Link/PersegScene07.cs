/*
 * Drives a chase in which the player runs by alternating left and right steps. Each valid step
 * adds a forward impulse to the Rigidbody, and Update caps forward speed at speedClamp. Repeating
 * a foot, or stepping before minimunTimeBetwenSteps has passed, makes the player stumble, which
 * sets the cap to zero until fallRecovery passes. Touching an Enemy-tagged trigger ends the run as
 * a loss and a WinCollider-tagged one as a win; both set the speed limits to zero and schedule a
 * follow-up call after five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PersegScene07 : MonoBehaviour
{
    //PlayerController
    public float runForce;
    public float maxSpeed;
    public float fallRecovery;
    public float minimunTimeBetwenSteps;
    /// <summary>
    /// Cleared for minimunTimeBetwenSteps seconds after every accepted step.
    /// </summary>
    bool canStep = true;

    //Referencias
    Rigidbody rgb;

    AudioSource mainAudioSource;
    ResonanceAudioSource mainRessonanceAudio;
    public AudioSource leftFootEmiter;
    public AudioSource rigthFootEmiter;

    public AudioClip leftFootstep;
    public AudioClip rigthFootstep;
    public AudioClip scareSound;
    public AudioClip fallSound;

    public Image fallFeedback;
    public Image loseFeedBack;
    public GameObject enemy;
    public GameObject RButton;
    public GameObject LButton;
    public Text LoseText;

    public Scene07Control SceneControl;
    public bool IsMobile;

    bool step; //falso é esquerda, verdadeiro é direita
    /// <summary>
    /// While false, either foot is accepted as the opening step; a stumble sets it back to false.
    /// </summary>
    bool firstStep;

    float speedClamp;

    private void Start()
    {
        mainAudioSource =  gameObject.GetComponent<AudioSource>();
        mainRessonanceAudio = gameObject.GetComponent<ResonanceAudioSource>();
        fallFeedback.gameObject.SetActive(false);
        speedClamp = maxSpeed;
        LoseText.text = "Corra do Meliante!";
        rgb = gameObject.GetComponent<Rigidbody>();
        loseFeedBack.gameObject.SetActive(false);

        if (IsMobile == true)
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
    private void Update()
    {
        // Only forward speed is checked, but the reset also clears x and y velocity; with
        // speedClamp at 0 any forward motion stops at once.
        if (rgb.velocity.z > speedClamp)
        {
            rgb.velocity = new Vector3(0, 0, speedClamp);
        }
        if(IsMobile == false)
        {
            KeyInput();
        }
    }
    void KeyInput()
    {
        if(Input.GetKeyDown(KeyCode.RightArrow)){
            detectStepRigth();
        }
        else if(Input.GetKeyDown(KeyCode.LeftArrow)){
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
    // Algoritimo de Steps para o Jogador
    public void detectStepLeft() 
    {
        // The opening step records this foot, so the next step must be the other foot.
        if (firstStep == false)
        {
            firstStep = true;
            step = false;
            inpulseCharacter();
            StartCoroutine(canStepRoutine());
            leftFootEmiter.PlayOneShot(leftFootstep);
        }
        else if(step == true && canStep == true)
        {
            step = false;
            inpulseCharacter();
            StartCoroutine(canStepRoutine());
            leftFootEmiter.PlayOneShot(leftFootstep);
        }
        else
        {
            // The same foot twice, or a step inside the cooldown, means a stumble.
            StartCoroutine(FallRoutine());    
        }

    }
    // Algoritimo de Steps para o Jogador
    public void detectStepRigth()
    {
        if (firstStep == false)
        {
            firstStep = true;
            step = true;
            inpulseCharacter();
            StartCoroutine(canStepRoutine());
            rigthFootEmiter.PlayOneShot(rigthFootstep);

        }
        else if (step == false && canStep == true)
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
        // A zero cap stops forward motion through Update for fallRecovery seconds.
        speedClamp = 0;
        fallFeedback.gameObject.SetActive(true);
        LoseText.text = "Tropessou, corra mais devagar";

        yield return new WaitForSeconds(fallRecovery);
        LoseText.text = "Fuja do meliante";
        fallFeedback.gameObject.SetActive(false);
        firstStep = false;
        // Restores the cap from maxSpeed, which is zero after a win or loss, so a stumble then
        // cannot turn running back on.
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
        // Impulse mode applies the whole push at once, changing velocity by runForce divided by
        // the body's mass.
        rgb.AddForce(Vector3.forward * runForce, ForceMode.Impulse);
    }
    void LoseCondition()
    {
        // The resonance gain is raised for the scare sound; loadWin is where it is returned to 0.
        mainRessonanceAudio.gainDb = 15f;
        mainAudioSource.PlayOneShot(scareSound);
        loseFeedBack.gameObject.SetActive(true);
        maxSpeed = 0;
        speedClamp = 0;
        LoseText.color = Color.red;
        LoseText.text = "Você Perdeu!";
        Invoke("loadLose", 5f);
    }

    void WinCondition()
    {
        maxSpeed = 0;
        speedClamp = 0;
        LoseText.color = Color.yellow;
        LoseText.text = "meliante dibrado com sussesso";
        enemy.SetActive(false);
        Invoke("loadWin", 5f);
    }
    void loadWin()
    {
        mainRessonanceAudio.gainDb = 0f;
    }
    void loadLose()
    {
        
    }

}
