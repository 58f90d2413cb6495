/*
 * Drives the second gameplay scene as a numbered sequence of cutscenes, choices and two walkable
 * sections. The current step is in SceneIndex and the next one in indexToGo. UpdateScene performs
 * a step. CutScene schedules ChangeSceneIndex by name after the narration time, while choice steps
 * wait for LeftChoices or RightChoices, which raise or lower Persistent.Karma and advance a
 * quarter second later. Later cutscenes branch on whether karma is at or below zero. Update
 * handles choice keys, Escape and skipping, and counts down a ten-minute exploration limit that
 * forces the jump to step 8.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene02Control : MonoBehaviour
{
    public GameObject JoystickUi;
    public GameObject choicePanel;

    public GameObject player;
    public GameObject audioCutScene;
    public GameObject cenario1;
    public GameObject cenario2;
    public GameObject elevador;
    public GameObject elevadorPorta;
    public GameObject streetAmbience;
    public GameObject HeadsetPng;
    public GameObject EMusicSound;

    public Text titleDebug;
    public Text textDebug; // debug
    public Text leftChoiceDebug; // debug
    public Text rigthChoiceDebug; //debug

    /// <summary>
    /// SceneIndex is the step being shown and indexToGo is the step ChangeSceneIndex moves to.
    /// indexToGo is public, so IndexChangeTrigger can set it and then call ChangeSceneIndex.
    /// </summary>
    public int SceneIndex;
    public int indexToGo;

    public AudioClip karmaUpFB;
    public AudioClip karmaDownFB;
    public AudioClip elevatorClose;
    public AudioClip elevatorOpen;

    // narração cena
    public AudioClip Cutscene01Porteiro;
    public AudioClip Escolhas01PorteiroMob;
    public AudioClip Escolhas01PorteiroPC;
    public AudioClip Escolha01Caso1;
    public AudioClip Escolha01Caso2;
    public AudioClip FeedbackObjetivo01Elevador; // elevador da origem so objetivo1
    public AudioClip Cutscene02Vinicius;
    public AudioClip Escolha02VeraPc;
    public AudioClip Escolha02VeraMob;
    public AudioClip Escolha02Caso1;
    public AudioClip Escolha02Caso2;
    public AudioClip Escolha03ApressarOuNaoPC;
    public AudioClip Escolha03ApressarOuNaoMob;
    public AudioClip Escolha03Caso1;
    public AudioClip Escolha03Caso2;
    public AudioClip Escolha04DiretaOuGentilMob;
    public AudioClip Escolha04DiretaOuGentilPC;
    public AudioClip Escolha04Caso1;
    public AudioClip Escolha04Caso2;
    public AudioClip Escolha05CalorosaOuFriaMob;
    public AudioClip Escolha05CaloroaOuFriaPC;
    public AudioClip Escolha05Caso1;
    public AudioClip Escolha05Caso2;
    public AudioClip Pergunta01;
    public AudioClip Resposta1Caso1;
    public AudioClip Resposta1Caso2;
    public AudioClip Pergunta02;
    public AudioClip Resposta02;
    public AudioClip Pergunta03;
    public AudioClip Resposta3Caso1;
    public AudioClip Resposta3Caso2;
    public AudioClip Pergunta04;
    public AudioClip Resposta04;
    public AudioClip Pergunta05;
    public AudioClip Resposta05;
    public AudioClip Pergunta06;
    public AudioClip Resposta06;
    public AudioClip Pergunta07;
    public AudioClip Resposta07Ini;
    public AudioClip Resposta07Caso1;
    public AudioClip Resposta07Caso2;
    public AudioClip PerguntaEResposta08;
    public AudioClip Cutscene04;


    /// <summary>
    /// cutSceneAS carries narration and choice feedback, which skipping and choosing stop.
    /// elevatorAS plays the door sounds.
    /// </summary>
    public AudioSource cutSceneAS;
    public AudioSource elevatorAS;
    public AudioSource marleneAS;
    public AudioSource ElevadorMusica;
    
    public bool isMobile;
    public bool inCutScene = false;
    /// <summary>
    /// Set at step 5 and cleared when the exploration time runs out.
    /// </summary>
    bool startTimer = false;
    /// <summary>
    /// Start overwrites this with 600, replacing any value set in the Inspector.
    /// </summary>
    public float investigationMaxTime;
    /// <summary>
    /// Seconds left to explore, counting down from investigationMaxTime.
    /// </summary>
    public float investigationTimer = 0;

    // double click
    float clicked = 0;
    /// <summary>
    /// Double-tap state for DoubleClick, handled the same way as in Scene01Control.
    /// </summary>
    float clicktime = 0;
    float clickdelay = 0.5f;
    float trigerClick = 0;


    void Start()
    {
        // Start shows only the opening cutscene: player, joystick, level pieces and elevator are
        // hidden and both controllers are locked. Setting the static tutorialIndex to 3 puts it
        // past both tutorial steps that TurotialControl checks.
        cutSceneAS.volume = 0.6f;
        // configurações da tela.
        TurotialControl.tutorialIndex = 3;
        OneJoyMobileControlChara.CanWalk = false;
        PcControlChara.CanWalk = false;
        JoystickUi.SetActive(false);
        choicePanel.SetActive(false);
        player.SetActive(false);
        audioCutScene.SetActive(true);
        streetAmbience.SetActive(true);
        cenario1.SetActive(false);
        elevador.SetActive(false);
        elevadorPorta.SetActive(false);
        EMusicSound.SetActive(false);
        // Starts the first cutscene at once. The timer values set below are not read until step 5
        // sets startTimer.
        SceneIndex = 1;
        UpdateScene();
        // timer
        investigationMaxTime = 600; // 10 minutos
        // The countdown starts full at 600 seconds.
        investigationTimer = investigationMaxTime; // timer inicia com o maximo fixado.
        // salvando progresso
        Persistent.MasterSceneIndex = 2;
        // Records 2 as the master scene index before saving progress.
        Persistent.SaveGame();
    }


    void Update()
    {
        // escolhas
        if (!isMobile)
        {
            // On PC the arrow keys pick a choice, but only while the panel is visible.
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
        if (!isMobile)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SceneLoader.LoadScene("MainMenuPc");
            }
        }
        // pular cutscene
        if (inCutScene)
        {
            // Skipping stops the narration, cancels the scheduled ChangeSceneIndex so it cannot
            // fire later as well, and calls it now, jumping to indexToGo.
            if (isMobile)
            {
                DoubleClick();
                if (trigerClick == 2)
                {
                    cutSceneAS.Stop();
                    CancelInvoke("ChangeSceneIndex");
                    ChangeSceneIndex();
                }
            }
            else
            {
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    cutSceneAS.Stop();
                    CancelInvoke("ChangeSceneIndex");
                    ChangeSceneIndex();
                }
            }
        }

        // timer exploração
        if (startTimer && OneJoyMobileControlChara.CanWalk && PcControlChara.CanWalk)
        {
            // The countdown only runs while both controllers allow walking, so the elevator ride
            // at step 6, where movement is locked, pauses it. Example: starting at 600, the limit
            // is reached after 600 seconds of walking at steps 5 and 7 combined.
            investigationTimer -= Time.deltaTime;
            // When time runs out at step 5, 6 or 7, any scheduled step change is cancelled and the
            // flow jumps to the cutscene at step 8. At other steps only the reset below happens.
            if(investigationTimer < 0)
            {
                if (SceneIndex == 5)
                {
                    CancelInvoke("ChangeSceneIndex");
                    indexToGo = 8;
                    ChangeSceneIndex();
                }
                else if (SceneIndex == 6)
                {
                    CancelInvoke("ChangeSceneIndex");
                    indexToGo = 8;
                    ChangeSceneIndex();
                }
                else if (SceneIndex == 7)
                {
                    CancelInvoke("ChangeSceneIndex");
                    indexToGo = 8;
                    ChangeSceneIndex();
                }
                // finalmente o timer volta para o maximo
                investigationTimer = investigationMaxTime;
                // The reset and the cleared flag make the limit act once. Only step 5 sets
                // startTimer again.
                startTimer = false;
            }
        }
    }

    /// <summary>
    /// Performs the step in SceneIndex. Values without a case, such as 12, fall to default and do
    /// nothing.
    /// </summary>
    void UpdateScene()
    {
        switch (SceneIndex)
        {
            default:
                break;
            // inicio cena jogavel

            // cutscene 01 PADRÃO
            case 1:
                // Opening cutscene, then choice step 2 after 10 seconds.
                CutScene(2, 10, "", "");
                cutSceneAS.PlayOneShot(Cutscene01Porteiro);
                break;

            // Escolhas 01
            case 2:
                // First choice. The prompt clip matches the platform, and LeftChoices or
                // RightChoices pick step 4 or 3 and adjust karma.
                Escolhas("", "");
                if (isMobile)
                {
                    cutSceneAS.PlayOneShot(Escolhas01PorteiroMob);
                }
                else
                {
                    cutSceneAS.PlayOneShot(Escolhas01PorteiroPC);
                }
                break;

            // prosseguir caso 1
            case 3:
                // Steps 3 and 4 both lead to step 5, after 20 and 4 seconds.
                CutScene(5, 20, "", "");
                cutSceneAS.PlayOneShot(Escolha01Caso1);
                break;

            // Prosseguir caso 2
            case 4:
                CutScene(5, 4, "", "");
                cutSceneAS.PlayOneShot(Escolha01Caso2);
                break;

            //inicio elevador 1
            case 5:
                // First walkable section: the cutscene audio and street ambience stop, and the
                // player, joystick, first level piece and elevator appear. The exploration timer
                // starts here.
                inCutScene = false;
                audioCutScene.SetActive(false);
                streetAmbience.SetActive(false);
                JoystickUi.SetActive(true);
                player.SetActive(true);
                cenario1.SetActive(true);
                elevador.SetActive(true);
                HeadsetPng.SetActive(false);
                OneJoyMobileControlChara.CanWalk = true;
                PcControlChara.CanWalk = true;
                titleDebug.text = "";
                textDebug.text = "";
                startTimer = true; // starta o temporizador
                break;

            // moveElevador 1
            case 6:
                // Elevator ride. No case in this switch schedules step 6, so it is entered when
                // indexToGo is set to 6 and ChangeSceneIndex is called, as IndexChangeTrigger
                // does. Step 7 follows after 15 seconds, and inCutScene stays false, so the ride
                // cannot be skipped.
                inCutScene = false;
                cenario1.SetActive(false);
                elevadorPorta.SetActive(true);
                indexToGo = 7;
                Invoke("ChangeSceneIndex", 15);
                titleDebug.text = "";
                textDebug.text = "";
                elevatorAS.PlayOneShot(elevatorClose);
                OneJoyMobileControlChara.CanWalk = false;
                PcControlChara.CanWalk = false;
                EMusicSound.SetActive(true);
                break;

            case 7:
                // Doors open onto the second level piece and movement is freed. Step 8 then
                // follows from a trigger or from the timer running out.
                inCutScene = false;
                elevadorPorta.SetActive(false);
                EMusicSound.SetActive(false);
                cenario2.SetActive(true);
                titleDebug.text = "";
                textDebug.text = "";
                elevatorAS.PlayOneShot(elevatorOpen);
                OneJoyMobileControlChara.CanWalk = true;
                PcControlChara.CanWalk = true;
                break;

            // Cutscene de Vinicius
            case 8:
                // Hides the whole walkable level and locks movement before the cutscene, which
                // hands on to choice step 9 after 83 seconds.
                elevador.SetActive(false);
                cenario2.SetActive(false);
                player.SetActive(false);
                JoystickUi.SetActive(false);
                OneJoyMobileControlChara.CanWalk = false;
                PcControlChara.CanWalk = false;
                audioCutScene.SetActive(true);
                CutScene(9, 83, "", " ");
                cutSceneAS.PlayOneShot(Cutscene02Vinicius);
                break;

            // escolhas 02 -Vera
            case 9:
                // Second choice. Left raises karma and goes to 10, and right lowers it and goes to
                // 11.
                Escolhas("", "");
                if (isMobile)
                {
                    cutSceneAS.PlayOneShot(Escolha02VeraMob);
                }
                else
                {
                    cutSceneAS.PlayOneShot(Escolha02VeraPc);
                }
                break;

            // progressão Vera Buscando caso -2
            case 10:
                // Steps 10 and 11 both lead to choice step 13, after 20 and 18 seconds.
                CutScene(13, 20, "", "");
                cutSceneAS.PlayOneShot(Escolha02Caso1);
                break;

            // progressão Vera Deixando Caso +1
            case 11:
                CutScene(13, 18, "", "");
                cutSceneAS.PlayOneShot(Escolha02Caso2);
                break;

            // escolhas 03 - Ligação
            case 13:
                // Third choice. Left raises karma and goes to 14, and right lowers it and goes to
                // 15.
                Escolhas("", "");
                if (isMobile)
                {
                    cutSceneAS.PlayOneShot(Escolha03ApressarOuNaoMob);
                }
                else
                {
                    cutSceneAS.PlayOneShot(Escolha03ApressarOuNaoPC);
                }
                break;

            // Progressão de caso Apressar buscando -2
            case 14:
                // Steps 14 and 15 both lead to choice step 16, after 11 and 6 seconds.
                CutScene(16, 11, "", "");
                cutSceneAS.PlayOneShot(Escolha03Caso1);
                break;

            //  Apressar deixando caso 5 +1
            case 15:
                CutScene(16, 6, "", "");
                cutSceneAS.PlayOneShot(Escolha03Caso2);
                break;

            // Escolhas 04 - Caso 
            case 16:
                // Fourth choice. Left lowers karma and goes to 17, and right raises it and goes to
                // 18.
                Escolhas("", "");
                if (isMobile)
                {
                    cutSceneAS.PlayOneShot(Escolha04DiretaOuGentilMob);
                }
                else
                {
                    cutSceneAS.PlayOneShot(Escolha04DiretaOuGentilPC);
                }
                break;

            // Progressão de caso direta -2
            case 17:
                // Steps 17 and 18 both lead to the last choice at step 19, after 76 and 65
                // seconds.
                CutScene(19, 76, "", "");
                cutSceneAS.PlayOneShot(Escolha04Caso1);
                break;

            // Progressão de caso Gentil +1
            case 18:
                CutScene(19, 65, "", "");
                cutSceneAS.PlayOneShot(Escolha04Caso2);
                break;

            // escolhas 05 - Caso 
            case 19:
                // Fifth choice. Left lowers karma and goes to 20, and right raises it and goes to
                // 21.
                Escolhas("", "");
                if (isMobile)
                {
                    cutSceneAS.PlayOneShot(Escolha05CalorosaOuFriaMob);
                }
                else
                {
                    cutSceneAS.PlayOneShot(Escolha05CaloroaOuFriaPC);
                }
                break;

            // Progressão de caso -2
            case 20:
                // Steps 20 and 21 both lead to the karma-dependent cutscene at step 32.
                CutScene(32, 7, "", "");
                cutSceneAS.PlayOneShot(Escolha05Caso1);
                break;

            // Progressão de caso +2
            case 21:
                CutScene(32, 15, "", "");
                cutSceneAS.PlayOneShot(Escolha05Caso2);
                break;

            // Cutscene 03 PA
            case 32:

                // Example: if Persistent.Karma was 0 on entering the scene and the five choices
                // went up, down, up, up, down, it is 1 here, so the flow goes to step 23. At 0 or
                // below it goes to step 22.
                if (Persistent.Karma <= 0) // continua buscando ou ligação 5 > direciona para o caso ruim
                {
                    CutScene(22, 5, "", "");
                }
                else
                {
                    CutScene(23, 5, "", "");
                }
                cutSceneAS.PlayOneShot(Pergunta01);
                break;

            // cutscene desperdiçando o caso ou não deixando o caso
            // cutscene 01 - comandante negando
            case 22:
                // Steps 22 and 23 rejoin at step 24, after 10 and 15 seconds.
                CutScene(24, 10, "", "");
                cutSceneAS.PlayOneShot(Resposta1Caso1);
                break;

            // cutscene 02 - comandante aceitando 
            case 23:
                CutScene(24, 15, "", "");
                cutSceneAS.PlayOneShot(Resposta1Caso2);
                break;

            // cutscene 03 PB
            case 24:
                // Unbranched question and answer: 24, then 25 after 5 seconds, then 26 after 8
                // seconds.
                CutScene(25, 5, "", "");
                cutSceneAS.PlayOneShot(Pergunta02);
                break;

            // PB res
            case 25:
                CutScene(26, 8, "", "");
                cutSceneAS.PlayOneShot(Resposta02);
                break;



            // cutscene 04 PC
            case 26:
                // falha de planta
                if (Persistent.Karma <= 0)
                {
                    // Step 26 branches on karma with the same rule as step 32: 0 or below goes to
                    // 27, and above 0 goes to 28.
                    CutScene(27, 8, "", "");
                }
                // conclusão de planta
                else
                {
                    CutScene(28, 8, "", "");
                }
                cutSceneAS.PlayOneShot(Pergunta03);
                break;

            // comandante negando o caso da competição
            case 27:
                // Steps 27 and 28 rejoin at step 29, after 20 and 22 seconds.
                CutScene(29, 20, "", "");
                cutSceneAS.PlayOneShot(Resposta3Caso1);
                break;

            // comandante aceitando o caso da competição
            case 28:
                CutScene(29, 22, "", "");
                cutSceneAS.PlayOneShot(Resposta3Caso2);
                break;

 

            // PD perceber o teor decepcionado
            case 29:
                // Fixed chain from here on: 29, 30, 31, then 33, 34, 35, 36 and 37, each waiting
                // the time given to CutScene.
                CutScene(30, 5, "", "");
                cutSceneAS.PlayOneShot(Pergunta04);
                break;

            // PD res
            case 30:
                CutScene(31, 9, "", "");
                cutSceneAS.PlayOneShot(Resposta04);
                break;

           

            // questionamento competição / plantao
            case 31:
                CutScene(33, 5, "", "");
                cutSceneAS.PlayOneShot(Pergunta05);
                break;

           // declarando plantão
            case 33:
                CutScene(34, 5, "", "");
                cutSceneAS.PlayOneShot(Resposta05);
                break;

            // 3 perguntas

            // para onde vai plantão
            case 34:
                CutScene(35, 4, "", "");
                cutSceneAS.PlayOneShot(Pergunta06);
                break;

            // pq deu errado 
            case 35:
                CutScene(36, 6, "", "");
                cutSceneAS.PlayOneShot(Resposta06);
                break;

            // pq deu errado 
            case 36:
                CutScene(37, 6, "", "");
                cutSceneAS.PlayOneShot(Pergunta07);
                break;

            // resposta de vera depende do caso 
            case 37:
                // karma ruim - audio padrão
                if (Persistent.Karma <= 0)
                {
                    // Step 37 branches on karma once more. The following answer plays from step 38
                    // when karma is 0 or below, and from step 39 otherwise. Both wait 17 seconds.
                    CutScene(38, 17, "", "");
                }
                // bom - audio direferente
                else
                {
                    CutScene(39, 17, "", "");
                }
                cutSceneAS.PlayOneShot(Resposta07Ini);
                break;

            // resposta 1 dependendo do caso
            case 38:
                // Steps 38 and 39 both lead to step 40, after 33 and 34 seconds.
                CutScene(40, 33, "", "");
                cutSceneAS.PlayOneShot(Resposta07Caso1);
                break;

            // resposta 1 dependendo do caso
            case 39:
                CutScene(40, 34, "", "");
                cutSceneAS.PlayOneShot(Resposta07Caso2);
                break;

            // pergunta e resposta 08
            case 40:
                // Last cutscenes: 40 leads to 41 after 13 seconds, and 41 leads to 42 after 34
                // seconds.
                CutScene(41, 13, "", "");
                cutSceneAS.PlayOneShot(PerguntaEResposta08);
                break;

            case 41:
                CutScene(42, 34, "", "");
                cutSceneAS.PlayOneShot(Cutscene04);
                break;

            // preparar transição para Cena 03
            case 42:

                // Loads the mobile or PC build of the third gameplay scene.
                if (isMobile)
                {
                    SceneLoader.LoadScene("Gameplay03Mob"); // Cena Mobile exclusiva para o projeto, mesma coisa que a Pc.
                }
                else
                {
                    SceneLoader.LoadScene("Gameplay03Pc"); // Cena Pc
                }
                break;
        }
    }

    /// <summary>
    /// Marks a skippable cutscene, stores the next step and schedules ChangeSceneIndex after
    /// trasitionTime seconds. It also fills the two text fields and shows the headset image.
    /// Example: CutScene(9, 83, ...) moves to step 9 after 83 seconds unless skipped.
    /// </summary>
    private void CutScene(int nextIndex, int trasitionTime, string titleText, string debugText)
    {
            inCutScene = true;
            indexToGo = nextIndex;
            Invoke("ChangeSceneIndex", trasitionTime);
            titleDebug.text = titleText;
            textDebug.text = debugText;
            HeadsetPng.SetActive(true);
    }

    /// <summary>
    /// Clears inCutScene, so skip input is ignored while a choice is pending. The strings only fill
    /// the choice labels.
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
    /// Left outcomes: 2 lowers karma and goes to 4, 9 raises it and goes to 10, 13 raises it and
    /// goes to 14, 16 lowers it and goes to 17, and 19 lowers it and goes to 20. At any other index
    /// the panel is only hidden and nothing advances.
    /// </summary>
    public void LeftChoices()
    {
        choicePanel.SetActive(false);
        cutSceneAS.Stop();
        if (SceneIndex == 2)
        { 
            KarmaDownChoices(4);
            // troca de karma

        }
        else if (SceneIndex == 9)
        {   // troca de karma
            KarmaUPChoices(10);

        }
        else if (SceneIndex == 13)
        {   // troca de karma
            KarmaUPChoices(14);

        }
        else if (SceneIndex == 16)
        {   // troca de karma
            KarmaDownChoices(17);

        }
        else if (SceneIndex == 19)
        {   // troca de karma
            KarmaDownChoices(20);

        }
    }


    /// <summary>
    /// Right outcomes: 2 raises karma and goes to 3, 9 lowers it and goes to 11, 13 lowers it and
    /// goes to 15, 16 raises it and goes to 18, and 19 raises it and goes to 21.
    /// </summary>
    public void RightChoices()
    {
        choicePanel.SetActive(false);
        cutSceneAS.Stop();
        if (SceneIndex == 2)
        { 
            KarmaUPChoices(3);
        }
        else if (SceneIndex == 9)
        {   // troca de karma
            KarmaDownChoices(11);

        }
        else if (SceneIndex == 13)
        {   // troca de karma
            KarmaDownChoices(15);

        }
        else if (SceneIndex == 16)
        {   // troca de karma
            KarmaUPChoices(18);

        }
        else if (SceneIndex == 19)
        {   // troca de karma
            KarmaUPChoices(21);

        }
    }

    // sistena de karma
    private void KarmaUPChoices(int nextIndex)
    {
        // indexToGo is set before scheduling, so the delayed ChangeSceneIndex picks it up. The
        // karma change is immediate, and the step change follows 0.25 seconds after the feedback
        // sound starts.
        indexToGo = nextIndex; // próximo index da cena, troca karma, ele é instantaneo.
        Persistent.Karma ++;
        cutSceneAS.PlayOneShot(karmaUpFB); // som de feedback
        Invoke("ChangeSceneIndex", 0.25f); // transição para a próxima Cena. 
    }

    private void KarmaDownChoices(int nextIndex)
    {
        // Mirror of KarmaUPChoices: lowers karma by one and advances after the same 0.25 seconds.
        indexToGo = nextIndex;
        Persistent.Karma--;
        cutSceneAS.PlayOneShot(karmaDownFB);
        Invoke("ChangeSceneIndex", 0.25f); // transição para a próxima Cena. 
    }


    // void para utilizar invoke.
    public void ChangeSceneIndex()
    {
        // Isso aqui nos permite acesso as Cenas inespecificas caso precise utilizar o invoke.
        SceneIndex = indexToGo; // pega o inteiro
        // Public and parameterless, so Invoke can call it by name and IndexChangeTrigger can call
        // it directly. Renaming it means updating every Invoke and CancelInvoke string in this
        // class.
        UpdateScene();
    }
    /// <summary>
    /// Same double-tap detection as in Scene01Control: trigerClick becomes 2 on the call that sees
    /// a second press within 0.5 seconds.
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
