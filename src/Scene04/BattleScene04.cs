/*
 * Runs an audio-driven fight. After a spoken tutorial, the enemy attacks in a loop from a random
 * side, and a block raised on the opposite side stops the punch and opens a short window for one
 * player attack. AttackRoutine damages the enemy and restarts the enemy loop after timeToBegin.
 * Player HP reaching zero loads the main menu, and enemy HP below 1 makes Scene04Control enter
 * step 3. The coroutines are started and stopped by name and hand control to each other, sharing
 * the block and attacking flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleScene04 : MonoBehaviour
{
    [Header("Timers")]
    public int enemyAttackTimer;
    /// <summary>
    /// Pause after the player's hit before the enemy attacks again.
    /// </summary>
    public int timeToBegin;
    /// <summary>
    /// Length in seconds of the attack window opened by a successful block.
    /// </summary>
    public int canAttackTime;

    [Header("HPvars")]
    public int maxHpPlayer;
    public int maxHpEnemy;

    [Header("Damages")]
    public int enemyDamage;
    public int playerDamage1;
    public int playerDamage2;
    public int playerDamage3;
    #region private hps
    /// <summary>
    /// Example: with maxHpPlayer 4 and enemyDamage 1, hits take HP to 3, then 2 (equals 4/2, so
    /// warning loop 1 starts), then 1 (warning loop 2), then 0 (game over). With a max of 5,
    /// integer division puts the half mark at 2.
    /// </summary>
    int actualHpPlayer;
    int actualHPEnemy;
    #endregion

    [Header("laudios")]
    public AudioClip punch1;
    public AudioClip punch2;
    public AudioClip block;
    public AudioClip hit;
    public AudioClip reactH1;
    public AudioClip reactH2;
    public AudioClip reactH3;
    public AudioClip reactPlayer;
    public AudioClip Hpfeedback1;
    public AudioClip Hpfeedback2;
    public AudioClip tutorial1Mob;
    public AudioClip tutorial1Pc;
    public AudioClip tutorial2Mob;
    public AudioClip tutorial2Pc;
    public AudioClip GameOver;
    public AudioClip youTurn;
    public AudioClip enemyTurn;

    [Header("audioSources")]
    public AudioSource leftAS;
    public AudioSource rigthAS;
    public AudioSource midAS;
    public AudioSource playerAS;
    public AudioSource enemyAS;
    public AudioSource hpAs;
    public AudioSource tutorialAS;
    public ResonanceAudioSource playerRessonanAS;

    [Header("mobile components")]
    public GameObject BlockPanel;
    public GameObject AttackPanel;
    public GameObject B1;
    public GameObject B2;
    public GameObject B3;
    public GameObject B4;
    public GameObject B5;
    

    #region privates vars
    /// <summary>
    /// Seconds a block stays raised. While either block is up, new blocks are refused.
    /// </summary>
    public float blockTimer = 2;
    public bool blockLeft;
    public bool blockRigth;
    /// <summary>
    /// True only during CanPunch's window. AttackRoutine clears it, so each window allows one hit.
    /// </summary>
    public bool attacking;
    public bool IsMobile;
    public Scene04Control SceneControl;
    /// <summary>
    /// While true, the first successful block plays the second tutorial instead of opening an
    /// attack window.
    /// </summary>
    public bool tutorial = true;
    #endregion

    /// <summary>
    /// The enemy loop starts 14 s (mobile) or 16 s (PC) after the first tutorial clip begins. The
    /// on-screen buttons are shown only on mobile.
    /// </summary>
    void Start()
    {

        if (IsMobile)
        {
            tutorialAS.PlayOneShot(tutorial1Mob);
            Invoke("DeleyedStart", 14);
        }
        else
        {
            tutorialAS.PlayOneShot(tutorial1Pc);
            Invoke("DeleyedStart", 16);
        }
        actualHPEnemy = maxHpEnemy;
        actualHpPlayer = maxHpPlayer;
        BlockPanel.SetActive(true);
        if (IsMobile)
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
    }

    void Update()
    {        
        if (!IsMobile)
        {
            KeyInputs();
        }
    }

    /// <summary>
    /// Space acts as a modifier: Up or Down pressed while Space is held gives the up or down
    /// attack, and releasing Space alone gives the middle attack. The release after an up or down
    /// attack is ignored because attacking is already false.
    /// </summary>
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
        StartCoroutine("EnemyAttack");
    }

    IEnumerator EnemyAttack()
    {
        playerAS.PlayOneShot(enemyTurn);
        // Random.Range with ints excludes the upper bound, so each value is 1–99 and "> 50" is
        // true for 49 of the 99 values.
        int tempInt1 = Random.Range(1, 100);
        int tempInt2 = Random.Range(1, 100);
        AudioClip tempClip;

        //escolhe audio golpe
        if (tempInt1 > 50)
        {
            tempClip = punch1;
        }
        else
        {
            tempClip = punch2;
        }

        //toca audio do golpe
        if (tempInt2 > 50)
        {
            rigthAS.PlayOneShot(tempClip);
        }
        else
        {
            leftAS.PlayOneShot(tempClip);
        }


        // The matching block must be up at the moment this one-second wait ends.
        yield return new WaitForSeconds(1);

        // A punch heard from the left is stopped by the right block, and a punch heard from the
        // right by the left block.
        if(tempInt2 <= 50 && blockRigth)
        {
            leftAS.PlayOneShot(block);
            // A blocked punch hands the loop to CanPunch, which starts EnemyAttack again after its
            // window.
            StartCoroutine("CanPunch");
            StopCoroutine("EnemyAttack");
        }
        else if (tempInt2 > 50 && blockLeft)
        {
            rigthAS.PlayOneShot(block);
            StartCoroutine("CanPunch");
            StopCoroutine("EnemyAttack");
        }
        else 
        {
            midAS.PlayOneShot(hit);
            playerAS.PlayOneShot(reactPlayer);
            actualHpPlayer -= enemyDamage;
            //gameOverCondition
            if (actualHpPlayer < 1)
            {
                hpAs.Play();
                playerRessonanAS.gainDb = 15;
                playerAS.PlayOneShot(GameOver);
                Invoke("loadLose", 10);
                yield break;

            }
            //audio do hpClose
            else if (actualHpPlayer == 1)
            {
          
                hpAs.clip = Hpfeedback2;
                hpAs.loop = true;
                hpAs.Play();
            }
            else if (actualHpPlayer == maxHpPlayer/2)
            {
                hpAs.clip = Hpfeedback1;
                hpAs.loop = true;
                hpAs.Play();
            }
        }
        
        // After an unblocked hit, the loop continues by starting a fresh EnemyAttack.
        yield return new WaitForSeconds(enemyAttackTimer);
        
        StartCoroutine("EnemyAttack");

    }

    IEnumerator CanPunch()
    {
        // The tutorial branches below play the second tutorial (24 s on mobile, 27 s on PC), clear
        // tutorial and re-enter CanPunch to open the real window.
        if(tutorial == false)
        {

            playerAS.PlayOneShot(youTurn);
            BlockPanel.SetActive(false);
            AttackPanel.SetActive(true);
            attacking = true;
            // If no attack arrives in time, the block panel returns and the enemy resumes.
            yield return new WaitForSeconds(canAttackTime);
            BlockPanel.SetActive(true);
            AttackPanel.SetActive(false);
            attacking = false;
            StartCoroutine("EnemyAttack");// precisa disso pq inves de fechar o enemyAttack ela continua simultaneamente
            Debug.Log("CanPunchLoop");
        }
        else if (IsMobile)
        {
            BlockPanel.SetActive(false);
            tutorialAS.PlayOneShot(tutorial2Mob);
            yield return new WaitForSeconds(24);
            tutorial = false;
            StartCoroutine("CanPunch");
        }
        else
        {
            BlockPanel.SetActive(false);
            tutorialAS.PlayOneShot(tutorial2Pc);
            yield return new WaitForSeconds(27);
            tutorial = false;
            StartCoroutine("CanPunch");
        }
        

    }

    public void ButtonR()
    {        
        // Only one block may be active, so a press during either block does nothing.
        if (!blockRigth && !blockLeft)
        {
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
        if (!blockRigth && !blockLeft)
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

    public void UpAttackButton() 
    {
        if (attacking)
        {
            StartCoroutine(AttackRoutine(1, playerDamage1));
        }
    }

    public void MidAttackButton()
    {
        if (attacking)
        {
            StartCoroutine(AttackRoutine(2, playerDamage2));
        }
    }

    public void DownAttackButton()
    {
        if (attacking)
        {
            StartCoroutine(AttackRoutine(3, playerDamage2));
        }
    }

    IEnumerator AttackRoutine(int H, int damage)
    {
        // Stops the pending CanPunch so its timeout cannot start a second EnemyAttack, because
        // this routine restarts the loop itself.
        StopCoroutine("CanPunch");
        attacking = false;
        AttackPanel.SetActive(false);

        midAS.PlayOneShot(punch1);

        yield return new WaitForSeconds(0.5f);

        midAS.PlayOneShot(hit);
        //audio de hit no inimigo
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

        //condição de fim de luta
        if (actualHPEnemy < 1)
        {
            Invoke("loadWin", 1);
        }

        yield return new WaitForSeconds(timeToBegin);

        BlockPanel.SetActive(true);
        StartCoroutine("EnemyAttack");
        Debug.Log("AttakRoutineLoop");
    }

    void loadLose()
    {
        // Resets the gain that was boosted at game over before leaving the scene.
        playerRessonanAS.gainDb = 0;
        if (IsMobile)
        {
            SceneLoader.LoadScene("MainMenuMob");
        }
        else
        {
            SceneLoader.LoadScene("MainMenuPc"); 
        }
        
    }

    /// <summary>
    /// Stops every coroutine on this component, then makes Scene04Control enter step 3.
    /// </summary>
    void loadWin()
    {
        StopAllCoroutines();
        SceneControl.indexToGo = 3;
        SceneControl.ChangeSceneIndex();
    }

   
}
