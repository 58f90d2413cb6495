/*
 * When the player enters, moves Scene01Control.Scene01Index to NextSceneIndex, but only from the
 * step just before it, then calls SceneUpdate.
 */
using UnityEngine;


public class DetectTrigger : MonoBehaviour
{
    public int NextSceneIndex;
    public Scene01Control ManageScript;


    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && Scene01Control.Scene01Index == NextSceneIndex - 1)
        {
            Scene01Control.Scene01Index = NextSceneIndex;
            ManageScript.SceneUpdate();

        }
    }
}
