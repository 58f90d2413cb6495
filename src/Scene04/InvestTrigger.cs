/*
 * On first player contact, an investigation item plays its clip, stops walking for AudioTime
 * seconds and records in Persistent which key item was found. When the time is up, it advances the
 * Scene04Control room counter chosen by the current step (9, 11 or 13), restores walking and
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvestTrigger : MonoBehaviour
{
    public Scene04Control SceneControl;
    public AudioSource PlayerAS;
    public AudioClip ClipToPlay;
    public int AudioTime;
    public int relevantItensIndex;

    /// <summary>
    /// Prevents a second entry from replaying the clip during the delay before destruction.
    /// </summary>
    bool onetime = true;

    public void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player") && onetime == true)
        {
            PlayerAS.PlayOneShot(ClipToPlay);
            OneJoyMobileControlChara.CanWalk = false;
            PcControlChara.CanWalk = false;
            Invoke("SetInvestIndex", AudioTime);
            onetime = false;
            // Indices other than 1–3 record nothing.
            if (relevantItensIndex == 1)
            {
                Persistent.AptoBiaEnvelope = 1;
            }
            else if(relevantItensIndex == 2)
            {
                Persistent.AptoBiaCadernos = 1;
            }
            else if(relevantItensIndex == 3)
            {
                Persistent.AptoBiaDiario = 1;
            }
        }
    }

    void SetInvestIndex()
    {
        // Steps other than 9, 11 and 13 leave every room counter unchanged.
        if (SceneControl.SceneIndex == 9)
        {
            SceneControl.salaInvesIndex++;
        }
        else if (SceneControl.SceneIndex == 11)
        {
            SceneControl.varandaInvestIndex++;
        }
        else if (SceneControl.SceneIndex == 13)
        {
            SceneControl.quartoInvestIndex++;
        }
        OneJoyMobileControlChara.CanWalk = true;
        PcControlChara.CanWalk = true;
        Destroy(gameObject);
    }
}
