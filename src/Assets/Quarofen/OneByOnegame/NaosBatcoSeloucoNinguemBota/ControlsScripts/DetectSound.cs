/*
 * Turns up each "Sound"-tagged AudioSource by 0.2 while it is inside this trigger, then lowers it
 * again on exit.
 */
using UnityEngine;

public class DetectSound : MonoBehaviour
{
    private float raised;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Sound"))
        {   
            raised = other.GetComponent<AudioSource>().volume;
            other.GetComponent<AudioSource>().volume += 0.2f;
            // Volume clamps at 1, so from 0.9 only 0.1 is added, and exit subtracts 0.1.
            raised = other.GetComponent<AudioSource>().volume - raised;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Sound"))
        {
            other.GetComponent<AudioSource>().volume -= raised;
        }
    }
}
