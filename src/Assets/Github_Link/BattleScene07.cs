/*
 * Runs an audio-only boxing duel that alternates enemy turns and player turns. After a delay a
 * chain of coroutines starts: each enemy punch plays on the left or right source, and a block held
 * at the check one second later opens a timed window for player attacks. A missed block costs
 * health and may start a looping warning sound. A player attack ends the window early, damages the
 * enemy and restarts the enemy chain. Input comes from arrow keys and Space on desktop or from the
 * public button methods on mobile, and zero health on either side moves Scene07Control to index 17
 * (loss) or 6 (win).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleScene07 : MonoBehaviour
{
    /// <summary>
    /// Seconds to wait after an unblocked punch before the next enemy attack starts.
    /// </summary>
    public int enemyAttackTimer;
    /// <summary>
    /// Seconds before the first enemy attack, and also the pause after each player attack before
    /// the enemy chain resumes.
    /// </summary>
    public int timeToBegin;
    /// <summary>
    /// Length in seconds of the window in which attacks are accepted after a successful block.
    /// </summary>
    public int canAttackTime;

    public int maxHpPlayer;
    public int maxHpEnemy;
    int actualHpPlayer;
    int actualHPEnemy;


    public int enemyDamage;
    //3TipesOfPlayerDamage
    public int playerDamage1;
    public int playerDamage2;
    public int playerDamage3;

    /// <summary>
    /// Seconds a block stays up; it has to overlap the check made one second after the punch sound.
    /// </summary>
    public float blockTimer = 2;

    //AudioSource
    public AudioClip punch1;
    public AudioClip punch2;
    public AudioClip block;
    public AudioClip hit;

    public AudioClip reactH1;
    public AudioClip reactH2;
    public AudioClip reactH3;
    public AudioClip reactPlayer;
    //3DirAudioSourceOutputs
    public AudioSource leftAS;
    public AudioSource rigthAS;
    public AudioSource midAS;

    public AudioSource playerAS;
    public AudioSource enemyAS;

    public GameObject BlockPanel;
    public GameObject AttackPanel;


    /// <summary>
    /// On-screen buttons, shown only when IsMobile is set.
    /// </summary>
    public GameObject B1;
    public GameObject B2;
    public GameObject B3;
    public GameObject B4;
    public GameObject B5;

    //BlockDetection
    public bool blockLeft;
    /// <summary>
    /// Set by the block coroutines; at most one side is up at a time, because a new block starts
    /// only when both flags are false.
    /// </summary>
    public bool blockRigth;

    //CanAttackDetect
    public bool attacking;

    public AudioClip Hpfeedback1;
    public AudioClip Hpfeedback2;

    public AudioClip youTurn;
    public AudioClip enemyTurn;

    public AudioSource hpAs;

    public bool IsMobile;
    public Scene07Control SceneControl;

    // Start is called before the first frame update
    void Start()
    {
        // The enemy loop starts after timeToBegin seconds, and health is filled here so it is
        // ready before the first attack.
        Invoke("DeleyedStart", timeToBegin);
        actualHPEnemy = maxHpEnemy;
        actualHpPlayer = maxHpPlayer;
        BlockPanel.SetActive(true);

        if (IsMobile == true)
        {
            B1.SetActive(true);
            B2.SetActive(true);
            B3.SetActive(true);
            B4.SetActive(true);
            B5.SetActive(true);
        }
        else
        {
            B1.SetActive(false);
            B2.SetActive(false);
            B3.SetActive(false);
            B4.SetActive(false);
            B5.SetActive(false);
        }
        playerAS.PlayOneShot(enemyTurn);
    }

    void Update()
    {
        // Keyboard input is read only on desktop; on mobile the buttons call the same public
        // methods.
        if (IsMobile == false)
        {
            KeyInputs();
        }
    }

    void KeyInputs()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            ButtonL();
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            ButtonR();
        }
        // Up or Down pressed while Space is held gives the high or low attack, and releasing Space
        // alone gives the middle one. After an accepted Up or Down attack, attacking is false, so
        // the later Space release does nothing.
        if (Input.GetKeyDown(KeyCode.UpArrow) && Input.GetKey(KeyCode.Space))
        {
            UpAttackButton();
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow) && Input.GetKey(KeyCode.Space))
        {
            DownAttackButton();
        }
        else if (Input.GetKeyUp(KeyCode.Space))
        {
            MidAttackButton();
        }
    }

    void DeleyedStart()
    {
        // Started by name so that StopCoroutine("EnemyAttack") can find it.
        StartCoroutine("EnemyAttack");
    }

    IEnumerator EnemyAttack()
    {
        playerAS.PlayOneShot(enemyTurn);
        //EnemyAttackChoice
        int Choice1 = Random.Range(1, 100);
        int Choice2 = Random.Range(1, 100);
        AudioClip audioToPLay;
        if (Choice1 > 50)
        {
            audioToPLay = punch1;
        }
        else
        {
            audioToPLay = punch2;
        }

        if (Choice2 > 50)
        {
            rigthAS.PlayOneShot(audioToPLay);
        }
        else
        {
            leftAS.PlayOneShot(audioToPLay);
        }
        // The player has one second after the sound to have a block up.
        yield return new WaitForSeconds(1f);
        //PLayerResponse
        if (Choice2 <= 50 && blockRigth == true)
        {

            leftAS.PlayOneShot(block);
            StartCoroutine("CanPunch");
            // Stopping this coroutine by name means it is not resumed after its next yield, so the
            // restart at the end is skipped and CanPunch takes over the loop.
            StopCoroutine("EnemyAttack");

        }
        else if (Choice2 > 50 && blockLeft == true)
        {
            rigthAS.PlayOneShot(block);
            StartCoroutine("CanPunch");
            StopCoroutine("EnemyAttack");
        }
        else
        {
            //Anything Other Choice Apply damage
            midAS.PlayOneShot(hit);
            playerAS.PlayOneShot(reactPlayer);
            // No block: damage is applied, and the health cue is chosen from the new value.
            actualHpPlayer -= enemyDamage;
            //feddbackdeVida
            if (actualHpPlayer < 1)
            {
                // Plays whatever clip hpAs already holds, then loads the loss branch after one
                // second.
                hpAs.Play();
                Invoke("loadLose", 1f);
            }
            else if (actualHpPlayer == 1)
            {
                
                hpAs.clip = Hpfeedback2;
                hpAs.loop = true;
                hpAs.Play();
            }
            else if (actualHpPlayer == maxHpPlayer / 2)
            {
                hpAs.clip = Hpfeedback1;
                hpAs.loop = true;
                hpAs.Play();
            }
        }
        // Each round starts a fresh coroutine instead of looping inside this one.
        yield return new WaitForSeconds(enemyAttackTimer);
        StartCoroutine("EnemyAttack");
    }

    /// <summary>
    /// Opens the attack window for canAttackTime seconds; if no attack stops it first, it closes
    /// the window and restarts the enemy chain itself.
    /// </summary>
    IEnumerator CanPunch()
    {
        playerAS.PlayOneShot(youTurn);
        BlockPanel.SetActive(false);
        AttackPanel.SetActive(true);
        attacking = true;
        yield return new WaitForSeconds(canAttackTime);
        BlockPanel.SetActive(true);
        AttackPanel.SetActive(false);
        attacking = false;
        StartCoroutine("EnemyAttack");
        Debug.Log("CanPunchLoop");
    }

    //Block
    public void ButtonR()
    {
        if (blockRigth == false && blockLeft == false)
        {
        // A block is ignored while either side is already up.
        StartCoroutine("rBlockCorr");

        }
    }

    public IEnumerator rBlockCorr()
    {
        blockRigth = true;
        yield return new WaitForSeconds(blockTimer);
        blockRigth = false;
    }

    public void ButtonL()
    {
        if (blockRigth == false && blockLeft == false)
        {
        StartCoroutine("lBlockCorr");

        }
    }
    IEnumerator lBlockCorr()
    {
        blockLeft = true;
        yield return new WaitForSeconds(blockTimer);
        blockLeft = false;

    }


    //Atacks

    public void UpAttackButton()
    {
        if (attacking == true)
        {
            StartCoroutine(AttackRoutine(1, playerDamage1));
        }
        else
        {
            return;
        }
    }

    public void MidAttackButton()
    {
        if (attacking == true)
        {
            StartCoroutine(AttackRoutine(2, playerDamage2));
        }
        else
        {
            return;
        }
    }

    public void DownAttackButton()
    {
        if (attacking == true)
        {
            StartCoroutine(AttackRoutine(3, playerDamage2));
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Stopping CanPunch by name cancels its timed restart, so this routine is the one that resumes
    /// the enemy chain. Clearing attacking first rejects a second attack in the same window.
    /// </summary>
    IEnumerator AttackRoutine(int H, int damage)
    {
        StopCoroutine("CanPunch");
        attacking = false;
        AttackPanel.SetActive(false);
        midAS.PlayOneShot(punch1);
        yield return new WaitForSeconds(0.5f);
        midAS.PlayOneShot(hit);

        // H picks the reaction clip and which of the three damage fields is subtracted.
        if (H == 1)
        {
            enemyAS.PlayOneShot(reactH1);
            actualHPEnemy -= playerDamage1;
        }
        else if (H == 2)
        {
            enemyAS.PlayOneShot(reactH2);
            actualHPEnemy -= playerDamage2;
        }
        else if (H == 3)
        {
            enemyAS.PlayOneShot(reactH3);
            actualHPEnemy -= playerDamage3;
        }
        // The win branch loads one second later through loadWin, whose StopAllCoroutines ends this
        // chain.
        if (actualHPEnemy < 1)
        {
            Invoke("loadWin", 1f);
        }
        yield return new WaitForSeconds(timeToBegin);
        BlockPanel.SetActive(true);
        StartCoroutine("EnemyAttack");
        Debug.Log("AttakRoutineLoop");

    }


    void loadLose()
    {
        // Stopping every coroutine first keeps enemy attacks and timers from running on after the
        // step changes; index 17 is the game-over branch of Scene07Control.
        StopAllCoroutines();
        SceneControl.indexToGo = 17;
        SceneControl.ChangeSceneIndex();
    }

    void loadWin()
    {
        StopAllCoroutines();
        // Index 6 is the post-battle cutscene in Scene07Control.
        SceneControl.indexToGo = 6;
        SceneControl.ChangeSceneIndex();
    }
}
