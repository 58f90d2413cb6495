/*
 * Drives a tap-controlled text story. Each frame, StateMachine writes the current state's passage
 * to MainText and its two options to Tap1 and Tap2. It moves to another state when trigerClick
 * reports a single (1) or double (2) tap. DoubleClick turns mouse-button presses into that count,
 * which stays set for one frame. Play begins at Telefone, and both SaidaEscritorio and UltimoApelo
 * lead back to it, so the story loops.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateControl : MonoBehaviour
{
    /// <summary>
    /// This is the longest gap in seconds between two presses that still counts as a double tap. It
    /// is serialized so each instance can set it in the Inspector.
    /// </summary>
    [SerializeField] private float clickdelay = 0.5f;
    //Double Click
    private float clicked = 0;
    private float clicktime = 0;
    /// <summary>
    /// Holds the result of the last finished gesture (1 single, 2 double, 0 between gestures),
    /// which StateMachine reads.
    /// </summary>
    private float trigerClick = 0;

    //Debug
    public Text MainText;
    public Text Tap1;
    public Text Tap2;

    //ActualState
    states ActualState;
    /// <summary>
    /// Member order is not story order; the transitions are defined only in StateMachine's switch.
    /// </summary>
    enum states
    {
        PreparoPJornada,
        DescobreOCaso,
        AcessoMaisItens,
        SaidaEscritorio,
        Telefone,
        IgnoraChamada,
        EncontraCafé,
        SenteOArFrio,
        BatidasNaPorta,
        DescobreOCaso2,
        PersonagemSuplica,
        UltimoApelo,
    }

    // Start is called before the first frame update
    void Start()
    {
        // Play opens at Telefone rather than at the default first member, PreparoPJornada.
        ActualState = states.Telefone;
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(trigerClick);
        // StateMachine runs before DoubleClick, so a tap count published in one frame is acted on
        // in the next and then cleared. One gesture moves the story one step unless a new press
        // lands in that very next frame.
        StateMachine();
        DoubleClick();
    }

    /// <summary>
    /// The labels are rewritten every frame even when nothing changes. With trigerClick at 0 no
    /// branch fires and the state is kept. The two checks per case can't both fire, because
    /// trigerClick holds a single value.
    /// </summary>
    private void StateMachine()
    {
        switch (ActualState)
        {
            case states.PreparoPJornada:
                {
                    MainText.text = "Voce se prepara como pode para enfrentar o que vem pela frente, mas chega a hora de partir.";
                    Tap1.text = "1Tap para sair do escritorio";
                    Tap2.text = "2Tap para sair do escritorio";

                    // Here both tap counts lead to the same next state, so either gesture
                    // continues.
                    if (trigerClick == 1)
                    {
                        ActualState = states.SaidaEscritorio;
                    }
                    if (trigerClick == 2)
                    {
                        ActualState = states.SaidaEscritorio;
                    }
                    break;
                }
            case states.DescobreOCaso:
                {
                    MainText.text = "Uma voz te descreve o caso pelo telefone.";
                    Tap1.text = "1Tap para pedir por mais informaçoes";
                    Tap2.text = "2Tap para aceitar o caso";

                    if (trigerClick == 1)
                    {
                        ActualState = states.AcessoMaisItens;
                    }
                    if (trigerClick == 2)
                    {
                        ActualState = states.PreparoPJornada;
                    }
                    break;
                }
            case states.AcessoMaisItens:
                {
                    MainText.text = "Com as informaçoes que foram passadas, vc pega seu casaco e parte para açao.";
                    Tap1.text = "1Tap para sair do escritorio.";
                    Tap2.text = "2Tap para sair do escritorio.";

                    if (trigerClick == 1)
                    {
                        ActualState = states.SaidaEscritorio;
                    }
                    if (trigerClick == 2)
                    {
                        ActualState = states.SaidaEscritorio;
                    }
                    break;
                }
            case states.SaidaEscritorio:
                {
                    MainText.text = "A rua esta fria, e a noite parece perfeita para uma investigaçao";
                    Tap1.text = "1Tap para Reiniciar";
                    Tap2.text = "2Tap para Reiniciar";

                    // SaidaEscritorio is reached from PreparoPJornada, AcessoMaisItens and
                    // DescobreOCaso2, and either gesture restarts at Telefone.
                    if (trigerClick == 1)
                    {
                        ActualState = states.Telefone;
                    }
                    if (trigerClick == 2)
                    {
                        ActualState = states.Telefone;
                    }
                    break;
                }
            case states.Telefone:
                {
                    MainText.text = "Triiin!.. O telefone toca!";
                    Tap1.text = "1Tap para ignorar.";
                    Tap2.text = "2Tap para atender.";

                    // Example: a double tap, then a single tap, then any two gestures pass through
                    // DescobreOCaso, AcessoMaisItens and SaidaEscritorio and return here.
                    if (trigerClick == 1)
                    {
                        ActualState = states.IgnoraChamada;
                    }
                    if (trigerClick == 2)
                    {
                        ActualState = states.DescobreOCaso;
                    }
                    break;
                }
            case states.IgnoraChamada:
                {
                    MainText.text = "É muito tarde,para o telefone! E voce precisa de mais café, ou um pouco de ar, tambem seria bom...";
                    Tap1.text = "1Tap para ir até a janea..";
                    Tap2.text = "2Tap para pegar o café.";

                    // SenteOArFrio and EncontraCafé both lead to BatidasNaPorta, so this choice
                    // changes only the next passage.
                    if (trigerClick == 1)
                    {
                        ActualState = states.SenteOArFrio;
                    }
                    if (trigerClick == 2)
                    {
                        ActualState = states.EncontraCafé;
                    }
                    break;
                }
            case states.EncontraCafé:
                {
                    MainText.text = "Enquanto você aproveita seu quente e doce café, sua tranquilidade é abalada por violentas batidas na porta!";
                    Tap1.text = "1Tap para ir até a porta";
                    Tap2.text = "2Tap para ir até a porta";
                    if (trigerClick == 1)
                    {
                        ActualState = states.BatidasNaPorta;
                    }
                    if (trigerClick == 2)
                    {
                        ActualState = states.BatidasNaPorta;
                    }
                    break;
                }
            case states.SenteOArFrio:
                {
                    MainText.text = "Enquanto você aproveita o ar frio da noite, sua tranquilidade é abalada por violentas batidas na porta!";
                    Tap1.text = "1Tap para ir até a porta";
                    Tap2.text = "2Tap para ir até a porta";

                    if (trigerClick == 1)
                    {
                        ActualState = states.BatidasNaPorta;
                    }
                    if (trigerClick == 2)
                    {
                        ActualState = states.BatidasNaPorta;
                    }
                    break;
                }
            case states.BatidasNaPorta:
                {
                    MainText.text = "As batidas continuam de forma incisiva e violenta.!";
                    Tap1.text = "1Tap para abrir a porta";
                    Tap2.text = "2Tap para ignorar.";

                    // BatidasNaPorta picks the ending. A single tap goes through PersonagemSuplica
                    // and UltimoApelo back to Telefone, and a double tap goes through
                    // DescobreOCaso2 and SaidaEscritorio.
                    if (trigerClick == 1)
                    {
                        ActualState = states.PersonagemSuplica;
                    }
                    if (trigerClick == 2)
                    {
                        ActualState = states.DescobreOCaso2;
                    }
                    break;
                }
            case states.DescobreOCaso2:
                {
                    MainText.text = "Você se afasta e tenta ignorar aquele som infernal. Após alguns minutos as batidas param... você abre a porta e encontra um bilhete deixado no chao. A leitura de deixa catatonico, vc descobre que ja passou da hora de partir!";
                    Tap1.text = "1Tap para sair do Escritorio";
                    Tap2.text = "2Tap para sair do escritorio.";

                    if (trigerClick == 1)
                    {
                        ActualState = states.SaidaEscritorio;
                    }
                    if (trigerClick == 2)
                    {
                        ActualState = states.SaidaEscritorio;
                    }
                    break;
                }
            case states.PersonagemSuplica:
                {
                    MainText.text = "Você abre a porta e cospe um timido: 'Olá'" +
                        "Rebatido com o silencio, voce se questiona se tem mesmo alguem ali... Talvez seja apenas uma pegadinha." +
                        "Até que o silencio é quebrado por um barulho de arma sendo engatilhada, e cheiro de polvora." +
                        "Quase instintivamente você levanta suas maos e diz: 'Nao atire... Nós podemos conversar...";
                    Tap1.text = "1Tap para tentar conversar";
                    Tap2.text = "2Tap para reagir";

                    if (trigerClick == 1)
                    {
                        ActualState = states.UltimoApelo;
                    }
                    if (trigerClick == 2)
                    {
                        ActualState = states.UltimoApelo;
                    }
                    break;
                }
            case states.UltimoApelo:
                {
                    MainText.text = "Antes que você possa fazer algo, você ouve o som monstruoso do tiro!" +
                        "Uma dor lancinante toma conta de você. E depois dessa dor, ainda mais escuridao...";
                    Tap1.text = "1Tap para Reiniciar";
                    Tap2.text = "2Tap para Reiniciar";

                    // UltimoApelo ends the door-opening path, and either gesture returns to
                    // Telefone without passing SaidaEscritorio.
                    if (trigerClick == 1)
                    {
                        ActualState = states.Telefone;
                    }
                    if (trigerClick == 2)
                    {
                        ActualState = states.Telefone;
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// With clickdelay 0.5, presses at t=4.0 and t=4.2 set clicked to 2 and clicktime to 0, so
    /// trigerClick becomes 2 in that frame. A lone press at t=4.0 gives trigerClick 1 only after t
    /// passes 5.0.
    /// </summary>
    void DoubleClick()
    {
        if (Input.GetMouseButtonDown(0))
        {
            clicked++;
            // A press arriving clickdelay or more after the first starts a new gesture instead of
            // counting as the second tap.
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

        // The count is published and cleared once more than one second has passed since the first
        // press, or right after a double tap, when clicktime is 0. In the first second of play
        // Time.time is not over 1, so the publish waits until it is.
        if (Time.time - clicktime > 1)
        {
            trigerClick = clicked;
            clicked = 0;
        }
    }
}
