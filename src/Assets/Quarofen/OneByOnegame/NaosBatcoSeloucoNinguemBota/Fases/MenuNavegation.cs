/*
 * Runs the main menu with three options, Continuar, Novo Jogo and Sair. The player chooses with
 * arrow keys on PC or vertical swipes on mobile and confirms with Space or a tap. On the first
 * visit an intro clip plays and the menu appears only after 18 seconds; later visits in the same
 * session open it at once. Each change of selection plays the option's clip and shows its sprite
 * once. Confirming continues from the saved stage index, starts a new game, or quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuNavegation : MonoBehaviour
{

    private Vector2 toutchStartPosition;
    private int moveInput = 0;
    public bool IsMobile;
    public float moveInputDeadZone;
    public float lookInputDeadZone;
    /// <summary>
    /// Time.time when the scene started, used for the 18-second intro delay.
    /// </summary>
    private float time;
    private bool menuOpen = false;
    /// <summary>
    /// Static, so it survives scene loads: once the menu has opened, a return to this scene skips
    /// the intro and the wait.
    /// </summary>
    private static bool firstTime = true;
    /// <summary>
    /// menuStates runs every frame, and this flag limits the clip and sprite change to once per
    /// selection; input sets it back to true.
    /// </summary>
    private bool oneTimeAudio = true;


    public Text buttonText;
    public Image MenuImage;
    public Sprite SpriteContinuar;
    public Sprite SpriteNovoJogo;
    public Sprite SpriteSair;
    public Sprite SpriteNula;



    public AudioSource AudioPlayer;
    public AudioClip InicialMobile;
    public AudioClip InicialPc;
    public AudioClip Continuar;
    public AudioClip NovoJogo;
    public AudioClip Sair;


    /// <summary>
    /// 0 is Continuar, 1 Novo Jogo and 2 Sair; input wraps the value within 0..2.
    /// </summary>
    private int ButtonIndex = 0;

    void Start()
    {
        time = Time.time;

        MenuImage.sprite = SpriteNula;

        // The intro clip depends on the platform and plays only on the first visit in a session.
        if(firstTime && IsMobile)
        {
            AudioPlayer.PlayOneShot(InicialMobile);
        }
        else if (firstTime && !IsMobile)
        {
            AudioPlayer.PlayOneShot(InicialPc);
        }

        // Loads the saved values so that MasterSceneIndex is set before Continuar is chosen.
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

        // Input is read before the menu opens, so the selection can already change; the option is
        // announced once the menu appears.
        if (Time.time - time > 18 || !firstTime)
        {
            menuStates();
            menuOpen = true;
            // From here menuStates runs every frame; the text is rewritten each time, but the
            // audio plays only when oneTimeAudio allows.
            firstTime = false;
        }
    }

    void menuStates()
    {
        switch (ButtonIndex)
        {

            case 0:
            buttonText.text = "Continuar";
                if (oneTimeAudio)
                {
                    oneTimeAudio = false;
                    // Stop cuts off the intro or the previous option's clip before the new one
                    // plays.
                    AudioPlayer.Stop();
                    AudioPlayer.PlayOneShot(Continuar);
                    MenuImage.sprite = SpriteContinuar;
                }
                
                break;
            case 1:
                buttonText.text = "Novo Jogo";

                if (oneTimeAudio)
                {
                    oneTimeAudio = false;
                    AudioPlayer.Stop();
                    AudioPlayer.PlayOneShot(NovoJogo);
                    MenuImage.sprite = SpriteNovoJogo;
                }
                break;
            case 2:
                buttonText.text = "Sair do jogo";
                if (oneTimeAudio)
                {
                    oneTimeAudio = false;
                AudioPlayer.Stop();
                AudioPlayer.PlayOneShot(Sair);
                    MenuImage.sprite = SpriteSair;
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
                        // Swiping up moves to the next option, like the down arrow on PC.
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
                    // A release with no vertical drag past the dead zone counts as a tap and
                    // confirms, but only once the menu is open.
                    if (moveInput == 1)
                    {
                        if(ButtonIndex < 2)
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
                            ButtonIndex =2;
                    }
                       
                    }
                    else if (moveInput == 0 && menuOpen)
                    {
                       confirmOpption();
                    
                    }
                    moveInput = 0;
                    // Reset on every release, taps included, so the current option is announced
                    // again.
                    oneTimeAudio = true;
                    break;
            }


        }
    }

    void getKeyInput()
    {
        // The down arrow goes to the next option and wraps from 2 to 0; the up arrow goes back and
        // wraps from 0 to 2.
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
        else if(Input.GetKeyDown(KeyCode.UpArrow))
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
        if(ButtonIndex == 0)
        {
            ContinuarOption();
        }
        else if (ButtonIndex == 1)
        {
            NovoJogoOption();
        }
        else if (ButtonIndex == 2)
        {
            // Application.Quit has no effect in the editor.
            Application.Quit();
        }
    }

    void ContinuarOption()
    {
        Persistent.LoadGame();
        // Indices 1 to 7 pick the matching GameplayNN scene for the platform. Any other value,
        // such as the 0 read when nothing was saved, loads nothing.
        if (Persistent.MasterSceneIndex == 1)
        {
            if (IsMobile)
            {
                SceneLoader.LoadScene("Gameplay01Mob");
            }
            else
            {
                SceneLoader.LoadScene("Gameplay01Pc");
            }

        }
        else if (Persistent.MasterSceneIndex == 2)
        {

            if (IsMobile)
            {
                SceneLoader.LoadScene("Gameplay02Mob");
            }
            else
            {
                SceneLoader.LoadScene("Gameplay02Pc");
            }
        }
        else if (Persistent.MasterSceneIndex == 3)
        {
           

            if (IsMobile)
            {
                SceneLoader.LoadScene("Gameplay03Mob");
            }
            else
            {
                SceneLoader.LoadScene("Gameplay03Pc");
            }
        }
        else if (Persistent.MasterSceneIndex == 4)
        {

            if (IsMobile)
            {
                SceneLoader.LoadScene("Gameplay04Mob");
            }
            else
            {
                SceneLoader.LoadScene("Gameplay04Pc");
            }

        }
        else if (Persistent.MasterSceneIndex == 5)
        {
            if (IsMobile)
            {
                SceneLoader.LoadScene("Gameplay05Mob");
            }
            else
            {
                SceneLoader.LoadScene("Gameplay05Pc");
            }
        }
        else if (Persistent.MasterSceneIndex == 6)
        {
             if (IsMobile)
            {
                SceneLoader.LoadScene("Gameplay06Mob");
            }
            else
            {
                SceneLoader.LoadScene("Gameplay06Pc");
            }
        }
         else if (Persistent.MasterSceneIndex == 7)
        {
             if (IsMobile)
            {
                SceneLoader.LoadScene("Gameplay07Mob");
            }
            else
            {
                SceneLoader.LoadScene("Gameplay07Pc");
            }
        }
    }

    void NovoJogoOption()
    {
        //Setup compelto de uma variavel nova.
        Persistent.NewGame();
        // NewGame only resets the static values; the saved PlayerPrefs stay as they are until
        // SaveGame is called.
        if (IsMobile)
        {
            SceneLoader.LoadScene("Gameplay01Mob");
        }
        else
        {
            SceneLoader.LoadScene("Gameplay01Pc");
        }
    }

}
