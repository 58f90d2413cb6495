/*
 * Shows the configured string in the text field whenever a collider tagged Player enters the
 * trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideTrigger : MonoBehaviour
{
    public Text textDebug;
    public string text;
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            textDebug.text = text;
        }
    }
}
