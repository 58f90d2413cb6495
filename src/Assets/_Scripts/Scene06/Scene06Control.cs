/*
 * Runs chapter 6 as a numbered state machine of cutscenes and two choices, with an ambience loop
 * on a second AudioSource. Step 1 plays the opening over the warehouse ambience. The first choice
 * either leaves at step 3 for the chapter 7 gameplay scene or continues through steps 11, 12 and 4
 * into the apartment. There a second choice picks step 6 or 7, both lead to step 8, and step 10
 * loads the credits scene for the platform. ChangeSceneIndex copies indexToGo into SceneIndex, and
 * UpdateScene sets up the new step.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene06Control : MonoBehaviour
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
    public AudioClip CS01Galpao;
    public AudioClip CSGalpaoPermitir;
    public AudioClip CSBEApto;
    public AudioClip CSBENaoAtender;
    public AudioClip CSBEAtender;
    public AudioClip CSBETV;
    public AudioClip E01PermitirNaoPermitirPC;
    public AudioClip E01PermitirNaoPermitirMob;
    public AudioClip EAtenderNaoAtenderMob;
    public AudioClip EAtenderNaoAtenderPc;
    public AudioClip galpaoAmbience;
    public AudioClip AptoAmbience;
    public AudioClip TimePass;
    public AudioSource cutSceneAS;
    public AudioSource ambienceAS;
    public bool isMobile;

    public bool inCutScene;

    /// <summary>
    /// Assigns the warehouse ambience clip before step 1 so that step's ambienceAS.Play has a clip,
    /// then saves chapter 6 as the progress point.
    /// </summary>
    void Start()
    {
        TurotialControl.tutorialIndex = 3;
        OneJoyMobileControlChara.CanWalk = false;

        JoystickUi.SetActive(false);
        choicePanel.SetActive(false);
        player.SetActive(false);
        audioCutScene.SetActive(true);
        ambienceAS.clip = galpaoAmbience;
        SceneIndex = 1;
        UpdateScene();

        Persistent.MasterSceneIndex = 6;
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
        // timed jump and enters indexToGo at once.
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
    /// The order of cases in the switch does not matter; only the indexes passed to CutScene and
    /// the choice handlers set the route, e.g. 2, 11, 12, 4, 5.
    /// </summary>
    void UpdateScene()
    {
        switch (SceneIndex)
        {
            default:
                break;
            case 1:
                CutScene(2, 265, "", ""); //inicialco
                cutSceneAS.PlayOneShot(CS01Galpao);
                ambienceAS.Play();
                break;
            case 2:
                // First choice: left goes to step 3 and ends the chapter early, right goes to step
                // 11.
                Escolhas("", ""); //escolha 1
                if (isMobile == true)
                {
                    cutSceneAS.PlayOneShot(E01PermitirNaoPermitirMob);
                }
                else
                {
                    cutSceneAS.PlayOneShot(E01PermitirNaoPermitirPC);
                }
                break;
            case 3:
                if (isMobile == true)
                {
                    SceneLoader.LoadScene("Gameplay07Mob");
                }
                else
                {
                    SceneLoader.LoadScene("Gameplay07Pc");
                }

                break;
                case 11:
                CutScene(12, 124, "", ""); //permitir
                cutSceneAS.PlayOneShot(CSGalpaoPermitir);
                break;
                  case 12:
                // A 5 second time-pass cutscene that leads into step 4.
                CutScene(4, 5, "", ""); //transição de tela
                cutSceneAS.PlayOneShot(TimePass);
                break;
           // Stops the warehouse loop, swaps in the apartment clip and restarts ambienceAS under
           // the apartment cutscene.
           case 4:
                CutScene(5, 23, "", ""); //aritgem do cenario b2
                cutSceneAS.PlayOneShot(CSBEApto);
                ambienceAS.Stop();
                ambienceAS.clip = AptoAmbience;
                ambienceAS.Play();
                break;
            case 5:               
                // Second choice: left leads to step 6, right to step 7; both cutscenes end at step
                // 8.
                Escolhas("", "");
                if (isMobile == true)
                {
                    cutSceneAS.PlayOneShot(EAtenderNaoAtenderMob);
                }
                else
                {
                    cutSceneAS.PlayOneShot(EAtenderNaoAtenderPc);
                }
                break;
            case 6:
                CutScene(8, 39, "", ""); //abrir
                cutSceneAS.PlayOneShot(CSBEAtender);
                break;
            case 7:
                CutScene(8, 28, "", ""); //nao atender
                cutSceneAS.PlayOneShot(CSBENaoAtender);
                break;
            case 8:
                CutScene(10, 90, "", ""); //tv
                cutSceneAS.PlayOneShot(CSBETV);
                break;
            case 9:
                CutScene(10, 5, "", ""); //transição de tela
                break;
            case 10:
                // Final step: loads the credits scene matching the platform.
                if (isMobile == true)
                {
                    SceneLoader.LoadScene("CreditosMob");
                }
                else
                {
                    SceneLoader.LoadScene("CreditosPc");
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
        inCutScene = true;
        indexToGo = nextIndex;
        Invoke("ChangeSceneIndex", trasitionTime);
        titleDebug.text = titleText;
        textDebug.text = debugText;
        HeadsetPng.SetActive(true);
    }

    /// <summary>
    /// Shows the choice panel and clears inCutScene, so a skip cannot pass an unanswered choice;
    /// the step waits for a choice handler.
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
    /// Hides the panel so the arrow check in Update stops matching, stops the prompt clip, then
    /// routes by step. Both choices here use NullKarmaChoices, so this chapter's choices leave
    /// Persistent.Karma unchanged.
    /// </summary>
    public void LeftChoices()
    {
        choicePanel.SetActive(false);
        cutSceneAS.Stop();
        if (SceneIndex == 2)
        {
            NullKarmaChoices(3);
        }
        else if (SceneIndex == 5)
        {
            NullKarmaChoices(6);
        }
    }

    public void RightChoices()
    {
        choicePanel.SetActive(false);
        cutSceneAS.Stop();
        if (SceneIndex == 2)
        {
            NullKarmaChoices(11);
        }
        else if (SceneIndex == 5)
        {
            NullKarmaChoices(7);
        }
    }

    /// <summary>
    /// Karma helpers: they change Persistent.Karma by one, play the matching feedback and jump
    /// after 0.25 s.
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
    /// Jumps after 0.25 s with no karma change or feedback.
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
    /// Double-tap detector: trigerClick becomes 2 in the frame a second tap lands within clickdelay
    /// of the first, and falls back to 0 on the next call.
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
