using UnityEngine;

public class DetectSound : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Sound"))
        {   
            other.GetComponent<AudioSource>().volume += 0.2f;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Sound"))
        {
            other.GetComponent<AudioSource>().volume -= 0.2f;
        }
    }
}
