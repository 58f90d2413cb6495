/*
 * On every player entry into this trigger, sets Scene01Control.CoffeTake and plays caféSound.
 */
using UnityEngine;


public class BoolTriggerCena1 : MonoBehaviour
{
    public GameObject café;
    public AudioSource caféAS;
    public AudioClip caféSound;


    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Scene01Control.CoffeTake = true;
            caféAS.PlayOneShot(caféSound);
        }
    }
}
