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
            other.transform.eulerAngles = new Vector3(other.transform.rotation.x, 90, transform.rotation.z);
        }
    }
}
