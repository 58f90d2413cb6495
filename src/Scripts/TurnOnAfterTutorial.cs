/*
 * Hides the TV and window objects at start and shows both again 39 seconds later.
 */
using UnityEngine;

public class TurnOnAfterTutorial : MonoBehaviour
{
    public GameObject TV;
    public GameObject Janela;


    private void Start()
    {
        TV.SetActive(false);
        Janela.SetActive(false);
        Invoke("TurnOn", 39);
    }
    void TurnOn()
    {
        TV.SetActive(true);
        Janela.SetActive(true);
    }
}
