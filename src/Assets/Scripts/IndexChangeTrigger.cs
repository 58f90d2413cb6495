/*
 * When the player enters, sets Scene02Control's next step to the configured index, advances to it
 * at once, then turns the player to yaw 90 degrees.
 */
using UnityEngine;

public class IndexChangeTrigger : MonoBehaviour
{
    public Scene02Control ControlScript;
    public int setIndexToGo;

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ControlScript.indexToGo = setIndexToGo;
            ControlScript.ChangeSceneIndex();
            other.transform.eulerAngles = new Vector3(other.transform.eulerAngles.x, 90, other.transform.eulerAngles.z);
        }
    }
}
