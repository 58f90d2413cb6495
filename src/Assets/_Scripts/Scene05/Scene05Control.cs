/*
 * Plays chapter 5 as a chain of cutscene steps with no gameplay. SceneIndex names the step, and
 * UpdateScene starts it. Each cutscene schedules ChangeSceneIndex to enter the next step after a
 * fixed number of seconds, or at once when skipped. Several steps read Persistent values, the
 * Documentos flag, three AptoBia flags and Karma, to pick the next step or to drop a scene. The
 * final step loads the chapter 6 scene for the current platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene05Control : MonoBehaviour
{
    public GameObject JoystickUi;
    public GameObject choicePanel;
    public GameObject player;
    public GameObject audioCutScene;
    public GameObject HeadsetPng;


    public Text titleDebug;
    public Text textDebug;
    public Text leftChoiceDebug;
    public Text rigthChoiceDebug;



    public int SceneIndex;
    public int indexToGo;


    //SOUNDS
    public AudioClip karmaUpFB;
    public AudioClip karmaDownFB;
    public AudioClip Cutscene01;
    public AudioClip CSDocumentosOficiais;
    public AudioClip CSDocumentosProcessados;
    public AudioClip CSCadernos;
    public AudioClip CSDiario;
    public AudioClip CSEnvelope;
    public AudioClip CSVisinhaMaeVera;
    public AudioClip CSCasaMaeBia;
    public AudioClip CSVeraSemContar;
    public AudioClip CSVeraJaContou;
    public AudioClip CSLigaçaoRafael;
    
    public AudioSource cutSceneAS;
    public bool isMobile;

    public bool inCutScene;

    /// <summary>
    /// Hides the player, joystick and choice panel, starts the intro at step 1 and saves chapter 5
    /// as the progress point.
    /// </summary>
    void Start()
    {
        TurotialControl.tutorialIndex = 3;
        OneJoyMobileControlChara.CanWalk = false;

        JoystickUi.SetActive(false);
        choicePanel.SetActive(false);
        player.SetActive(false);
        audioCutScene.SetActive(true);
        SceneIndex = 1;
        UpdateScene();


        Persistent.MasterSceneIndex = 5;
        Persistent.SaveGame();
    }

    void Update()
    {
        Debug.Log(Persistent.Karma);
        if (isMobile == false)
        {
            if (choicePanel.activeSelf == true && Input.GetKeyDown(KeyCode.LeftArrow))
            {
                LeftChoices();
            }
            else if (choicePanel.activeSelf == true && Input.GetKeyDown(KeyCode.RightArrow))
            {
                RightChoices();
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SceneLoader.LoadScene("MainMenuPc");
            }
        }

        // Skip input: a double tap on mobile or Space on PC stops the clip, cancels the pending
        // timed jump so it cannot fire again later, and enters indexToGo at once.
        if (inCutScene == true)
        {
            if (isMobile == true)
            {
                DoubleClick();
                if (trigerClick == 2)
                {
                    cutSceneAS.Stop();
                    CancelInvoke("ChangeSceneIndex");
                    ChangeSceneIndex();
                    return;
                }
            }
            else if (Input.GetKeyDown(KeyCode.Space))
            {
                cutSceneAS.Stop();
                CancelInvoke("ChangeSceneIndex");
                ChangeSceneIndex();
            }


        }
    }

    /// <summary>
    /// Each of steps 1 to 11 leads to a higher step, either through CutScene or by jumping straight
    /// on, so the chain ends at step 12.
    /// </summary>
    void UpdateScene()
    {
        switch (SceneIndex)
        {
            default:
                break;
            case 1:
                CutScene(2, 45, "", ""); //intro
                cutSceneAS.PlayOneShot(Cutscene01);
                break;
            case 2:
                // Documentos equal to 1 adds the extra step 3 before step 4; any other value goes
                // straight to 4.
                if (Persistent.Documentos == 1)
                {
                    CutScene(3, 86, "", ""); //processados
                }
                else
                {
                    CutScene(4, 86, "", ""); //oficiais
                }

                cutSceneAS.PlayOneShot(CSDocumentosOficiais);
                break;
            case 3:
                CutScene(4, 62, "", ""); //verifica de adota
                cutSceneAS.PlayOneShot(CSDocumentosProcessados); 
                break;
            case 4:
                // Steps 4 to 6 each play a scene only when their Persistent flag is 1; otherwise
                // they jump on in the same frame. Example: with all three flags at 0, entering
                // step 4 runs 5, 6 and 7 through nested ChangeSceneIndex calls before returning.
                if (Persistent.AptoBiaCadernos == 1)
                {
                    CutScene(5, 78, "", ""); //cadernos
                    cutSceneAS.PlayOneShot(CSCadernos); 
                }
                else
                {
                    indexToGo = (5);
                    ChangeSceneIndex();
                }
                break;
            case 5:
                if (Persistent.AptoBiaDiario == 1)
                {
                    CutScene(6, 60, "", ""); //Diario
                    cutSceneAS.PlayOneShot(CSDiario);
                }
                else
                {
                    indexToGo = (6);
                    ChangeSceneIndex();
                }
                break;
            case 6:
                if (Persistent.AptoBiaEnvelope == 1)
                {
                    CutScene(7, 76, "", ""); //Envelope
                    cutSceneAS.PlayOneShot(CSEnvelope);
                }
                else
                {
                    indexToGo = (7);
                    ChangeSceneIndex();
                }
                break;
            case 7:
                CutScene(8, 126, "", ""); //casa da vera
                cutSceneAS.PlayOneShot(CSVisinhaMaeVera);
                break;
            case 8:
                // Karma of 0 or less leads to step 9, anything above to step 10, and both reach
                // step 11. Example: Karma -1 picks 9, Karma 2 picks 10.
                if (Persistent.Karma <= 0)
                {
                    CutScene(9, 176, "", ""); //apto da bia sem karma 
                }
                else 
                {
                        CutScene(10, 176, "", "");//apto da bia com karma
                }
                cutSceneAS.PlayOneShot(CSCasaMaeBia);
                break;
            case 9:
                CutScene(11, 60, "", "");//vera sem contar sobre vinicius
                cutSceneAS.PlayOneShot(CSVeraSemContar);
                 break;
		    case 10:
                CutScene(11, 47, "", "");//vera ja contou para maria sobre vinicius
                cutSceneAS.PlayOneShot(CSVeraJaContou);
                break;
            case 11:
                CutScene(12, 105, "", "");//vera indo ligar pra rafael
                cutSceneAS.PlayOneShot(CSLigaçaoRafael);
                break;
            case 12:
                if (isMobile == true)
                {
                    SceneLoader.LoadScene("Gameplay06Mob");
                }
                else
                {
                    SceneLoader.LoadScene("Gameplay06Pc");
                }

                break;
        }
    }

    /// <summary>
    /// Schedules the jump after trasitionTime seconds and sets inCutScene so the skip input works;
    /// skipping and the timer lead to the same indexToGo.
    /// </summary>
    void CutScene(int nextIndex, int trasitionTime, string titleText, string debugText)
    {
        HeadsetPng.SetActive(true);
        inCutScene = true;
        indexToGo = nextIndex;
        Invoke("ChangeSceneIndex", trasitionTime);
        titleDebug.text = titleText;
        textDebug.text = debugText;
    }

    /// <summary>
    /// Shows the choice panel and turns off skipping; none of this class's steps call it.
    /// </summary>
    void Escolhas(string escolhaE, string escolhaD)
    {
        inCutScene = false;
        leftChoiceDebug.text = escolhaE;
        rigthChoiceDebug.text = escolhaD;
        titleDebug.text = "";
        textDebug.text = "";
        choicePanel.SetActive(true);
        HeadsetPng.SetActive(false);
    }

    /// <summary>
    /// Only hides the panel and stops the clip; it picks no next step.
    /// </summary>
    public void LeftChoices()
    {
        choicePanel.SetActive(false);
        cutSceneAS.Stop();
    }

    public void RightChoices()
    {
        choicePanel.SetActive(false);
        cutSceneAS.Stop();
    }

    /// <summary>
    /// Karma helpers: they change Persistent.Karma by one, play the matching feedback and jump
    /// after 0.25 s; none of this class's steps call them.
    /// </summary>
    void KarmaUPChoices(int nextIndex)
    {
        indexToGo = nextIndex;
        Persistent.Karma +=1;
        cutSceneAS.PlayOneShot(karmaUpFB);
        Invoke("ChangeSceneIndex", 0.25f);
    }

    void KarmaDownChoices(int nextIndex)
    {
        indexToGo = nextIndex;
        Persistent.Karma -=1;
        cutSceneAS.PlayOneShot(karmaDownFB);
        Invoke("ChangeSceneIndex", 0.25f);
    }

    /// <summary>
    /// Jumps after 0.25 s with no karma change.
    /// </summary>
    void NullKarmaChoices(int nextIndex)
    {
        indexToGo = nextIndex;

        Invoke("ChangeSceneIndex", 0.25f);
    }

    /// <summary>
    /// Copies indexToGo into SceneIndex and starts that step, so indexToGo must be set first.
    /// </summary>
    public void ChangeSceneIndex()
    {
        SceneIndex = indexToGo;
        UpdateScene();
    }

    //DOUBLE CLICK MOBILE

    float clicked = 0;
    float clicktime = 0;
    [SerializeField]
    float clickdelay = 0.5f;
    float trigerClick = 0;


    /// <summary>
    /// Same double-tap detector as in the other chapter controllers: trigerClick becomes 2 in the
    /// frame a second tap lands within clickdelay of the first, and falls back to 0 on the next
    /// call.
    /// </summary>
    void DoubleClick() //only for mobile
    {
        if (Input.GetMouseButtonDown(0))
        {
            clicked++;
            if (clicked == 1 || Time.time - clicktime >= clickdelay)
            {
                clicked = 1;
                clicktime = Time.time;
            }

        }
        if (clicked > 1 && Time.time - clicktime < clickdelay)
        {
            clicked = 2;
            clicktime = 0;
        }
        // After a second without a completed double tap, the count is published and reset, so a
        // single tap yields 1.
        if (Time.time - clicktime > 1)
        {
            trigerClick = clicked;
            clicked = 0;
        }
    }

}
