/*
 * Counts taps (the mouse button on mobile, Space otherwise) and loads sceneOneClick after a single
 * tap or sceneTwoClick after a double tap. The input methods set trigerClick, and Update reads and
 * clears it in the same frame.
 */
using UnityEngine;

public class LoadOnClicks : MonoBehaviour
{
    private float clickdelay = 0.5f;
    public string sceneOneClick;
    public string sceneTwoClick;
    public bool IsMobile;
    private float clicked = 0;
    private float clicktime = 0;
    private float trigerClick = 0;


    private void Update()
    {
        if (IsMobile)
        {
            DoubleClick();
        }
        else if(!IsMobile)
        {
            spaceDobleClick();
        }

        if(trigerClick == 1)
        {
            SceneLoader.LoadScene(sceneOneClick);
            trigerClick = 0;
        }
        else if(trigerClick == 2)
        {
            SceneLoader.LoadScene(sceneTwoClick);
            trigerClick = 0;
        }



    }

    void spaceDobleClick()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            clicked++;
            // A press more than clickdelay (0.5 s) after the first restarts the count at one.
            if (clicked == 1 || Time.time - clicktime >= clickdelay)
            {
                clicked = 1;
                clicktime = Time.time;
            }
        }
        if (clicked > 1 && Time.time - clicktime < clickdelay)
        {
            clicked = 2;
            // Zeroing clicktime makes the check below pass at once, once the game has run over a
            // second, so a double tap fires immediately.
            clicktime = 0;
        }
        // A single tap fires only after a full second with no second tap; with no taps this writes
        // 0, which loads nothing.
        if (Time.time - clicktime > 1.0f)
        {
            trigerClick = clicked;
            clicked = 0;
        }


    }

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
        if (Time.time - clicktime > 1.0f)
        {
            trigerClick = clicked;
            clicked = 0;
        }


    }
}
