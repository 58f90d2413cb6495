/*
 * Runs the fourth chapter as a numbered state machine. SceneIndex names the current step,
 * UpdateScene sets up that step's objects, audio and input, and ChangeSceneIndex copies indexToGo
 * into SceneIndex and calls UpdateScene again. A step advances in one of four ways: a timed Invoke
 * scheduled by CutScene, an arrow key or choice handler, a skip input, or, in the three room
 * investigations, a room counter reaching its target or a countdown running out. The route runs
 * intro, battle, chase tutorial and chase, a first choice, then living room, balcony and bedroom
 * investigations. A second choice moves Persistent.Karma, and the chapter ends by loading the next
 * gameplay scene for the platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene04Control : MonoBehaviour
{
    public GameObject JoystickUi;
    public GameObject choicePanel;
    public GameObject player;
    public GameObject audioCutScene;
    public GameObject BatalhaSetUp;
    public GameObject BatalhaHUD;
    public GameObject PersegSeuUp;
    public GameObject PersegHUD;
    public GameObject HeadsetPng;


    public GameObject SalaObj;
    public GameObject SalaTriggers;
    public GameObject VarandaObj;
    public GameObject VarandaTrigger;
    public GameObject QuartoObj;
    public GameObject QuartoTrigger;

    public Transform InicialPointSala;
    public Transform InicialPointVaranda;
    public Transform InicialPointQuarto;

    public BattleScene04 BatalhaScript;
    public Text titleDebug;
    public Text textDebug;
    
    public Text leftChoiceDebug;
    public Text rigthChoiceDebug;


    /// <summary>
    /// Current step of the state machine; UpdateScene switches on it, and Update's investigation
    /// checks compare it with 9, 11 and 13.
    /// </summary>
    public int SceneIndex;
    /// <summary>
    /// Step to enter the next time ChangeSceneIndex runs; CutScene, the choice handlers and Update
    /// write it before each jump.
    /// </summary>
    public int indexToGo;
    /// <summary>
    /// Room progress counters; Update compares them with 4 (living room), 3 (balcony) and 4
    /// (bedroom), and this class only resets them to 0 in Start and never increments them.
    /// </summary>
    public int salaInvesIndex;
    public int varandaInvestIndex;
    public int quartoInvestIndex;


    //SOUNDS
    public AudioClip karmaUpFB;
    public AudioClip karmaDownFB;
    public AudioClip PersegTutorialPc;
    public AudioClip PersegTutorialMob;
    public AudioClip Cutscene01;
    public AudioClip Cutscene02;
    public AudioClip Cutscene03;
    public AudioClip Cutscene04;

    public AudioClip FumarAgora;
    public AudioClip EntrarPredio;

    public AudioClip PrimeiroComodoAudio;
    public AudioClip ViniciusVoltaQuarto;
    public AudioClip ViniciusVoltaVaranda;
    public AudioClip ViniciusVoltaSala;

    public AudioClip OuvirAVelha;
    public AudioClip IgnorarAVelha;

    public AudioClip Escolhas1FumaDepoisOuAgoraPC;
    public AudioClip Escolhas1FumarDepoisOuAgoraMob;
    public AudioClip Escolhas2FalarComAVelhaPC;
    public AudioClip Escolhas2FalaComAVelhaMob;

    public AudioSource cutSceneAS;
    public AudioSource PlayerAS;
    public bool isMobile;

    /// <summary>
    /// True while a cutscene runs, which turns on the skip input in Update; gameplay and choice
    /// steps set it back to false.
    /// </summary>
    public bool inCutScene;
    /// <summary>
    /// While true, Update counts investigationTimer down each frame; the room steps 9, 11 and 13
    /// set it.
    /// </summary>
    public bool startTimer;

    /// <summary>
    /// Seconds allowed per room; investigationTimer restarts from this value in Start, after the
    /// countdown fires, and on entering the balcony and the bedroom.
    /// </summary>
    public float investigationMaxTime;
    public float investigationTimer;


    /// <summary>
    /// Locks both movement controllers and hides every gameplay object before step 1 starts, so
    /// nothing moves or shows during the opening cutscene.
    /// </summary>
    void Start()
    {
        TurotialControl.tutorialIndex = 3;
        OneJoyMobileControlChara.CanWalk = false;
        PcControlChara.CanWalk = false;

        startTimer = false;

        JoystickUi.SetActive(false);
        choicePanel.SetActive(false);
        player.SetActive(false);
        BatalhaHUD.SetActive(false);
        BatalhaSetUp.SetActive(false);
        PersegHUD.SetActive(false);
        PersegSeuUp.SetActive(false);
        BatalhaScript.enabled = false;
        audioCutScene.SetActive(true);

        // Step 1 starts the intro cutscene, which schedules step 2 after 42 seconds.
        SceneIndex = 1;
        UpdateScene();

        salaInvesIndex = 0;
        varandaInvestIndex = 0;
        quartoInvestIndex = 0;

        investigationTimer = investigationMaxTime;

        // Marks chapter 4 as the saved progress point as soon as the scene starts.
        Persistent.MasterSceneIndex = 4;
        Persistent.SaveGame();
    }

    void Update()
    {
        // Keyboard input applies only on PC. The arrows pick a side only while the choice panel is
        // visible, and Escape leaves for the PC main menu at any step.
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

        // Skipping a cutscene: a double tap on mobile or Space on PC stops the cutscene clip,
        // cancels the pending timed jump so it cannot fire again later, and enters indexToGo at
        // once.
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
                }
            }
            else if (Input.GetKeyDown(KeyCode.Space))
            {
                cutSceneAS.Stop();
                CancelInvoke("ChangeSceneIndex");
                ChangeSceneIndex();
            }
        }

        // A room ends early once its counter reaches the target, but only after PlayerAS finishes
        // its current clip. Example: with salaInvesIndex at 4 in step 9, the jump to step 10 waits
        // until PlayerAS.isPlaying is false, then fires once because SceneIndex no longer matches.
        if (quartoInvestIndex == 4 && SceneIndex == 13)
        {
            if (PlayerAS.isPlaying == false)
            {
                CancelInvoke("ChangeSceneIndex");
                indexToGo = 14;
                ChangeSceneIndex();
            }
        }
        else if (varandaInvestIndex == 3 && SceneIndex == 11)
        {
            if (PlayerAS.isPlaying == false)
            {
                CancelInvoke("ChangeSceneIndex");
                indexToGo = 12;
                ChangeSceneIndex();
            }
        }
        else if (salaInvesIndex == 4 && SceneIndex == 9)
        {
            if (PlayerAS.isPlaying == false)
            {
                CancelInvoke("ChangeSceneIndex");
                indexToGo = 10;
                ChangeSceneIndex();
            }
        }

        Debug.Log(SceneIndex);
        Debug.Log(salaInvesIndex);

        // The countdown can fire only while both CanWalk flags are true. Steps 10, 12 and 14 clear
        // those flags, so the countdown cannot interrupt them even though startTimer stays on.
        // When it fires it jumps from the room step to the following cutscene step, e.g. 11 to 12,
        // then refills and stops itself.
        if (startTimer == true)
        {

            investigationTimer -= Time.deltaTime;
            if (investigationTimer < 0 && OneJoyMobileControlChara.CanWalk == true && PcControlChara.CanWalk == true)
            {

                if (SceneIndex == 9)
                {
                    CancelInvoke("ChangeSceneIndex");
                    indexToGo = 10;
                    ChangeSceneIndex();
                }
                else if (SceneIndex == 11)
                {
                    CancelInvoke("ChangeSceneIndex");
                    indexToGo = 12;
                    ChangeSceneIndex();
                }
                else if (SceneIndex == 13)
                {
                    CancelInvoke("ChangeSceneIndex");
                    indexToGo = 14;
                    ChangeSceneIndex();
                }

                investigationTimer = investigationMaxTime;
                startTimer = false;
            }

        }
    }

    /// <summary>
    /// Enters the step named by SceneIndex. Cutscene steps call CutScene, which schedules the
    /// following step, and choice steps call Escolhas and wait for input. The gameplay steps 2 and
    /// 4 schedule no next step and set no indexToGo.
    /// </summary>
    void UpdateScene()
    {
        switch (SceneIndex)
        {
            default:
                break;
            case 1:
                CutScene(2, 42, "", ""); //intro
                cutSceneAS.PlayOneShot(Cutscene01);
                break;
            case 2:
                titleDebug.text = ""; //inicio gameplay
                textDebug.text = "";
                audioCutScene.SetActive(false);
                BatalhaHUD.SetActive(true);
                BatalhaSetUp.SetActive(true);
                BatalhaScript.enabled = true;
                inCutScene = false;
                HeadsetPng.SetActive(false);
                break;
            case 3:
                titleDebug.text = "";
                BatalhaHUD.SetActive(false);
                BatalhaSetUp.SetActive(false);
                BatalhaScript.enabled = false;
                audioCutScene.SetActive(true);

                // The chase tutorial clip and its wait depend on the platform: 8 seconds on
                // mobile, 10 on PC, both leading to step 4.
                if (isMobile == true)
                {
                    cutSceneAS.PlayOneShot(PersegTutorialMob);
                    CutScene(4, 8, "", "");
                }
                else
                {
                    cutSceneAS.PlayOneShot(PersegTutorialPc);
                    CutScene(4, 10, "", "");//tutorial perseguição
                }

                break;
            case 4:
                titleDebug.text = "";
                textDebug.text = "";
                audioCutScene.SetActive(false);
                PersegHUD.SetActive(true);
                PersegSeuUp.SetActive(true);
                HeadsetPng.SetActive(false);
                inCutScene = false;
                break;
            case 5:
                titleDebug.text = "";
                textDebug.text = "";
                PersegHUD.SetActive(false);
                PersegSeuUp.SetActive(false);
                audioCutScene.SetActive(true);
                CutScene(6, 20, "", ""); //investigação prédio
                cutSceneAS.PlayOneShot(Cutscene02);
                break;
            case 6:
                // First choice: the prompt clip matches the platform's controls, and the state
                // waits here until LeftChoices (step 7) or RightChoices (step 8) runs.
                Escolhas("", ""); //escolha 1
                if (isMobile == true)
                {
                    cutSceneAS.PlayOneShot(Escolhas1FumarDepoisOuAgoraMob);
                }
                else
                {
                    cutSceneAS.PlayOneShot(Escolhas1FumaDepoisOuAgoraPC);
                }
                break;
            case 7:
                CutScene(9, 62, "", "");
                cutSceneAS.PlayOneShot(FumarAgora);
                break;
            case 8:
                CutScene(9, 43, "", "");
                cutSceneAS.PlayOneShot(EntrarPredio);
                break;
            case 21:
                CutScene(9, 12, "", "");
                break;
            // Living room investigation: unlocks movement, shows the room and its triggers, places
            // the player at the room's start point and starts the countdown. startTimer was false
            // until now, so investigationTimer still holds the value set in Start.
            case 9:
                PcControlChara.CanWalk = true;
                OneJoyMobileControlChara.CanWalk = true;

                inCutScene = false;
                JoystickUi.SetActive(true);
                HeadsetPng.SetActive(false);
                audioCutScene.SetActive(false);

                SalaObj.SetActive(true);
                SalaTriggers.SetActive(true);
                player.SetActive(true);
                player.transform.position = InicialPointSala.position;
                player.transform.eulerAngles = InicialPointSala.eulerAngles;
                PlayerAS.PlayOneShot(PrimeiroComodoAudio);
                startTimer = true;
                break;
            // Locks movement before the return cutscene so neither the player nor the countdown
            // can act during it; this line plays on PlayerAS, not cutSceneAS.
            case 10:
                OneJoyMobileControlChara.CanWalk = false;
                PcControlChara.CanWalk = false;

                CutScene(11, 45, "", "");
                Debug.Log("ViniciusVolta");
                PlayerAS.PlayOneShot(ViniciusVoltaSala);
                break;
            // Swaps the living room for the balcony; the player stays active from step 9 and is
            // only moved. The timer is refilled because an early finish by the counter leaves the
            // old countdown running.
            case 11:
                inCutScene = false;
                PcControlChara.CanWalk = true;
                OneJoyMobileControlChara.CanWalk = true;

                SalaObj.SetActive(false);
                SalaTriggers.SetActive(false);
                VarandaObj.SetActive(true);
                VarandaTrigger.SetActive(true);
                player.transform.position = InicialPointVaranda.position;
                player.transform.eulerAngles = InicialPointVaranda.eulerAngles;

                HeadsetPng.SetActive(false);
                investigationTimer = investigationMaxTime;
                startTimer = true;
                break;
            case 12:
                OneJoyMobileControlChara.CanWalk = false;
                PcControlChara.CanWalk = false;
                CutScene(13, 7, "", "");
                PlayerAS.PlayOneShot(ViniciusVoltaVaranda);
                break;
            // Same swap from the balcony to the bedroom, with the same timer refill.
            case 13:
                inCutScene = false;
                PcControlChara.CanWalk = true;
                OneJoyMobileControlChara.CanWalk = true;

                VarandaObj.SetActive(false);
                VarandaTrigger.SetActive(false);
                QuartoObj.SetActive(true);
                QuartoTrigger.SetActive(true);
                player.transform.position = InicialPointQuarto.position;
                player.transform.eulerAngles = InicialPointQuarto.eulerAngles;

                investigationTimer = investigationMaxTime;
                startTimer = true;

                HeadsetPng.SetActive(false);
                break;
            case 14:
                OneJoyMobileControlChara.CanWalk = false;
                PcControlChara.CanWalk = false;
                CutScene(15, 65, "", "");
                PlayerAS.PlayOneShot(ViniciusVoltaQuarto);
                break;
            // Hides the player and the bedroom before the closing cutscenes and turns
            // audioCutScene back on for them.
            case 15:
                player.SetActive(false);
                QuartoObj.SetActive(false);
                QuartoTrigger.SetActive(false);

                audioCutScene.SetActive(true);

                CutScene(16, 16, "", ""); //Bastidores escolhas

                cutSceneAS.PlayOneShot(Cutscene03);
                break;
            case 16:
                // Second choice: left leads to step 17 with Karma up by 1, right to step 18 with
                // Karma down by 1.
                Escolhas("", ""); //escolha 2
                if (isMobile == true)
                {
                    cutSceneAS.PlayOneShot(Escolhas2FalaComAVelhaMob);
                }
                else
                {
                    cutSceneAS.PlayOneShot(Escolhas2FalarComAVelhaPC); 
                }
                break;
            case 17:
                CutScene(19, 148, "", "");
                cutSceneAS.PlayOneShot(OuvirAVelha);
                break;
            case 18:
                CutScene(19, 17, "", ""); //ignorar velha	
                cutSceneAS.PlayOneShot(IgnorarAVelha);
                break;
            case 19:
                CutScene(20, 15, "", ""); //bastidores fim da cena 4
                cutSceneAS.PlayOneShot(Cutscene04);
                break;
            case 20:
                // Last step: loads the chapter 5 gameplay scene that matches the platform.
                if (isMobile == true)
                {
                    SceneLoader.LoadScene("Gameplay05Mob");
                }
                else
                {
                    SceneLoader.LoadScene("Gameplay05Pc");
                }

                break;
        }
    }

    /// <summary>
    /// Sets the target step and schedules ChangeSceneIndex after Time seconds; the int parameter
    /// Time hides UnityEngine.Time inside this method.
    /// </summary>
    void InvestigationStopWach(int NextSceneIndex, int Time)
    {
        indexToGo = NextSceneIndex;
        Invoke("ChangeSceneIndex", Time);
    }

    /// <summary>
    /// Starts a cutscene step. It turns on skipping, stores nextIndex and schedules the jump after
    /// trasitionTime seconds, so a skip and the timer both end at the same step. Example:
    /// CutScene(11, 45, ...) in step 10 moves to 11 after 45 s unless skipped first.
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
    /// Shows the choice panel with the two side labels and clears inCutScene, so the skip input
    /// cannot pass an unanswered choice. Nothing is scheduled, so the step waits for a choice
    /// handler.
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
    /// Hiding the panel first makes the arrow check in Update fail on later frames, so one press
    /// picks once; stopping cutSceneAS cuts the prompt clip. At any step other than 6 or 16, only
    /// those two effects occur.
    /// </summary>
    public void LeftChoices()
    {
        choicePanel.SetActive(false);
        cutSceneAS.Stop();
        if (SceneIndex == 6)
        {
            NullKarmaChoices(7);
        }
        else if (SceneIndex == 16)
        {
            KarmaUPChoices(17);
        }
    }

    public void RightChoices()
    {
        choicePanel.SetActive(false);
        cutSceneAS.Stop();
        if (SceneIndex == 6)
        {
            NullKarmaChoices(8);
        }
        else if (SceneIndex == 16)
        {
            KarmaDownChoices(18);
        }
    }

    /// <summary>
    /// Adds 1 to the saved karma, plays the up feedback and jumps after 0.25 s, so the feedback
    /// clip starts before the next cutscene.
    /// </summary>
    void KarmaUPChoices(int nextIndex)
    {
        indexToGo = nextIndex;
        Persistent.Karma +=1;
        cutSceneAS.PlayOneShot(karmaUpFB);
        Invoke("ChangeSceneIndex", 0.25f);
    }

    /// <summary>
    /// Mirror of KarmaUPChoices: subtracts 1 and plays the down feedback.
    /// </summary>
    void KarmaDownChoices(int nextIndex)
    {
        indexToGo = nextIndex;
        Persistent.Karma -=1;
        cutSceneAS.PlayOneShot(karmaDownFB);
        Invoke("ChangeSceneIndex", 0.25f);
    }

    /// <summary>
    /// Jumps after the same 0.25 s without touching karma or playing feedback.
    /// </summary>
    void NullKarmaChoices(int nextIndex)
    {
        indexToGo = nextIndex;

        Invoke("ChangeSceneIndex", 0.25f);
    }

    /// <summary>
    /// Entry point for every step change. indexToGo is copied unchanged, so callers must set it
    /// first; being public, this method can also be called from outside the class.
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
    /// Turns taps into a per-frame trigerClick value, which is 2 on a double tap. Example with
    /// clickdelay 0.5: a tap at 10.0 s sets clicked to 1 and clicktime to 10.0. A tap at 10.3 s
    /// makes clicked 2 within the delay, so clicktime becomes 0; since Time.time is above 1,
    /// trigerClick becomes 2 that frame and clicked returns to 0. On the next call trigerClick
    /// drops back to clicked, which is 0.
    /// </summary>
    void DoubleClick() //only for mobile
    {
        if (Input.GetMouseButtonDown(0))
        {
            clicked++;
            // A tap that comes clickdelay or more after the previous one starts a new count
            // instead of completing a double tap.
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
        // Publishes the count once more than a second has passed since clicktime, so a lone tap
        // reports 1 about a second later.
        if (Time.time - clicktime > 1)
        {
            trigerClick = clicked;
            clicked = 0;
        }
    }

}
