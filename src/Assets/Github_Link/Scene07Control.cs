/*
 * Runs the chapter as a numbered state machine: SceneIndex selects a case in UpdateScene, which
 * sets up objects, audio and static control flags for that step. Timed cutscenes store the next
 * index in indexToGo and schedule ChangeSceneIndex with Invoke, while the battle, Carlos and Vera
 * scripts set indexToGo and call ChangeSceneIndex directly. Cutscenes can be skipped with Space or
 * a double tap, choices are answered by arrow keys or the public choice methods, and free roam at
 * index 3 has a countdown that forces index 4.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class Scene07Control : MonoBehaviour
{
    /// <summary>
    /// Current step; ChangeSceneIndex copies indexToGo into it and reruns UpdateScene.
    /// </summary>
    public int SceneIndex;
    public int indexToGo;
    public GameObject JoystickUi;
    public GameObject choicePanel;
    public GameObject player;
    public GameObject audioCutScene;
    public GameObject followVeraSetup;
    public GameObject HeadsetPng;
    public GameObject BatalhaHUD;
    public GameObject BatalhaSetUp;
    public GameObject ambienciaBug;

    public Text titleDebug;
    public Text textDebug;
    public Text leftChoiceDebug;
    public Text rigthChoiceDebug;

    public AudioClip karmaUpFB;
    public AudioClip karmaDownFB;
    public AudioClip Cutscene01;
    public AudioClip CutsceneCarro;
    public AudioClip CSEncontroJannet;
    public AudioClip CSMarleneVenceNaoMata;
    public AudioClip GECarroApto;
    public AudioClip EscolhaBeijar;
    public AudioClip EscolhaRecuar;
    public AudioClip EscolhaClaro;
    public AudioClip EscolhaMelhorNao;
    public AudioClip FimComJannet;
    public AudioClip FimSemJannet;
    public AudioClip gameOver;
    public AudioClip celeiro;
    public AudioClip apto;

    public AudioSource cutSceneAS;
    public AudioSource cutSceneAmbienceAS;
    public ResonanceAudioSource playerRessonanAS;
    public BattleScene07 BatalhaScript;

    public AudioClip EscolhasRecuarOuBeijarPc;
    public AudioClip EscolhasRecuarOuBeijarMobile;
    public bool isMobile;
    public bool inCutScene;

    bool startTimer;
    public float investigationMaxTime;
    /// <summary>
    /// Double-tap state: clicked counts taps, clicktime stamps the first tap, and trigerClick is
    /// the count handed to Update.
    /// </summary>
    float clickdelay = 0.5f;
    float clicked;
    float clicktime;
    public float investigationTimer;
    float trigerClick;

    // Start is called before the first frame update
    void Start()
    {
        // Static flags in other classes are reset here, so movement stays locked until index 3
        // turns it on.
        TurotialControl.tutorialIndex = 3;
        DetectWall.onWall = false;
        OneJoyMobileControlChara.CanWalk = false;
        PcControlChara.CanWalk = false;
        JoystickUi.SetActive(false);
        choicePanel.SetActive(false);
        player.SetActive(false);
        followVeraSetup.SetActive(false);
        audioCutScene.SetActive(true);
        BatalhaHUD.SetActive(false);
        BatalhaSetUp.SetActive(false);
        BatalhaScript.enabled = false;

        SceneIndex = 1;
        UpdateScene();
        // Overrides any value set in the Inspector, giving 600 seconds of free roam.
        investigationMaxTime = 600;
        investigationTimer = investigationMaxTime;
        // Records index 7 as the saved chapter and saves at once.
        Persistent.MasterSceneIndex = 7;
        Persistent.SaveGame();

    }
    // Update is called once per frame
    void Update()
    {
        if(isMobile == false)
        {
            if(choicePanel.activeSelf == true && Input.GetKeyDown(KeyCode.LeftArrow))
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
        // Skipping stops the cutscene audio and cancels the pending timed ChangeSceneIndex before
        // jumping to indexToGo, so the step is not advanced twice.
        if(inCutScene == true)
        {
            if(isMobile == true)
            {
                DoubleClick();
                // trigerClick is 2 only on the frame a double tap completes.
                if(trigerClick == 2)
                {
                    cutSceneAS.Stop();
                    CancelInvoke("ChangeSceneIndex");
                    ChangeSceneIndex();
                }
            }
            else
            {
                if(Input.GetKeyDown(KeyCode.Space))
                {
                    cutSceneAS.Stop();
                    CancelInvoke("ChangeSceneIndex");
                    ChangeSceneIndex();
                }
            }
        }

        if (startTimer == true)
        {
            investigationTimer -= Time.deltaTime;
            // On expiry the scene moves to index 4 only if it is still at free roam; either way
            // the timer is reset and stopped.
            if(investigationTimer < 0)
            {
                if (SceneIndex == 3)
                {
                CancelInvoke("ChangeSceneIndex");
                indexToGo = 4;
                ChangeSceneIndex();
                    
                }
                investigationTimer = investigationMaxTime;
                startTimer = false;
            }
        }
    }
    void UpdateScene()
    {
        // Timed cases chain by their CutScene target: 1 to 2 to 3 after 92 and 11 seconds, 4 to 5
        // (the battle) after 37, and 6 to 7 to 8, which ends at the choice. Then 9 to 13 to 15 and
        // 10 to 12 to 14 both reach 16 (the credits), while 17 plays game over and 18 returns to
        // the menu.
        switch (SceneIndex)
        {
            case 1:
                CutScene(2, 92, "","");
                cutSceneAS.PlayOneShot(Cutscene01);
                break;
            case 2:
                CutScene(3, 11, "", "");
                cutSceneAS.PlayOneShot(CutsceneCarro);
                break;
            case 3:
                titleDebug.text = "";
                textDebug.text = "";
                inCutScene = false;
                PcControlChara.CanWalk = true;
                OneJoyMobileControlChara.CanWalk = true;
                player.SetActive(true);
                followVeraSetup.SetActive(true);
                JoystickUi.SetActive(true);
                audioCutScene.SetActive(false);
                // Switching it off and on in one call runs its components' OnDisable and then
                // OnEnable, restarting whatever they start on enable.
                ambienciaBug.SetActive(false);
                ambienciaBug.SetActive(true);
                HeadsetPng.SetActive(false);
                // Starts the investigation countdown handled in Update.
                startTimer= true;
                break;
            case 4:
                audioCutScene.SetActive(true);
                player.SetActive(false);
                followVeraSetup.SetActive(false);
                PcControlChara.CanWalk = false;
                OneJoyMobileControlChara.CanWalk = false;
                JoystickUi.SetActive(false);
                CutScene(5, 37, "", "");
                cutSceneAS.PlayOneShot(CSEncontroJannet);
                cutSceneAmbienceAS.clip = celeiro;
                cutSceneAmbienceAS.Play();
                break;
            case 5:
                titleDebug.text = "";
                textDebug.text = "";
                audioCutScene.SetActive(false);
                BatalhaHUD.SetActive(true);
                BatalhaSetUp.SetActive(true);
                // Turning the battle script on lets its Update and coroutines run from this step.
                BatalhaScript.enabled = true;
                inCutScene = false;
                HeadsetPng.SetActive(false);
                break;
            case 6:
                audioCutScene.SetActive(true);
                BatalhaHUD.SetActive(false);
                BatalhaSetUp.SetActive(false);
                BatalhaScript.enabled = false;
                inCutScene = true;
                // Waits 284 seconds before moving to index 7 unless skipped.
                CutScene(7, 284, "", "");
                cutSceneAS.PlayOneShot(CSMarleneVenceNaoMata);
                cutSceneAmbienceAS.Stop();
                break;
            case 7:
                CutScene(8,66,"","");
                cutSceneAS.PlayOneShot(GECarroApto);
                cutSceneAmbienceAS.clip = apto;
                cutSceneAmbienceAS.Play();
                break;
            case 8:
                // No timed advance here; the next step waits for LeftChoices or RightChoices, and
                // with inCutScene false the step cannot be skipped.
                Escolhas("","");
                if(isMobile == true)
                {
                    cutSceneAS.PlayOneShot(EscolhasRecuarOuBeijarMobile);
                }
                else
                {
                    cutSceneAS.PlayOneShot(EscolhasRecuarOuBeijarPc);
                }
                break;
            case 9:
                CutScene(13, 31, "", "");
                cutSceneAS.PlayOneShot(EscolhaRecuar);
                break;
            case 10:
                CutScene(12, 31, "", "");
                cutSceneAS.PlayOneShot(EscolhaBeijar);
                break;
            case 12:
                CutScene(14, 19, "", "");
                cutSceneAS.PlayOneShot(EscolhaClaro);
                break;
            case 13:
                CutScene(15, 37, "", "");
                cutSceneAS.PlayOneShot(EscolhaMelhorNao);
                break;
            case 14:
                CutScene(16, 48, "", "");
                cutSceneAS.PlayOneShot(FimComJannet);
                break;
            case 15:
                CutScene(16, 77, "", "");
                cutSceneAS.PlayOneShot(FimSemJannet);
                break;
            case 16:
                if (isMobile== true)
                {
                    SceneLoader.LoadScene("CreditosMob");
                }
                else
                {
                    SceneLoader.LoadScene("CreditosPc");
                }
                break; 
            case 17:
                OneJoyMobileControlChara.CanWalk = false;
                PcControlChara.CanWalk = false;
                JoystickUi.SetActive(false);
                choicePanel.SetActive(false);
                player.SetActive(false);
                followVeraSetup.SetActive(false);
                audioCutScene.SetActive(true);
                BatalhaHUD.SetActive(false);
                BatalhaSetUp.SetActive(false);
                BatalhaScript.enabled = false;
                // Raises the player's resonance gain for the game-over audio; index 18 sets it
                // back to 0 before loading the menu.
                playerRessonanAS.gainDb = 15f;
                cutSceneAS.PlayOneShot(gameOver);
                CutScene(18, 15, "", "");

                break;
            case 18:

                playerRessonanAS.gainDb = 0f;
                if (isMobile == true)
                {
                    SceneLoader.LoadScene("MainMenuMob");
                }
                else
                {
                    SceneLoader.LoadScene("MainMenuPc");
                }
                break;
        }

    }
    #region methods
    /// <summary>
    /// Every timed step goes through here: it marks the step as skippable, stores the target index
    /// and schedules ChangeSceneIndex after trasitionTime seconds, which Update's skip path
    /// cancels.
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
    /// Shows the choice panel and clears inCutScene, so Space or a double tap no longer skip; the
    /// arrow keys in Update act only while the panel is active.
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



    // ******** * Choices Methods
    public void LeftChoices()
    {
        // With the panel hidden first, a second arrow press during the 0.25-second delay is
        // ignored by the key handling in Update.
        choicePanel.SetActive(false);
        cutSceneAS.Stop();
        // At index 8, left leads to 9 with no karma change; at index 11 it adds karma and leads to
        // 12.
        if (SceneIndex == 8)
        {
            NullKarmaChoices(9);
        }
        else if (SceneIndex == 11)
        {
            KarmaUPChoices(12);
        }
    }
    public void RightChoices()
    {
        choicePanel.SetActive(false);
        cutSceneAS.Stop();
        if (SceneIndex == 8)
        {
            NullKarmaChoices(10);
        }
        else if (SceneIndex== 11)
        {
            KarmaUPChoices(13);
        }
    }
    /// <summary>
    /// The karma methods change Persistent.Karma by one, play the matching cue and advance after
    /// 0.25 seconds.
    /// </summary>
    void KarmaUPChoices(int nextIndex)
    {
        indexToGo = nextIndex;
        Persistent.Karma = Persistent.Karma + 1;
        cutSceneAS.PlayOneShot(karmaUpFB);
        Invoke("ChangeSceneIndex", 0.25f);
    }
    void KarmaDownChoices(int nextIndex)
    {
        indexToGo = nextIndex;
        Persistent.Karma= Persistent.Karma - 1;
        cutSceneAS.PlayOneShot(karmaDownFB);
        Invoke("ChangeSceneIndex", 0.25f);
    }
    void NullKarmaChoices(int nextIndex)
    {
        indexToGo = nextIndex;
        Invoke("ChangeSceneIndex", 0.25f);
    }
    /// <summary>
    /// Entry point for moving between steps, used by the timers here and by the battle, Carlos and
    /// Vera scripts.
    /// </summary>
    public void ChangeSceneIndex()
    {
        SceneIndex = indexToGo;
        UpdateScene();
    }
    // ********* Cutscene double-click
    void DoubleClick()
    {
        // Example: a tap at 10.0 s sets clicked to 1 and clicktime to 10.0. A tap at 10.3 s makes
        // clicked 2; the next check keeps it at 2 and zeroes clicktime, and the last check then
        // copies 2 into trigerClick and clears clicked in that same frame.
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
        // With clicktime at 0 or more than a second old, this runs every frame, so trigerClick
        // drops back to 0 on the next frame; a lone tap is reported as 1 once a second has passed.
        if (Time.time - clicktime > 1)
        {
            trigerClick = clicked;
            clicked = 0;
        }
    }
    #endregion
}
