/*
 * Runs a test menu with three options: a combat test, a chase test and quitting. The player
 * chooses with arrow keys on PC or vertical swipes on mobile and confirms with Space or a tap. On
 * the first visit an intro clip plays and the options appear only after 18 seconds. Each change of
 * selection announces the option with its clip once.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuNavegationTeste : MonoBehaviour
{

    private Vector2 toutchStartPosition;
    private int moveInput = 0;
    public bool IsMobile;
    public float moveInputDeadZone;
    public float lookInputDeadZone;
    private float time;
    private bool menuOpen = false;
    /// <summary>
    /// Static, so after the first opening a return to this scene shows the menu at once with no
    /// intro; MenuNavegation keeps a separate flag of its own.
    /// </summary>
    private static bool firstTime = true;
    /// <summary>
    /// menuStates runs every frame, and this flag limits the clip to once per selection; input sets
    /// it back to true.
    /// </summary>
    private bool oneTimeAudio = true;


    public Text buttonText;



    public AudioSource AudioPlayer;
    public AudioClip InicialMobile;
    public AudioClip InicialPc;
    public AudioClip TestPerseg;
    public AudioClip TextBatalha;
    public AudioClip Sair;


    /// <summary>
    /// 0 is the combat test, 1 the chase test and 2 quit; input wraps the value within 0..2.
    /// </summary>
    private int ButtonIndex = 0;

    void Start()
    {
        time = Time.time;

        if (firstTime && IsMobile)
        {
            AudioPlayer.PlayOneShot(InicialMobile);
        }
        else if (firstTime && !IsMobile)
        {
            AudioPlayer.PlayOneShot(InicialPc);
        }

        // Loads saved values into Persistent; in this class they are only written to the log each
        // frame.
        Persistent.LoadGame();
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(Persistent.MasterSceneIndex);

        if (IsMobile)
        {
            GetToutchInput();
        }
        else
        {
            getKeyInput();
        }

        // Input is read before the menu opens, so the selection may change during the intro and is
        // announced when the menu appears.
        if (Time.time - time > 18 || !firstTime)
        {
            menuStates();
            menuOpen = true;
            firstTime = false;
        }
    }

    void menuStates()
    {
        switch (ButtonIndex)
        {

            case 0:
                buttonText.text = "Teste de Combate";
                if (oneTimeAudio)
                {
                    oneTimeAudio = false;
                    // Stop cuts off the intro or the previous clip before the new one plays.
                    AudioPlayer.Stop();
                    AudioPlayer.PlayOneShot(TextBatalha);
                }

                break;
            case 1:
                buttonText.text = "Teste de Perseguiçao ou fuga ";

                if (oneTimeAudio)
                {
                    oneTimeAudio = false;
                    AudioPlayer.Stop();
                    AudioPlayer.PlayOneShot(TestPerseg);
                }
                break;
            case 2:
                buttonText.text = "Sair do Jogo";
                if (oneTimeAudio)
                {
                    oneTimeAudio = false;
                    AudioPlayer.Stop();
                    AudioPlayer.PlayOneShot(Sair);
                }

                break;
        }
    }

    void GetToutchInput()
    {

        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch toutch = Input.GetTouch(i);

            switch (toutch.phase)
            {
                case TouchPhase.Began:
                    toutchStartPosition = toutch.position;
                    break;
                case TouchPhase.Moved:
                    //move direction
                    if (toutch.position.y > toutchStartPosition.y + moveInputDeadZone)
                    {
                        // Example: start y 300 and dead zone 40: a drag to y 350 sets 1 and moves
                        // to the next option on release; at y 320 the value stays 0 and the
                        // release confirms.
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
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    // A swipe up moves forward through the options and wraps from 2 to 0; a swipe
                    // down goes back and wraps from 0 to 2.
                    if (moveInput == 1)
                    {
                        if (ButtonIndex < 2)
                        {
                            ButtonIndex++;
                        }
                        else
                        {
                            ButtonIndex = 0;
                        }

                    }
                    else if (moveInput == -1)
                    {
                        if (ButtonIndex > 0)
                        {
                            ButtonIndex--;
                        }
                        else
                        {
                            ButtonIndex = 2;
                        }

                    }
                    else if (moveInput == 0 && menuOpen)
                    {
                        // A plain tap confirms only once the menu is open.
                        confirmOpption();

                    }
                    moveInput = 0;
                    // Reset on every release, even a tap, so the selected option is announced
                    // again.
                    oneTimeAudio = true;
                    break;
            }


        }
    }

    void getKeyInput()
    {
        // The down arrow matches an upward swipe: it selects the next option and wraps to 0.
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (ButtonIndex < 2)
            {
                ButtonIndex++;
            }
            else
            {
                ButtonIndex = 0;
            }
            oneTimeAudio = true;
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow))
        {

            if (ButtonIndex > 0)
            {
                ButtonIndex--;
            }
            else
            {
                ButtonIndex = 2;
            }
            oneTimeAudio = true;
        }
        else if (Input.GetKeyDown(KeyCode.Space) && menuOpen)
        {
            oneTimeAudio = true;
            confirmOpption();
        }

    }

    void confirmOpption()
    {
        if (ButtonIndex == 0)
        {

            // Both platforms load the same scene for each test.
            if (IsMobile)
            {
                SceneLoader.LoadScene("TutorialBatalha");
            }
            else
            {
                SceneLoader.LoadScene("TutorialBatalha");
            }

        }
        else if (ButtonIndex == 1)
        {
            if (IsMobile)
            {
                SceneLoader.LoadScene("TutorialPerseg");
            }
            else
            {
                SceneLoader.LoadScene("TutorialPerseg");
            }
        }
        else if (ButtonIndex == 2)
        {
            // Has no effect in the editor.
            Application.Quit();
        }
    }

}
