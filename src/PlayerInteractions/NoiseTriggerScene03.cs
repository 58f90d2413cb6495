/*
 * Each noise trigger fires once: it plays its clip, raises the controller's shared noise count and
 * hides itself, and the third contact overall sends the sequence to step 23.
 */
using UnityEngine;

public class NoiseTriggerScene03 : MonoBehaviour
{
    public Scene03Control ControlScript;
    public AudioSource AS;
    public AudioClip Noise;

    public void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            ControlScript.noiseCount++;
            AS.PlayOneShot(Noise);
            gameObject.SetActive(false);
            if (ControlScript.noiseCount ==3)
            {
                // Cancels the controller's scheduled advance so it cannot fire during the
                // three-second wait and override step 23.
                ControlScript.CancelInvoke("ChangeSceneIndex");
                ControlScript.indexToGo = 23;
                Invoke("insideChangeSceneIndex", 3);
            }
        }
        
    }
    void insideChangeSceneIndex()
    {
        ControlScript.ChangeSceneIndex();
    }
}
