/*
 * Sets the static onWall flag, which the player controllers read, while this trigger touches a
 * "Wall", and plays a hit sound on contact.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetectWall : MonoBehaviour
{
    public static bool onWall;
    private bool timer = true;

    public AudioSource playerAS;
    public AudioClip WallHit;

    public Text DebugWallText;


    private void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Wall") && timer)
        {
            DebugWallText.text = "";
            playerAS.PlayOneShot(WallHit);
            timer = false;
            onWall = true;
            // For one second, later entries neither replay the sound nor set onWall, but exiting
            // always clears the flag.
            Invoke("resetTimer", 1f);


        }
    }

    
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Wall"))
        {
            onWall = false;
        }
    }

    void resetTimer()
    {
        timer = true;
        DebugWallText.text = "";

    }


}
