/*
 * Runs scene 3 as a numbered state machine: SceneIndex selects a step in UpdateScene, and each
 * step plays a timed cutscene, opens a two-way choice, hands movement to the player, or loads the
 * next scene. ChangeSceneIndex copies indexToGo into SceneIndex and re-runs UpdateScene. CutScene
 * and the choice handlers schedule that call with Invoke, while skips, the timer and triggers set
 * indexToGo and call it directly. Because several paths write indexToGo and schedule delayed
 * advances, paths that jump elsewhere cancel pending ChangeSceneIndex invokes first. Walking
 * flags, progress and counters live in static classes shared with other scripts.
 */
using UnityEngine.UI;
using UnityEngine;

public class Scene03Control : MonoBehaviour
{
    [Header("referencias")]
    public GameObject JoystickUi;
    public GameObject choicePanel;
    public GameObject player;
    public GameObject audioCutScene;
    public GameObject audioRafaelPorta;
    public GameObject audioPolicial;
    public GameObject HeadsetPng;
    public GameObject ambienceSound;

    [Header("Debug")]
    public Text titleDebug;
    public Text textDebug;
    public Text leftChoiceDebug;
    public Text rigthChoiceDebug;
    /// <summary>
    /// Current step. UpdateScene acts on it, and values without a case (7, or anything above 25)
    /// fall to default and do nothing.
    /// </summary>
    public int SceneIndex;
    /// <summary>
    /// Step that the next ChangeSceneIndex call enters. Writing it again before a delayed call
    /// fires changes where that call goes.
    /// </summary>
    public int indexToGo;

    [Header("Feedbacks")]
    public AudioClip karmaUpFB;
    public AudioClip karmaDownFB;

    [Header("cutscenes")]
    public AudioClip Cutscene01;
    public AudioClip CSLigaçaoMarcio;
    public AudioClip CSLigaçaoRafael;
    public AudioClip Cutscene02;
    public AudioClip GameOver;
    public AudioClip CSDissimular;
    public AudioClip CSEnfrentar;
    public AudioClip Cutscene03;
    public AudioClip CSDisfarçar;
    public AudioClip CSNaoDisfarçar;
    public AudioClip GuiaFeddBackMarlene;
    public AudioClip telefoneDiscando;
    public AudioClip telefoneOcupado;
    public AudioClip Cutscene04;
    public AudioClip CSRafaelPorta;
    public AudioClip Cutscene05;
    public AudioClip CSPolicial;

    [Header("Escolhas")]
    public AudioClip Escolha1QuemLigarPc;
    public AudioClip Escolha1QuemLigarMob;
    public AudioClip AmbApto;
    public AudioClip AmbDelegacia;
    public AudioClip AmbSalaMarcio;
    public AudioClip Escolha2DissimularEnfrentarPc;
    public AudioClip Escolha2DissimularEnfrentarMob;
    public AudioClip Escolha3DisfarsarOuNaoPc;
    public AudioClip Escolha3DisfarsarOUNaoMob;

    public AudioSource cutSceneAS;
    public AudioSource rafaelAS;
    public AudioSource poliçaAS;
    public AudioSource PlayerAS;
    public AudioSource AmbienceAS;

    /// <summary>
    /// Raised by noise triggers and reset in Start. Its third increment triggers the jump to step
    /// 23.
    /// </summary>
    public int noiseCount;
    /// <summary>
    /// Longest gap in seconds between two taps for DoubleClick to treat them as a double tap.
    /// </summary>
    float clickdelay = 0.5f;
    public bool isMobile;
    public bool inCutScene;
    /// <summary>
    /// Set when step 18 hands over movement. The investigation countdown runs only while this is
    /// true.
    /// </summary>
    bool startTimer;
    public float investigationMaxTime;
    /// <summary>
    /// Seconds left in free roam. Start sets it to 600, so the player has ten minutes of walking
    /// time.
    /// </summary>
    public float investigationTimer;
    /// <summary>
    /// Tap count, time of the first tap, and the result latched for Update, in that order.
    /// </summary>
    float clicked = 0;
    float clicktime = 0;
    float trigerClick = 0;

    /// <summary>
    /// Walking and UI are disabled before UpdateScene enters step 1, and MasterSceneIndex is set to
    /// 3 before SaveGame runs, so the save records 3.
    /// </summary>
    void Start()
    {
        TurotialControl.tutorialIndex = 3;
        OneJoyMobileControlChara.CanWalk = false;
        PcControlChara.CanWalk = false;
        JoystickUi.SetActive(false);
        choicePanel.SetActive(false);
        player.SetActive(false);
        audioCutScene.SetActive(true);
        audioRafaelPorta.SetActive(false);
        SceneIndex = 1;
        noiseCount = 0;
        // Enters step 1, which schedules the first timed advance.
        UpdateScene();
        investigationMaxTime = 600;
        investigationTimer = investigationMaxTime;
        Persistent.MasterSceneIndex = 3;
        Persistent.SaveGame();
        
    }

    void Update()
    {
        //controle pc
        if (!isMobile && choicePanel.activeSelf == true && Input.GetKeyDown(KeyCode.LeftArrow))
        {
            LeftChoices();
        }
        else if (!isMobile && choicePanel.activeSelf == true && Input.GetKeyDown(KeyCode.RightArrow))
        {
            RightChoices();
        }
        if (!isMobile && Input.GetKeyDown(KeyCode.Escape))
        {
            SceneLoader.LoadScene("MainMenuPc");
        }
        // Skipping: during a cutscene, Space on PC or a double tap on mobile stops the audio,
        // cancels the scheduled advance and enters indexToGo at once, which CutScene has already
        // set to the following step.
        if (inCutScene == true)
        {
            if (isMobile)
            {
                DoubleClick();
                // trigerClick holds 2 for a single frame, because DoubleClick overwrites it with 0
                // on the next frame, so one double tap skips once.
                if (trigerClick == 2)
                {
                    cutSceneAS.Stop();
                    CancelInvoke("ChangeSceneIndex");
                    ChangeSceneIndex();
                }
            }
            else if(!isMobile && Input.GetKeyDown(KeyCode.Space))
            {
                cutSceneAS.Stop();
                CancelInvoke("ChangeSceneIndex");
                ChangeSceneIndex();
            }
        }

        // Counts down only while both movement flags are true, so time stops whenever walking is
        // disabled.
        if(startTimer == true && OneJoyMobileControlChara.CanWalk ==true && PcControlChara.CanWalk == true )
        {
            investigationTimer -= Time.deltaTime;
            if (investigationTimer < 0)
            {
                // Expiry forces the police ending only if the player is still in free roam (step
                // 18). In every case the timer resets and stops.
                if (SceneIndex == 18)
                {
                    CancelInvoke("ChangeSceneIndex");
                    indexToGo = 23;
                    ChangeSceneIndex();                    
                }
                investigationTimer = investigationMaxTime;
                startTimer = false;
            }
        }
    }

    /// <summary>
    /// In cases that call CutScene, the first argument is the next step and the second is the delay
    /// in seconds before it. For example, case 1 plays Cutscene01 and enters step 2 after 46 s.
    /// </summary>
    void UpdateScene()
    {
        switch (SceneIndex)
        {
            default:
                break;
            case 1:
                CutScene(2, 46, "", "");
                cutSceneAS.PlayOneShot(Cutscene01);
                AmbienceAS.Pause();
                AmbienceAS.clip = AmbApto;
                AmbienceAS.Play();
                break;

            // Choice step. LeftChoices and RightChoices map step 2 to 3 or 4.
            case 2:
                Escolhas("", "");
                if (isMobile)
                {
                    cutSceneAS.PlayOneShot(Escolha1QuemLigarMob);
                }
                else
                {
                    cutSceneAS.PlayOneShot(Escolha1QuemLigarPc);
                }
                break;

            case 3:
                CutScene(8, 114, "", "");
                cutSceneAS.PlayOneShot(CSLigaçaoMarcio);
                break;

            // The dialling branch goes 4 → 5 (busy tone) → 6, which replays the same call as step
            // 3, so both answers to the first choice reach step 8.
            case 4:
                CutScene(5, 11, "", "");
                cutSceneAS.PlayOneShot(telefoneDiscando);
                break;

            case 5:
                CutScene(6, 10, "", "");
                cutSceneAS.PlayOneShot(telefoneOcupado);
                break;

            case 6:
                CutScene(8, 114, "", "");
                cutSceneAS.PlayOneShot(CSLigaçaoMarcio);
                break;

            case 8:
                CutScene(9, 66, "", "");
                cutSceneAS.PlayOneShot(CSLigaçaoRafael);
                break;

            case 9:
                CutScene(10, 31, "", "");
                cutSceneAS.PlayOneShot(Cutscene02);
                AmbienceAS.Pause();
                AmbienceAS.clip = AmbDelegacia;
                AmbienceAS.Play();
                break;

            case 10:
                Escolhas("", "");
                if (isMobile)
                {
                    cutSceneAS.PlayOneShot(Escolha2DissimularEnfrentarMob);
                }
                else
                {
                    cutSceneAS.PlayOneShot(Escolha2DissimularEnfrentarPc);
                }
                break;

            // The two answers to the second choice shift Suspeitas by one in opposite directions,
            // and both continue at step 13.
            case 11:
                CutScene(13, 25, "", "");
                cutSceneAS.PlayOneShot(CSDissimular);
                Persistent.Suspeitas -= 1;
                break;

            case 12:
                CutScene(13, 21, "", "");
                cutSceneAS.PlayOneShot(CSEnfrentar);
                Persistent.Suspeitas += 1;
                break;

            case 13:
                CutScene(14, 21, "", "");
                cutSceneAS.PlayOneShot(Cutscene03);
                break;

            case 14:
                Escolhas("", "");
                if (isMobile)
                {
                    cutSceneAS.PlayOneShot(Escolha3DisfarsarOUNaoMob);
                }
                else
                {
                    cutSceneAS.PlayOneShot(Escolha3DisfarsarOuNaoPc);
                }
                break;

            // The third choice works the same way, with both branches continuing at step 17.
            case 15:
                CutScene(17, 6, "", "");
                cutSceneAS.PlayOneShot(CSDisfarçar);
                Persistent.Suspeitas -= 1;
                break;

            case 16:
                CutScene(17, 5, "", "");
                cutSceneAS.PlayOneShot(CSNaoDisfarçar);
                Persistent.Suspeitas += 1;
                break;

            case 17:
                CutScene(18, 93, "", "");
                cutSceneAS.PlayOneShot(Cutscene04);
                break;

            // Free-roam step. Nothing is scheduled here, so progress comes from triggers calling
            // ChangeSceneIndex or from the timer and noise jumps to step 23.
            case 18:
                inCutScene = false;
                titleDebug.text = "";
                textDebug.text = "";
                OneJoyMobileControlChara.CanWalk = true;
                PcControlChara.CanWalk = true;
                JoystickUi.SetActive(true);
                player.SetActive(true);
                audioCutScene.SetActive(false);
                HeadsetPng.SetActive(false);
                PlayerAS.PlayOneShot(GuiaFeddBackMarlene);
                ambienceSound.SetActive(false);
                ambienceSound.SetActive(true);
                startTimer = true;
                break;

            // Sets the Documentos flag and then enters step 20 one second later.
            case 19://investigacao get doc
                CutScene(20, 1, "", "");
                Persistent.Documentos = 1;
                break;

            // Rafael's door clip plays from its own source while the player can still walk, and
            // step 21 follows 27 s later unless the invoke is cancelled.
            case 20:
                inCutScene = false;
                titleDebug.text = "";
                textDebug.text = "";
                audioRafaelPorta.SetActive(true);
                rafaelAS.PlayOneShot(CSRafaelPorta);
                indexToGo = 21;
                Invoke("ChangeSceneIndex", 27);
                break;

            // Takes movement away again and returns to cutscene mode. After 8 s it enters step 25,
            // which loads scene 4.
            case 21:
                CutScene(25, 8, "", "");
                audioRafaelPorta.SetActive(false);
                OneJoyMobileControlChara.CanWalk = false;
                PcControlChara.CanWalk = false;
                JoystickUi.SetActive(false);
                player.SetActive(false);
                audioCutScene.SetActive(true);
                cutSceneAS.PlayOneShot(Cutscene05);
                AmbienceAS.Pause();
                AmbienceAS.clip = AmbSalaMarcio;
                AmbienceAS.Play();
                break;

            case 22:
                break;

            // Police ending, reached from the timer, the noise count or a trigger. Step 24 follows
            // 16 s later, then step 25 loads the next scene 5 s after that.
            case 23:
                titleDebug.text = "";
                textDebug.text = "";
                audioPolicial.SetActive(true);
                poliçaAS.PlayOneShot(CSPolicial);
                OneJoyMobileControlChara.CanWalk = false;
                PcControlChara.CanWalk = false;
                JoystickUi.SetActive(false);
                HeadsetPng.SetActive(true);
                indexToGo = 24;
                Invoke("ChangeSceneIndex", 16);
                break;

            case 24:
                titleDebug.text = "";
                textDebug.text = "";
                audioPolicial.SetActive(false);
                player.SetActive(false);
                audioCutScene.SetActive(true);
                indexToGo = 25;
                cutSceneAS.PlayOneShot(GameOver);
                AmbienceAS.Pause();
                AmbienceAS.clip = AmbSalaMarcio;
                AmbienceAS.Play();
                Invoke("ChangeSceneIndex", 5);
                break;

            // Chooses the platform build of the next scene from isMobile.
            case 25:
                if (isMobile)
                {
                    SceneLoader.LoadScene("Gameplay04Mob");
                }
                else
                {
                    SceneLoader.LoadScene("Gameplay04Pc");
                }
                break;
        }
    }

    /// <summary>
    /// Marks a cutscene, stores nextIndex and schedules ChangeSceneIndex after trasitionTime
    /// seconds. The skip path in Update relies on indexToGo already holding nextIndex.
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
    /// Opens the choice panel and clears inCutScene so skip input is ignored. Nothing is scheduled,
    /// so the sequence waits for LeftChoices or RightChoices.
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
    #region Escolhas

    /// <summary>
    /// Maps the choice step to its left outcome: 2→3, 10→11, 14→15. At any other step it only hides
    /// the panel and stops the audio.
    /// </summary>
    public void LeftChoices()
    {
        choicePanel.SetActive(false);
        cutSceneAS.Stop();
        if (SceneIndex == 2)
        {
            NullKarmaChoices(3);
        }
        else if (SceneIndex == 10)
        {
            NullKarmaChoices(11);
        }

        else if (SceneIndex == 14)
        {
            NullKarmaChoices(15);
        }
    }
    /// <summary>
    /// Right outcomes: 2→4, 10→12, 14→16.
    /// </summary>
    public void RightChoices()
    {

        choicePanel.SetActive(false);
        cutSceneAS.Stop();
        if (SceneIndex == 2)
        {
            NullKarmaChoices(4);
        }
        else if (SceneIndex == 10)
        {
            NullKarmaChoices(12);
        }
        else if (SceneIndex == 14)
        {
            NullKarmaChoices(16);
        }
    }

    void KarmaUPChoices(int nextIndex)
    {
        indexToGo = nextIndex;
        Persistent.Karma += 1;
        cutSceneAS.PlayOneShot(karmaUpFB);
        Invoke("ChangeSceneIndex", 0.25f);
    }

    void KarmaDownChoices(int nextIndex)
    {
        indexToGo = nextIndex;
        Persistent.Karma -= 1;
        cutSceneAS.PlayOneShot(karmaDownFB);
        Invoke("ChangeSceneIndex", 0.25f);
    }

    /// <summary>
    /// Enters nextIndex after 0.25 s without changing Karma.
    /// </summary>
    void NullKarmaChoices(int nextIndex)
    {
        indexToGo = nextIndex;

        Invoke("ChangeSceneIndex", 0.25f);
    }
    #endregion

    /// <summary>
    /// Whatever indexToGo holds at the moment of the call becomes the new step, so callers set
    /// indexToGo first.
    /// </summary>
    public void ChangeSceneIndex()
    {
        SceneIndex = indexToGo;
        UpdateScene();
    }

    /// <summary>
    /// Example: a tap at 5.0 s sets clicked to 1 and clicktime to 5.0. A tap at 5.3 s makes clicked
    /// 2 within the 0.5 s gap, so clicktime becomes 0 and the last check latches trigerClick = 2 in
    /// that same frame. If the second tap instead comes at 5.7 s, the count restarts at 1.
    /// </summary>
    void DoubleClick()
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
        // About a second after a single tap, this latches 1 and clears the count. After a double
        // tap it latches at once because clicktime is 0, and on every later frame it latches 0.
        if (Time.time - clicktime > 1)
        {
            trigerClick = clicked;
            clicked = 0;
        }
    }

}
