// One test for each job of the game, played from its scene as a player would.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Repeats the lines n times, one newline between copies and none at the end: Times(2, "a\nb")
    /// gives "a\nb\na\nb", and n = 0 gives an empty string. A trailing newline would turn into an
    /// empty command once callers append "\n" and more commands.
    /// </summary>
    internal static string Times(int n, string lines)
    {
        return string.Concat(Enumerable.Repeat(lines + "\n", n)).TrimEnd('\n');
    }

    /// <summary>
    /// Passes when the fragments appear in this order, with anything between them. (?s) lets ".*"
    /// cross the line breaks of the output. Escaping makes quotes, dots and parentheses literal, so
    /// "0.33" matches only that text. Each fragment needs its own occurrence, so a repeated
    /// fragment needs the text twice.
    /// </summary>
    internal static void InOrder(string output, params string[] heard)
    {
        Assert.Matches("(?s)" + string.Join(".*", heard.Select(Regex.Escape)), output);
    }

    [Fact]
    public void MainMenuIntroThenNovoJogoStartsChapterOne()
    {
        Play play = new Play("MainMenuPc");
        // After 17 s the intro is playing but no button text has been printed. Other tests wait 19
        // s before the menu takes input.
        string output = play.Do("wait 17");
        Assert.Contains("plays InicialPc", output);
        Assert.DoesNotContain("Continuar", output);
        // The first button shown is "Continuar", so one DownArrow selects "Novo Jogo".
        output = play.Do("wait 2\npress DownArrow\nwait 1\npress Space\nwait 1");
        InOrder(output, "buttonText text \"Continuar\"", "buttonText text \"Novo Jogo\"", "plays NovoJogo", "scene Gameplay01Pc");
    }

    [Fact]
    public void LoadingGoesThroughTheLoadScreenSlider()
    {
        Play play = new Play("Gameplay05Pc");
        // The slider goes through three steps on the load screen before the target scene opens.
        InOrder(play.Do("wait 1\npress Escape\nwait 1"),
            "scene LoadScreen", "MarleneDesenho value 0.33", "MarleneDesenho value 0.67", "MarleneDesenho value 1.00", "scene MainMenuPc");
    }

    [Fact]
    public void SavedChapterSurvivesARestart()
    {
        // Both plays share one save path. The second play loads the game afresh, so only the file
        // carries the chapter across.
        string save = Play.NewSave();
        Play first = new Play("Gameplay06Pc", save);
        Assert.Contains("scene Gameplay07Pc", first.Do("wait 1\npress Space\nwait 1\npress LeftArrow\nwait 1"));

        Play second = new Play("MainMenuPc", save);
        // 19 s until the menu answers; the default button is "Continuar".
        Assert.Contains("scene Gameplay07Pc", second.Do("wait 19\npress Space\nwait 1"));
        Assert.Equal(7, second.Static("Persistent", "MasterSceneIndex"));
    }

    [Fact]
    public void ChapterOneTutorialScenesAndAcceptingTheCase()
    {
        Play play = new Play("Gameplay01Pc");
        // Each axis goes back to 0, so the turn and the walk stop before the next step.
        string output = play.Do("wait 40\naxis Horizontal 1\nwait 1\naxis Horizontal 0\nwait 1.5\naxis Vertical 1\nwait 2.5\naxis Vertical 0\nwait 1");
        InOrder(output, "plays tutorialClip1PC", "Player plays turnStepsAudio", "plays tutorialClip2PC", "Player plays footStepsAudio", "plays MarleneBarto");
        output = play.Do("press Space\nwait 1\nenter Cafe\nwait 1\nenter Guia\nwait 1\nenter TV\nwait 1\npress Space\nwait 1\nenter Janela\nwait 1\npress Space\nwait 1\nenter Telefone\nwait 1");
        InOrder(output, "plays caféSound", "textDebug text \"Siga o som da TV\"", "plays CutsceneTV01", "plays ObjetivoJanela", "plays CutsceneTV02", "Telefone on", "plays PcChose1");
        output = play.Do("press LeftArrow\nwait 1\npress Space\nwait 1\npress LeftArrow\nwait 23");
        InOrder(output, "plays TelCutscene01", "plays PcChose2", "plays AceitarCaso", "scene Gameplay02Pc");
        Assert.True((bool)play.Static("Scene01Control", "CoffeTake"));
    }

    [Fact]
    public void ChapterTwoPorterElevatorAndVeraByKarma()
    {
        Play play = new Play("Gameplay02Pc");
        string output = play.Do("wait 11\npress RightArrow\nwait 1\npress Space\nwait 1\nenter ElevadorTrigger\nwait 16\nenter Cenario2Trigger\nwait 1");
        InOrder(output, "plays Cutscene01Porteiro", "plays Escolhas01PorteiroPC", "plays karmaUpFB", "plays Escolha01Caso1",
            "plays elevatorClose", "EMusicSound plays ElevadorMusica", "plays ElevatorSoundOpen", "EMusicSound off", "plays elevatorOpen", "JoystickUi off", "plays Cutscene02Vinicius");
        // Four choices taken on the right, then 18 presses of Space to move through what follows
        // to the next chapter.
        output = play.Do("press Space\nwait 1\n" + Times(4, "press RightArrow\nwait 1\npress Space\nwait 1") + "\n" + Times(18, "press Space\nwait 1"));
        Assert.Equal(1, play.Static("Persistent", "Karma"));
        InOrder(output, "plays Escolha02Caso2", "plays Escolha03Caso2", "plays Escolha04Caso2", "plays Escolha05Caso2",
            "plays Resposta1Caso2", "plays Resposta3Caso2", "plays Resposta07Caso2", "plays Cutscene04", "scene Gameplay03Pc");
    }

    [Fact]
    public void ChapterThreeCallsDisguiseAndTheDocument()
    {
        // Kept in one string so the second play below reaches the same point in the search as the
        // first.
        string toSearch = "press Space\nwait 1\npress LeftArrow\nwait 1\n" + Times(3, "press Space\nwait 1")
            + "\npress LeftArrow\nwait 1\npress Space\nwait 1\npress Space\nwait 1\npress RightArrow\nwait 1\npress Space\nwait 1\npress Space\nwait 1";
        Play play = new Play("Gameplay03Pc");
        string output = play.Do(toSearch);
        InOrder(output, "plays Escolha1QuemLigarPc", "plays CSLigaçaoMarcio", "plays CSLigaçaoRafael", "AmbienceAS plays AmbDelegacia",
            "plays Escolha2DissimularEnfrentarPc", "plays CSDissimular", "plays Escolha3DisfarsarOuNaoPc", "plays CSNaoDisfarçar", "plays Cutscene04",
            "Player on", "plays GuiaFeddBackMarlene", "ambienceSound plays ambienceSound");
        Assert.Equal(0, play.Static("Persistent", "Suspeitas"));
        output = play.Do("enter Documento\nwait 37");
        InOrder(output, "plays CSRafaelPorta", "plays Cutscene05", "scene Gameplay04Pc");
        Assert.Equal(1, play.Static("Persistent", "Documentos"));

        // the third noise while Rafael is at the door calls the police, and the door's scene no longer moves on
        Play noisy = new Play("Gameplay03Pc");
        // The three noises arrive in the same frame, 20 s after the document is entered.
        noisy.Do(toSearch + "\nenter Documento\nwait 20\nenter Barulho1\nenter Barulho2\nenter Barulho3");
        output = noisy.Do("wait 15");
        Assert.Contains("plays CSPolicial", output);
        Assert.DoesNotContain("GameOver", output);
    }

    [Fact]
    public void ChapterFourFightChaseSearchAndTheOldLady()
    {
        Play play = new Play("Gameplay04Pc");
        play.Do("press Space\nwait 1");
        Fights.Win(play, "BattleScene04", true);
        // Until returns only the matched text, not everything printed while waiting.
        string output = play.Until("plays PersegTutorialPc", 5).Value;
        play.Do("wait 1\npress Space");
        Assert.Contains("meliante dibrado com sussesso", Chases.Run(play));
        output = play.Do("wait 6\npress Space\nwait 1\npress LeftArrow\nwait 1\npress Space\nwait 1");
        InOrder(output, "plays Cutscene02", "plays Escolhas1FumaDepoisOuAgoraPC", "plays FumarAgora", "SalaTriggers on", "plays PrimeiroComodoAudio");
        // the living room is searched late and its last cutscene heard to the end: the veranda still has its whole time;
        // the notebooks (Quarto2) are left behind: the room's timer ends the search
        output = play.Do("wait 125\n" + Search("Sala", 4) + "\nwait 47\n" + Search("Varanda", 3) + "\nwait 2\npress Space\nwait 1\nenter Quarto1\nwait 3.5\nenter Quarto3\nwait 3.5\nenter Quarto4\nwait 175");
        InOrder(output, "plays Sala4", "plays ViniciusVoltaSala", "plays Varanda3", "plays ViniciusVoltaVaranda", "plays Quarto4", "plays ViniciusVoltaQuarto");
        output = play.Do("press Space\nwait 17\npress LeftArrow\nwait 1\npress Space\nwait 16");
        InOrder(output, "plays Cutscene03", "plays Escolhas2FalarComAVelhaPC", "plays karmaUpFB", "plays OuvirAVelha", "plays Cutscene04", "scene Gameplay05Pc");
        Assert.Equal(1, play.Static("Persistent", "Karma"));
        // The path is the save file that the Play constructor put in this variable.
        string saved = File.ReadAllText(System.Environment.GetEnvironmentVariable("PLAYERPREFS"));
        Assert.Contains("AptoBiaEnvelopeValue=1", saved);
        Assert.Contains("AptoBiaDiarioValue=1", saved);
        Assert.Contains("AptoBiaCadernosValue=0", saved);
    }

    /// <summary>
    /// Search("Sala", 2) gives "enter Sala1\nwait 3.5\nenter Sala2\nwait 3.5"; count 0 gives an
    /// empty string.
    /// </summary>
    internal static string Search(string room, int count)
    {
        return string.Join("\n", Enumerable.Range(1, count).Select(i => "enter " + room + i + "\nwait 3.5"));
    }

    [Fact]
    public void ChapterFiveCutscenesFollowTheSavedState()
    {
        string save = Play.NewSave();
        // The save is written before the game loads it. It has no AptoBiaDiarioValue, which is why
        // CSDiario must not play.
        File.WriteAllLines(save, new[] { "MasterIndexValue=5", "KarmaValue=1", "DocumentosValue=1", "AptoBiaCadernosValue=1", "AptoBiaEnvelopeValue=1" });
        Play play = new Play("MainMenuPc", save);
        string output = play.Do("wait 19\npress Space\nwait 1\n" + Times(9, "press Space\nwait 1"));
        InOrder(output, "scene Gameplay05Pc", "plays Cutscene01", "plays CSDocumentosOficiais", "plays CSDocumentosProcessados", "plays CSCadernos",
            "plays CSEnvelope", "plays CSVisinhaMaeVera", "plays CSCasaMaeBia", "plays CSVeraJaContou", "plays CSLigaçaoRafael", "scene Gameplay06Pc");
        Assert.DoesNotContain("CSDiario", output);
    }

    [Fact]
    public void ChapterSixLeadsToChapterSeven()
    {
        Play play = new Play("Gameplay06Pc");
        InOrder(play.Do("wait 1\npress Space\nwait 1\npress LeftArrow\nwait 1"), "plays CS01Galpao", "ambienceAS plays galpaoAmbience", "plays E01PermitirNaoPermitirPC", "scene Gameplay07Pc");
    }

    [Fact]
    public void ChapterSevenFollowVeraFightAndTheLastChoice()
    {
        Play play = new Play("Gameplay07Pc");
        string output = play.Do("press Space\nwait 1\npress Space\nwait 1\n" + Times(12, "enter Vera\nwait 1"));
        InOrder(output, "plays Cutscene01", "plays CutsceneCarro", "followVeraSetup on", "VersAS plays VeraWalk", "log Chegou", "plays CSEncontroJannet");
        play.Do("press Space\nwait 1");
        Fights.Win(play, "BattleScene07", false);
        // The first fragment comes from the Until match and the rest from the commands that follow
        // it.
        output = play.Until("plays CSMarleneVenceNaoMata", 5).Value + play.Do("press Space\nwait 1\npress Space\nwait 1\npress LeftArrow\nwait 1\npress Space\nwait 1\npress Space\nwait 1\npress Space\nwait 1");
        InOrder(output, "plays CSMarleneVenceNaoMata", "plays GECarroApto", "plays EscolhasRecuarOuBeijarPc", "plays EscolhaRecuar", "plays EscolhaMelhorNao", "plays FimSemJannet", "scene CreditosPc");
        Assert.DoesNotContain("Exception", play.Output);
    }

    [Fact]
    public void MobileCutsceneSkipByDoubleTapAndChoiceButtons()
    {
        Play play = new Play("Gameplay02Mob");
        // Two clicks in a row skip the cutscene. A tap names a control as "Component.Member".
        string output = play.Do("wait 2\nclick\nclick\nwait 1.5\ntap Scene02Control.RightChoices\nwait 1");
        InOrder(output, "plays Cutscene01Porteiro", "plays Escolhas01PorteiroMob", "plays karmaUpFB", "plays Escolha01Caso1");
        Assert.Equal(1, play.Static("Persistent", "Karma"));
        // A member that is not a control is refused with a "cannot do:" line instead of being run.
        Assert.Contains("cannot do: tap Scene02Control.StartCoroutine", play.Do("tap Scene02Control.StartCoroutine"));
        Assert.Contains("scene MainMenuPc", new Play("Gameplay03Pc").Do("wait 1\npress Escape\nwait 1"));
    }

    [Fact]
    public void WalkingTurnsStepsWallsAndLouderSounds()
    {
        Play play = new Play("Gameplay01Pc");
        play.Do("wait 40\naxis Horizontal 1\nwait 1\naxis Horizontal 0\nwait 1.5\naxis Vertical 1\nwait 2.5\naxis Vertical 0\nwait 1\npress Space\nwait 1");
        string output = play.Do("axis Horizontal -1\nwait 0.5\naxis Horizontal 0\nwait 1\nenter Wall\nwait 1\nenter Sound\nwait 1\nenter Guia\nwait 1");
        // Moving away from the sound source lowers its volume from 1.0 to 0.9.
        InOrder(output, "Player plays turnStepsAudio", "Player stops", "playerAS plays WallHit", "Sound volume 1.0", "Sound volume 0.9");

        Play mobile = new Play("Gameplay01Mob");
        // Touch swipes of 100 units replace the axes: first sideways to turn, then up to walk.
        output = mobile.Do("wait 40\ntouch began 0 0\ntouch moved 100 0\nwait 1\ntouch ended 100 0\nwait 1.5\ntouch began 0 0\ntouch moved 0 100\nwait 2.5\ntouch ended 0 100\nwait 1");
        InOrder(output, "plays tutorialClip1Mob", "Player plays turnStepsAudio", "plays tutorialClip2Mob", "Player plays footStepsAudio", "plays MarleneBarto");
    }

    [Fact]
    public void FightBlocksTheEnemyThenThreeAttacksWin()
    {
        Play play = new Play("TutorialBatalha");
        Assert.Contains("plays tutorial1Pc", play.Do("wait 1"));
        Fights.Win(play, "BattleScene04", true);
        Assert.Contains("plays PersegTutorialPc", play.Do("wait 2"));
    }

    [Fact]
    public void ChaseWithAlternateFeetReachesTheFinish()
    {
        Play play = new Play("TutorialPerseg");
        string output = Chases.Run(play);
        InOrder(output, "rigthFootEmiter plays rigthFootstep", "leftFootEmiter plays leftFootstep", "LoseText text \"meliante dibrado com sussesso\"", "Meliante off");
        Assert.DoesNotContain("Tropessou", output);
    }

    [Fact]
    public void TestMenuOpensTheFightTutorial()
    {
        Play play = new Play("MenuNavegationTeste");
        InOrder(play.Do("wait 19\npress Space\nwait 1"), "plays InicialPc", "buttonText text \"Teste de Combate\"", "plays TextBatalha", "scene TutorialBatalha");
    }

    [Fact]
    public void EndScreenOnePressToMenuTwoToTheChapter()
    {
        // One press leads to the menu. A second press within 0.1 s leads to chapter one instead.
        Assert.Contains("scene MainMenuPc", new Play("ReguaMinisterio").Do("wait 1\npress Space\nwait 1.5"));
        Assert.Contains("scene Gameplay01Pc", new Play("ReguaMinisterio").Do("wait 1\npress Space\nwait 0.1\npress Space\nwait 1.5"));
    }

    [Fact]
    public void JamPrototypeTapsWalkTheStory()
    {
        Play play = new Play("StateControl");
        Assert.Contains("MainText text \"Triiin!.. O telefone toca!\"", play.Do("wait 1"));
        Assert.Contains("MainText text \"Uma voz te descreve o caso pelo telefone.\"", play.Do("click\nclick\nwait 1.5"));
        Assert.Contains("MainText text \"Com as informaçoes", play.Do("click\nwait 1.5"));
    }

    [Fact]
    public void TemplateControllerStartsItsSceneAndEscapesToMenu()
    {
        Play play = new Play("SceneControlBase");
        InOrder(play.Do("wait 1\npress Escape\nwait 1"), "choicePanel off", "player off", "scene LoadScreen", "scene MainMenuPc");
    }

    [Fact]
    public void MyButtonIsPressedWhileThePointerIsDown()
    {
        Play play = new Play("PersegScene07Mob");
        play.Do("wait 1\npointer down RButton");
        Assert.True((bool)play.Field("RButton", "MyButton", "buttonPressed"));
        play.Do("pointer up RButton");
        Assert.False((bool)play.Field("RButton", "MyButton", "buttonPressed"));
    }

    [Fact]
    public void SecureHelperHashIsSha256InLowerCaseHex()
    {
        // SHA-256 of "abc" written as 64 lowercase hex digits, one pair per byte of the 32-byte
        // digest.
        Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", SecureHelper.Hash("abc"));
    }
}
