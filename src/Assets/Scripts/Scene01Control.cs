/*
 * Drives the first gameplay scene as a numbered state machine held in the static Scene01Index.
 * SceneUpdate performs the step for the current index. Timed steps call ChangeState, which marks a
 * cutscene and schedules Trasition by name to move to the stored nextIndex. Choice steps show the
 * panel and wait for LeftChoices or RightChoices to pick the next index. Update reads the arrow
 * keys for choices and Escape for the menu on PC, and lets Space or a double tap end the current
 * cutscene early. Endings leave the scene through a delayed scene load rather than another state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene01Control : MonoBehaviour
{
    /// <summary>
    /// Current step of the flow, read by SceneUpdate. It is static, so TurotialControl can set it
    /// to 1 before calling SceneUpdate, and the value belongs to the class rather than to this
    /// component.
    /// </summary>
    public static int Scene01Index;
    /// <summary>
    /// Step that the pending Trasition will move to. ChangeState writes it and Trasition reads it.
    /// </summary>
    private int nextIndex;


    public static bool CoffeTake = false;

    public GameObject Telefone;

    public GameObject choicePanel;

    public GameObject TVObject;

    public GameObject HeadsetPng;

    public Text TitleText;
    public Text DescriptionText;

    public Text leftChoiceDebug; // debug
    public Text rigthChoiceDebug; //debug
    public AudioSource MarleneAS;
    public AudioSource FrontAudio;

    public AudioClip MarleneBarto;
    public AudioClip CutsceneTV01;
    public AudioClip CutsceneTV02;
    public AudioClip TelCutscene01;
    public AudioClip CallNegate01;
    public AudioClip CallNegate02;
    public AudioClip CallAgainReaction;
    public AudioClip AceitarCaso;
    public AudioClip BadEnding;
    public AudioClip MobChose1;
    public AudioClip PcChose1;
    public AudioClip MobChose2;
    public AudioClip PcChose2;
    public AudioClip GatoRon;
    public AudioClip ObjetivoJanela;
    // controle de cenas
    public bool Mobile;
    /// <summary>
    /// True while a timed step is waiting on Trasition, and Update only offers the skip while it is
    /// set. ChangeState sets it, and steps 2, 5 and 7 and Escolhas clear it.
    /// </summary>
    public bool inCutScene;
    
    // double click
    float clicked = 0;
    /// <summary>
    /// Double-tap state used by DoubleClick: clicked counts presses, clicktime holds the time of
    /// the first press, clickdelay is the largest gap in seconds between the two presses, and
    /// trigerClick carries the result that Update reads.
    /// </summary>
    float clicktime = 0;
    float clickdelay = 0.5f;
    float trigerClick = 0;

    // Controle De Estados

    // 0 = escolha para o inicio
    // 1 = spawn
    // 2 = inicio
    // 3 = Janela
    // 4 = TV
    // 5 = Missao
    // 6 = Cutscene TelefoneTocando - TELA DES,OCUPADO,SALVO - Escolha *Salvar x Trabahlar
    // 7 = CallScene1 Tela de sucesso , finaliza missa principal
    // 8 = CallScene2 "A" recusa " B" Aceita tutorial combate
    // 9 = CallScene3
    // 10 = CallScene4
    // 11 = Final Demo 
    
    void Start()
    {
        // Both controllers are enabled and the choice panel is hidden, so the player can walk
        // before the flow begins. The flow starts when TurotialControl sets Scene01Index to 1 and
        // calls SceneUpdate.
        MarleneAS.volume = 0.8f;
        OneJoyMobileControlChara.CanWalk = true;
        PcControlChara.CanWalk = true;
        choicePanel.SetActive(false);
        // salvando progresso
        Persistent.MasterSceneIndex = 1;
        // Records 1 as the master scene index before saving, so the saved progress points at this
        // scene.
        Persistent.SaveGame();
    }

    void Update()
    {
        // On PC the arrow keys pick a choice, but only while the choice panel is visible.
        if (!Mobile)
        {
            if (choicePanel.activeSelf && Input.GetKeyDown(KeyCode.LeftArrow))
            {
                 LeftChoices();
            }

            else if (choicePanel.activeSelf && Input.GetKeyDown(KeyCode.RightArrow))
            {
                RightChoices();
            }
        }
        // escpar para o menu
        if (!Mobile)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape leaves for the PC main menu from any step.
                SceneLoader.LoadScene("MainMenuPc");
            }
        }
        // pular cutscene
        if (inCutScene)
        {
            // Skipping stops the narration and cancels the scheduled Trasition, so it cannot fire
            // a second time later. It then runs Trasition at once, which jumps straight to
            // nextIndex.
            if (Mobile)
            {

                DoubleClick();
                // trigerClick equals 2 only on the call in which DoubleClick has just seen a
                // second press.
                if (trigerClick == 2)
                {
                    MarleneAS.Stop();
                    CancelInvoke("Trasition");
                    Trasition();
                }
            }
            else
            {
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    MarleneAS.Stop();
                    CancelInvoke("Trasition");
                    Trasition();
                }
            }
        }

    }

    /// <summary>
    /// Runs the step named by Scene01Index. Each branch sets movement, UI and narration for that
    /// step. Any value without a branch, such as 0 or 4, does nothing.
    /// </summary>
    public void SceneUpdate() // fluxo do jogo.
    {
        // 2 = Fala init, anda
        if (Scene01Index == 1)
        {
            // Step 1 locks both controllers during the opening narration and moves to step 2 after
            // 29 seconds.
            FrontAudio.PlayOneShot(GatoRon);
            // 2 = Fala init, anda
            OneJoyMobileControlChara.CanWalk = false;
            PcControlChara.CanWalk = false;
            MarleneAS.PlayOneShot(MarleneBarto);
            HeadsetPng.SetActive(true);
            TitleText.text = "";
            DescriptionText.text = "";
            ChangeState(2, 29);
        }
        // 2
        else if (Scene01Index == 2)
        {
            // 2 = Libera player para se movimentar livremente
            inCutScene = false;
            // Stopping FrontAudio ends the one-shot started in step 1 if it is still playing. This
            // matters when step 1 is skipped early.
            FrontAudio.Stop();
            OneJoyMobileControlChara.CanWalk = true;
            PcControlChara.CanWalk = true;
            TitleText.text = "";
            DescriptionText.text = "";
            HeadsetPng.SetActive(false);
 
        }
        // cena TV
        else if (Scene01Index == 3)
        {

            // TV step: hides the TV object, locks movement and hands on to step 5 after 86 seconds
            // of narration.
            TVObject.SetActive(false);
            OneJoyMobileControlChara.CanWalk = false;
            PcControlChara.CanWalk = false;
            TitleText.text = "";
            DescriptionText.text = "";
            MarleneAS.PlayOneShot(CutsceneTV01);
            HeadsetPng.SetActive(true);
            ChangeState(5, 86); // pular tempo das falas ->86 original
        }
        // cena 4
        else if (Scene01Index == 5)
        {
            // Step 5 frees movement and plays the window objective cue on FrontAudio.
            inCutScene = false;
            OneJoyMobileControlChara.CanWalk = true;
            PcControlChara.CanWalk = true;
            HeadsetPng.SetActive(false);
            TitleText.text = "";
            FrontAudio.PlayOneShot(ObjetivoJanela);

            if (CoffeTake)
            {
                DescriptionText.text = "";
            }
            else if (!CoffeTake)
            {
                DescriptionText.text = "";
            }

        }
        // cena 5
        else if (Scene01Index == 6)
        {
            // Second TV cutscene: locks movement and moves to step 7 after 258 seconds, unless the
            // player skips it.
            TVObject.SetActive(false);
            FrontAudio.Stop();
            OneJoyMobileControlChara.CanWalk = false;
            PcControlChara.CanWalk = false;
            TitleText.text = "";
            DescriptionText.text = "";
            MarleneAS.PlayOneShot(CutsceneTV02);
            HeadsetPng.SetActive(true);

            ChangeState(7, 258); // pular tempo das falas ->258 original
        }
        // cena 6
        else if (Scene01Index == 7)
        {
            // Step 7 frees movement and shows the phone. The flow then waits for index 8 to arrive
            // from outside this class, or from InvokeTocaNovament.
            inCutScene = false;
            OneJoyMobileControlChara.CanWalk = true;
            PcControlChara.CanWalk = true;
            Telefone.SetActive(true);
            TitleText.text = "";
            DescriptionText.text = "";
            HeadsetPng.SetActive(false);
        }
        // cena 7
        else if (Scene01Index == 8)
        {
            // Step 8 is the first decision. Movement stays locked and the prompt clip matches the
            // platform. Left leads to 9 and right leads to 10.
            OneJoyMobileControlChara.CanWalk = false;
            PcControlChara.CanWalk = false;
            Escolhas("", "");
            if (Mobile)
            {
                MarleneAS.PlayOneShot(MobChose1);
            }
            else
            {
                MarleneAS.PlayOneShot(PcChose1);
            }
        }
        // cena 8 + ligação tocando
        else if (Scene01Index == 9)
        {
            TitleText.text = "";
            DescriptionText.text = "";
            // Accepting the call: the phone is hidden, and after 148 seconds of call narration the
            // flow reaches the final choice at step 15.
            Telefone.SetActive(false);
            MarleneAS.PlayOneShot(TelCutscene01);
            HeadsetPng.SetActive(true);
            ChangeState(15, 148);// tempo das falas + tele + escolha +200
        }
        // cena 9 + ligação tocando
        else if (Scene01Index == 10)
        {
            TitleText.text = "";
            DescriptionText.text = "";
            Telefone.SetActive(false);
            // Refusing the call: after 6 seconds step 18 rings the phone again, and 2 seconds
            // after that step 11 reopens the choice. A refusal therefore comes back to a second
            // decision.
            MarleneAS.PlayOneShot(CallNegate01);
            HeadsetPng.SetActive(true);
            ChangeState(18, 6);// tempo was falas da elena + 150
        }
        // cena 12
        else if (Scene01Index == 11)
        {
            // Second decision. Left leads to 12 and right leads to 13.
            Escolhas("", "");
            HeadsetPng.SetActive(false);
            if (Mobile)
            {
                MarleneAS.PlayOneShot(MobChose1);
            }
            else
            {
                MarleneAS.PlayOneShot(PcChose1);
            }
        }
        // cena 12
        else if (Scene01Index == 12)
        {
            TitleText.text = "";
            DescriptionText.text = "";

            // Same call narration and timing as step 9, reached by accepting on the second chance.
            MarleneAS.PlayOneShot(TelCutscene01);
            Telefone.SetActive(false);
            HeadsetPng.SetActive(true);
            ChangeState(15, 148);// tempo das falas
        }
        // cena 13
        else if (Scene01Index == 13)
        {
            TitleText.text = "";
            DescriptionText.text = "";
            Telefone.SetActive(false);
            // Second refusal: after 4 seconds the bad ending at step 14 plays.
            MarleneAS.PlayOneShot(CallNegate02);
            HeadsetPng.SetActive(false);
            ChangeState(14, 4);// tempo was falas da elena + 150
        }
        // cena 14
        else if (Scene01Index == 14)
        {
            TitleText.text = "";
            DescriptionText.text = "";
            // Bad ending. There is no ChangeState here, so the index stays at 14, and
            // InvokeDeadEnd leaves the scene 15 seconds later.
            MarleneAS.PlayOneShot(BadEnding);
            HeadsetPng.SetActive(true);
            // aumento temporizador, redirecionar para o menu
            Invoke("InvokeDeadEnd", 15f);
        }
        // cena 15
        else if (Scene01Index == 15)
        {
            // Final decision. Left leads to 16, which accepts the case, and right leads to 17, the
            // bad ending.
            Escolhas("", "");
            HeadsetPng.SetActive(false);
            if (Mobile)
            {
                MarleneAS.PlayOneShot(MobChose2);
            }
            else
            {
                MarleneAS.PlayOneShot(PcChose2);
            }
        }
        // cena 16 resposta do final ok
        else if (Scene01Index == 16)
        {
            TitleText.text = "";
            DescriptionText.text = "";
            // Accepting the case: after 22 seconds InvokeCena02 loads the next gameplay scene for
            // the platform.
            MarleneAS.PlayOneShot(AceitarCaso);
            HeadsetPng.SetActive(true);
            Invoke("InvokeCena02", 22f);
        }
        // cena 16 resposta final nok
        else if (Scene01Index == 17)
        {
            TitleText.text = "";
            DescriptionText.text = "";
            // Same bad-ending sequence as step 14, reached from the final decision.
            MarleneAS.PlayOneShot(BadEnding);
            HeadsetPng.SetActive(true);
            // aumento temporizador, redirecionar para o menu
            Invoke("InvokeDeadEnd", 15f);
        }
        // reativar a call
        else if (Scene01Index == 18)
        {
            // Rings again after a refusal and returns to choice step 11 after 2 seconds.
            Telefone.SetActive(true);
            MarleneAS.PlayOneShot(CallAgainReaction);
            HeadsetPng.SetActive(true);
            ChangeState(11, 2);

        }
    }
    /// <summary>
    /// Example: ChangeState(15, 148) sets inCutScene, stores 15 and schedules Trasition 148 seconds
    /// later. Invoke takes the int as seconds.
    /// </summary>
    private void ChangeState(int indexTogo, int time)
    {
        inCutScene = true;
        nextIndex = indexTogo;
        Invoke("Trasition", time);
    }

    /// <summary>
    /// Called by name through Invoke and CancelInvoke. Renaming it means updating those strings in
    /// ChangeState and Update.
    /// </summary>
    private void Trasition()
    {
        Scene01Index = nextIndex;
        SceneUpdate();
    }

    void InvokeDeadEnd()
    {
        // Both branches load the same scene name.
        if (Mobile)
        {
            SceneLoader.LoadScene("ReguaMinisterio"); // Cena Mobile exclusiva para o projeto, mesma coisa que a Pc.
        }
        else
        {
            SceneLoader.LoadScene("ReguaMinisterio"); // Cena Pc
        }
    }
    void InvokeCena02()
    {
        // Chooses the mobile or PC build of the second gameplay scene from the Mobile flag.
        if (Mobile)
        {
            SceneLoader.LoadScene("Gameplay02Mob"); // Cena Mobile exclusiva para o projeto, mesma coisa que a Pc.
        }
        else
        {
            SceneLoader.LoadScene("Gameplay02Pc"); // Cena Pc

        }
    }


    void InvokeTocaNovament()
    {
        // Shows the phone and sets the index to 8 without calling SceneUpdate. The choice only
        // opens when SceneUpdate next runs.
        Telefone.SetActive(true);
        Scene01Index = 8;

    }
    // Escolhas Novas
    void Escolhas(string escolhaE, string escolhaD)
    {
        // Clears inCutScene, so skip input is ignored while a choice is pending. The two strings
        // only fill the left and right label texts.
        inCutScene = false;
        leftChoiceDebug.text = escolhaE;
        rigthChoiceDebug.text = escolhaD;
        TitleText.text = "";
        DescriptionText.text = "";
        choicePanel.SetActive(true);
    }

    public void LeftChoices()
    {
        choicePanel.SetActive(false);
        MarleneAS.Stop();
        // Maps each choice step to its left outcome: 8 to 9, 11 to 12 and 15 to 16. At any other
        // index, SceneUpdate below reruns the current step.
        if (Scene01Index == 8)
        {

            Scene01Index = 9;

        }
        else if (Scene01Index == 11)
        {
            Scene01Index = 12;
        }
        else if (Scene01Index == 15)
        {
            Scene01Index = 16;
        }
        SceneUpdate();
    }


    public void RightChoices()
    {
        choicePanel.SetActive(false);
        MarleneAS.Stop();
        // Right outcomes: 8 to 10, 11 to 13 and 15 to 17.
        if (Scene01Index == 8)
        {
            Scene01Index = 10;
        }
        else if (Scene01Index == 11)
        {
            Scene01Index = 13;
        }
        else if (Scene01Index == 15)
        {
            Scene01Index = 17;
        }
        SceneUpdate();
    }


   /// <summary>
   /// Turns mouse presses into a signal in trigerClick. A second press within clickdelay of the
   /// first sets clicked to 2 and zeroes clicktime, so the last check sees more than a second
   /// elapsed and copies 2 into trigerClick on that same call. Example: presses at 10.0 and 10.3
   /// give trigerClick 2 at 10.3, and the next call copies the reset count of 0. A lone press gives
   /// trigerClick 1 once a full second has passed.
   /// </summary>
   void DoubleClick()
    {
        if (Input.GetMouseButtonDown(0)) // 0 is left mouse button
        {

            clicked++;
            if (clicked == 1 || Time.time - clicktime >= clickdelay)
            {
                clicked = 1;
                clicktime = Time.time; // timer resets every single time a click is made.
            }
        }
        if (clicked > 1 && Time.time - clicktime < clickdelay)
        {
            clicked = 2;
            clicktime = 0;
        }
        if (Time.time - clicktime > 1) //no click within time range we reset
        {
            trigerClick = clicked;
            clicked = 0;
        }
    }
}
