// The rules that the jobs rest on: branches, timers, limits and error paths.
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Only attacks count towards the three. Blocked punches do not.
/// </summary>
public static class Fights
{
    // Blocks each punch on the side that stops it, then attacks on each turn, three times.
    public static void Win(Play play, string fight, bool tutorial)
    {
        for (int attacks = 0; attacks < 3;)
        {
            // The tutorial gets 60 s per turn; other fights get 20.
            Match heard = play.Until("(leftAS|rigthAS) plays punch|youTurn", tutorial ? 60 : 20);
            if (heard.Value == "youTurn")
            {
                // Holding Space while pressing UpArrow makes the attack.
                play.Do("hold Space\npress UpArrow\nrelease Space");
                attacks++;
            }
            else
            {
                // A punch is blocked with the key on the side opposite to the one it is heard
                // from.
                play.Do(heard.Value.StartsWith("left") ? "press RightArrow" : "press LeftArrow");
            }
        }
        play.Until("plays reactH1", 2);
    }
}

public static class Chases
{
    public static string Run(Play play)
    {
        // 15 pairs of steps, alternating feet every 0.3 s: 15 × 0.6 = 9 s of running.
        return play.Do(JobTests.Times(15, "press RightArrow\nwait 0.3\npress LeftArrow\nwait 0.3"));
    }
}

public class RuleTests
{
    [Fact]
    public void ChapterTwoLeftChoicesLowerKarmaAndTakeTheColdBranches()
    {
        Play play = new Play("Gameplay02Pc");
        play.Do("wait 11\npress LeftArrow\nwait 1\npress Space\nwait 1\nenter ElevadorTrigger\nwait 16\nenter Cenario2Trigger\nwait 1\npress Space\nwait 1");
        // Left choices here are the counterpart of the right choices in JobTests, and the karma
        // ends at −1 instead of 1.
        string output = play.Do(JobTests.Times(4, "press LeftArrow\nwait 1\npress Space\nwait 1") + "\n" + JobTests.Times(18, "press Space\nwait 1"));
        Assert.Equal(-1, play.Static("Persistent", "Karma"));
        JobTests.InOrder(output, "plays karmaUpFB", "plays Escolha02Caso1", "plays Escolha03Caso1", "plays karmaDownFB", "plays Escolha04Caso1", "plays Escolha05Caso1",
            "plays Resposta1Caso1", "plays Resposta3Caso1", "plays Resposta07Caso1", "scene Gameplay03Pc");
    }

    [Fact]
    public void InvestigationTimersEndTheFreeScenes()
    {
        Play elevator = new Play("Gameplay02Pc");
        // Nothing happens by 598 s after the choice, and the cutscene plays within the next 4 s.
        string output = elevator.Do("wait 11\npress RightArrow\nwait 1\npress Space\nwait 598");
        Assert.DoesNotContain("Cutscene02Vinicius", output);
        Assert.Contains("plays Cutscene02Vinicius", elevator.Do("wait 4"));

        Play search = new Play("Gameplay03Pc");
        search.Do("press Space\nwait 1\npress LeftArrow\nwait 1\n" + JobTests.Times(3, "press Space\nwait 1")
            + "\npress LeftArrow\nwait 1\npress Space\nwait 1\npress Space\nwait 1\npress RightArrow\nwait 1\npress Space\nwait 1\npress Space\nwait 1");
        // The search ends on a timer too: first the police, then the game over.
        JobTests.InOrder(search.Do("wait 601\nwait 17"), "plays CSPolicial", "plays GameOver");
    }

    [Fact]
    public void ChapterThreeThirdNoiseCallsThePolice()
    {
        Play play = new Play("Gameplay03Pc");
        // A different path through the calls still leaves Suspeitas at 0.
        play.Do("press Space\nwait 1\npress RightArrow\nwait 1\n" + JobTests.Times(5, "press Space\nwait 1")
            + "\npress RightArrow\nwait 1\npress Space\nwait 1\npress Space\nwait 1\npress LeftArrow\nwait 1\npress Space\nwait 1\npress Space\nwait 1");
        Assert.Equal(0, play.Static("Persistent", "Suspeitas"));
        string output = play.Do("enter Barulho1\nwait 1\nenter Barulho2\nwait 1");
        // Two noises are not enough, even 4 s later.
        Assert.DoesNotContain("CSPolicial", output + play.Do("wait 4"));
        output = play.Do("enter Barulho3\nwait 2.5");
        // The police cutscene comes more than 2.5 s after the third noise.
        Assert.DoesNotContain("CSPolicial", output);
        JobTests.InOrder(output + play.Do("wait 1\nwait 17\nwait 5"), "plays Noise", "Barulho3 off", "plays CSPolicial", "plays GameOver", "scene Gameplay04Pc");
    }

    [Fact]
    public void ChapterOneRefusingTwiceIsTheBadEnding()
    {
        Play play = new Play("Gameplay01Pc");
        play.Do("wait 40\naxis Horizontal 1\nwait 1\naxis Horizontal 0\nwait 1.5\naxis Vertical 1\nwait 2.5\naxis Vertical 0\nwait 1\npress Space\nwait 1"
            + "\nenter TV\nwait 1\npress Space\nwait 1\nenter Janela\nwait 1\npress Space\nwait 1\nenter Telefone\nwait 1");
        string output = play.Do("press RightArrow\nwait 1\npress Space\nwait 1\npress Space\nwait 1\npress RightArrow\nwait 20");
        JobTests.InOrder(output, "plays CallNegate01", "plays CallAgainReaction", "plays PcChose1", "plays CallNegate02", "plays BadEnding", "scene ReguaMinisterio");
    }

    [Fact]
    public void ChapterFiveWithoutDocumentsItemsOrKarma()
    {
        Play play = new Play("Gameplay05Pc");
        // A new, empty save: only the cutscenes that need no state play.
        string output = play.Do("wait 1\n" + JobTests.Times(6, "press Space\nwait 1"));
        JobTests.InOrder(output, "plays CSDocumentosOficiais", "plays CSVisinhaMaeVera", "plays CSCasaMaeBia", "plays CSVeraSemContar", "plays CSLigaçaoRafael", "scene Gameplay06Pc");
        Assert.DoesNotMatch("CSDocumentosProcessados|CSCadernos|CSDiario|CSEnvelope|CSVeraJaContou", output);
    }

    [Fact]
    public void SkippedCutsceneLeavesTheNextToMoveOnByItself()
    {
        Play play = new Play("Gameplay05Pc");
        Assert.Contains("plays CSDocumentosOficiais", play.Do("wait 2\npress Space\nwait 1"));
        // After one skip the next cutscene starts by itself within 86 s.
        Assert.Contains("plays CSVisinhaMaeVera", play.Do("wait 86"));
    }

    [Fact]
    public void ChapterSixOtherChoicesEndInTheCredits()
    {
        Play play = new Play("Gameplay06Pc");
        string output = play.Do("wait 1\npress Space\nwait 1\npress RightArrow\nwait 1\npress Space\nwait 6\npress Space\nwait 1\npress RightArrow\nwait 1\npress Space\nwait 1\npress Space\nwait 1");
        JobTests.InOrder(output, "plays CSGalpaoPermitir", "plays TimePass", "ambienceAS plays AptoAmbience", "plays EAtenderNaoAtenderPc", "plays CSBENaoAtender", "plays CSBETV", "scene CreditosPc");
    }

    [Fact]
    public void ChapterSevenFifthCallFromCarlosIsGameOver()
    {
        Play play = new Play("Gameplay07Pc");
        play.Do("press Space\nwait 1\npress Space\nwait 1\nenter Carlos");
        // Four calls in the first 20 s. The fifth comes in the next wait and ends the game.
        Assert.Equal(4, Regex.Matches(play.Do("wait 20"), "CarlosVoice plays").Count);
        JobTests.InOrder(play.Do("wait 6\nwait 16"), "CarlosVoice plays", "playerRessonanAS gainDb 15", "plays gameOver", "playerRessonanAS gainDb 0", "scene MainMenuPc");
    }

    [Fact]
    public void MainMenuContinuarWithoutSaveStaysAndUpWrapsToSair()
    {
        Play play = new Play("MainMenuPc");
        // With no save, "Continuar" does nothing and no scene opens.
        Assert.DoesNotContain("scene", play.Do("wait 19\npress Space\nwait 2"));
        // UpArrow from the first button wraps to the last one, "Sair do jogo".
        JobTests.InOrder(play.Do("press UpArrow\nwait 1\npress Space\nwait 1"), "buttonText text \"Sair do jogo\"", "plays Sair", "quit");
        Assert.False(play.running);
    }

    [Fact]
    public void MainMenuOnMobileSwipesAndTaps()
    {
        Play play = new Play("MainMenuMob");
        string output = play.Do("wait 19\ntouch began 0 0\ntouch moved 0 100\ntouch ended 0 100\nwait 1\ntouch began 0 0\ntouch ended 0 0\nwait 1");
        JobTests.InOrder(output, "plays InicialMobile", "buttonText text \"Continuar\"", "buttonText text \"Novo Jogo\"", "scene Gameplay01Mob");
    }

    [Fact]
    public void SharedScenesKeepTheMobilePlatformOfTheSceneBefore()
    {
        Play play = new Play("MenuNavegationTesteMob");
        string output = play.Do("wait 19\ntouch began 0 0\ntouch moved 0 100\ntouch ended 0 100\nwait 1\ntouch began 0 0\ntouch ended 0 0\nwait 1\npress RightArrow\nwait 8\nclick\nwait 2");
        JobTests.InOrder(output, "buttonText text \"Teste de Perseguiçao", "scene TutorialPerseg", "LoseText text \"Você Perdeu!\"", "scene LosePerseg", "scene MainMenuMob");
        // No desktop controls are switched off and no footsteps play, so the tutorial ran as the
        // mobile version.
        Assert.DoesNotMatch("RButton off|Footstep", output);
    }

    [Fact]
    public void SingleTapDoesNotSkipACutsceneButADoubleTapDoes()
    {
        Play play = new Play("Gameplay02Mob");
        // A single click leaves the cutscene running.
        Assert.DoesNotContain("Escolhas01PorteiroMob", play.Do("wait 2\nclick\nwait 2"));
        Assert.Contains("plays Escolhas01PorteiroMob", play.Do("click\nclick\nwait 1.5"));
    }

    [Fact]
    public void ChoiceKeyWhileNoChoiceIsOpenDoesNothing()
    {
        Play play = new Play("Gameplay02Pc");
        // The choice keys pressed before a choice is open change nothing.
        string output = play.Do("wait 2\npress LeftArrow\nwait 1\npress RightArrow\nwait 1");
        Assert.DoesNotContain("karma", output);
        Assert.Equal(0, play.Static("Persistent", "Karma"));
    }

    [Fact]
    public void ChaseSameFootTwiceFallsThenRecovers()
    {
        Play play = new Play("TutorialPerseg");
        // The tap and RightArrow both step with the right foot. The runner falls, and after about
        // 3 s the chase goes on.
        string output = play.Do("wait 0.02\ntap MobilePersegChara.detectStepRigth\nwait 0.3\npress RightArrow\nwait 3.1");
        JobTests.InOrder(output, "rigthFootEmiter plays rigthFootstep", "Corredor plays fallSound", "LoseText text \"Tropessou, corra mais devagar\"", "LoseText text \"Fuja do meliante\"");
    }

    [Fact]
    public void ChaseEnemyCatchesTheRunnerWhoStops()
    {
        Play tutorial = new Play("TutorialPerseg");
        // One step and then standing still: the enemy catches the runner within 8 s.
        JobTests.InOrder(tutorial.Do("wait 0.5\npress RightArrow\nwait 8"), "Corredor plays scareSound", "LoseText text \"Você Perdeu!\"", "scene LosePerseg");

        Play chapterSeven = new Play("PersegScene07");
        // In chapter seven, with no input at all, the catch comes within 3 s.
        JobTests.InOrder(chapterSeven.Do("wait 3"), "Corredor gainDb 15", "Corredor plays scareSound", "LoseText text \"Você Perdeu!\"");
    }

    [Fact]
    public void FightBlockOnTheHeardSideFailsThenLifeWarningsAndLoss()
    {
        Play play = new Play("TutorialBatalha");
        for (int hits = 0; hits < 4; hits++)
        {
            Match heard = play.Until("(leftAS|rigthAS) plays punch", 20);
            // Blocking with the key on the side the punch is heard from, which lets all four hits
            // through.
            play.Do(heard.Value.StartsWith("left") ? "press LeftArrow" : "press RightArrow");
        }
        play.Do("wait 1.1");
        JobTests.InOrder(play.Output, "hpAs plays Hpfeedback1 (loop)", "hpAs plays Hpfeedback2 (loop)", "playerRessonanAS gainDb 15", "plays GameOver");
        // The leading space keeps this from matching words that merely contain "block".
        Assert.DoesNotContain(" block", play.Output);
        string afterLoss = play.Do("wait 11");
        Assert.Contains("scene MainMenuPc", afterLoss);
        // No punches after the loss: the fight has stopped.
        Assert.DoesNotContain("plays punch", afterLoss);
    }
}
