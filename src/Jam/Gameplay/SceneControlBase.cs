/*
 * Runs a cutscene-and-choice sequence keyed by SceneIndex. Start hides the player, joystick and
 * choice panel, then enters index 1. CutScene and the karma choice methods store indexToGo and
 * schedule ChangeSceneIndex with Invoke; that method copies the value into SceneIndex and calls
 * UpdateScene. On PC the arrow keys pick a side while the choice panel is shown. On mobile a
 * double tap runs the pending change at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneControlBase : MonoBehaviour
{
    public GameObject JoystickUi;
    public GameObject choicePanel;
    public GameObject player;
    public GameObject audioCutScene;

    public Text titleDebug;
    public Text textDebug;
    public Text leftChoiceDebug;
    public Text rigthChoiceDebug;

    public int SceneIndex;
    public int indexToGo;

    public AudioClip karmaUpFB;
    public AudioClip karmaDownFB;

    public AudioSource cutSceneAS;
    public bool isMobile;

    //Double Click
    private float clicked = 0;
    private float clicktime = 0;
    private float clickdelay = 0.5f;
    /// <summary>
    /// Holds the tap count of the last finished gesture (1 or 2) for a single frame, and 0
    /// otherwise.
    /// </summary>
    private float trigerClick = 0;

    // Start is called before the first frame update
    void Start()
    {
        TurotialControl.tutorialIndex = 3;
        OneJoyMobileControlChara.CanWalk = false;
        JoystickUi.SetActive(false);
        choicePanel.SetActive(false);
        player.SetActive(false);

        audioCutScene.SetActive(true);

        SceneIndex = 1;
        UpdateScene();

    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(Persistent.Karma);

        if (!isMobile)
        {
            if (choicePanel.activeSelf && Input.GetKeyDown(KeyCode.LeftArrow))
            {
                LeftChoices();
            }else if (choicePanel.activeSelf && Input.GetKeyDown(KeyCode.RightArrow))
            {
                RightChoices();
            }
        }

        if (!isMobile && Input.GetKeyDown(KeyCode.Escape))
        {
            SceneLoader.LoadScene("MainMenuPc");
        }

        if (isMobile)
        {
            DoubleClick();

                // A double tap cancels any scheduled ChangeSceneIndex and runs it now, so the rest
                // of the cutscene wait is skipped.
                if (trigerClick == 2)
                {
                    CancelInvoke("ChangeSceneIndex");
                    ChangeSceneIndex();
                }
            
        }
        
    }

    private void UpdateScene()
    {
        switch (SceneIndex)
        {
        }
    }


    private void CutScene(int nextIndex, int trasitionTime, string titleText, string debugText)
    {
        indexToGo = nextIndex;

        // Invoke counts in seconds, so a transition time of 3 advances to indexToGo three seconds
        // later unless a double tap comes first.
        Invoke("ChangeSceneIndex", trasitionTime);
        titleDebug.text = titleText;
        textDebug.text = debugText;
    }

    private void Escolhas(string escolhaE,string escolhaD)
    {
        leftChoiceDebug.text = escolhaE;
        rigthChoiceDebug.text = escolhaD;

        titleDebug.text = "";
        textDebug.text = "";

        choicePanel.SetActive(true);
    }

    public void LeftChoices()
    {
        choicePanel.SetActive(false);
    }

    public void RightChoices()
    {
        choicePanel.SetActive(false);
    }

    private void KarmaUPChoices(int nextIndex)
    {
        indexToGo = nextIndex;
        Persistent.Karma++;
        cutSceneAS.PlayOneShot(karmaUpFB);
        // The index change runs 0.25 s after the feedback clip starts, or sooner if a double tap
        // on mobile triggers it.
        Invoke("ChangeSceneIndex",0.25f);
    }

    private void KarmaDownChoices(int nextIndex)
    {
        indexToGo = nextIndex;
        Persistent.Karma--;
        cutSceneAS.PlayOneShot(karmaDownFB);
        Invoke("ChangeSceneIndex", 0.25f);
    }

    private void NullKarmaChoices(int nextIndex)
    {
        indexToGo = nextIndex;
        Invoke("ChangeSceneIndex", 0.25f);
    }

    public void ChangeSceneIndex()
    {
        SceneIndex = indexToGo;
        UpdateScene();
    }

    /// <summary>
    /// Example with clickdelay 0.5. Presses at t=10 and t=10.3 leave clicked at 2 and reset
    /// clicktime to 0, so the same frame sets trigerClick to 2. A lone press at t=10 sets
    /// trigerClick to 1 only once t passes 11, and it drops back to 0 the next frame. A second
    /// press 0.5 s or more after the first restarts the count at 1.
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

        if (Time.time - clicktime > 1)
        {
            trigerClick = clicked;
            clicked = 0;
        }
    }
}
