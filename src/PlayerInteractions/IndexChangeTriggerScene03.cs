/*
 * When the player enters this trigger, it sets the controller's target step to setIndexToGo and
 * enters that step at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class IndexChangeTriggerScene03 : MonoBehaviour
{
    public Scene03Control ControlScript;
    public int setIndexToGo;

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ControlScript.indexToGo = setIndexToGo;
            ControlScript.ChangeSceneIndex();
        }
    }
}
