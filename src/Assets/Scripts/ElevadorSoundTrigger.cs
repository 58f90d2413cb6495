using UnityEngine;

public class ElevadorSoundTrigger : MonoBehaviour
{
	public AudioClip ElevatorSoundOpen;
	public AudioSource ElevatorAudioSource;

	// corrige som single pl;ay
	bool onetime;

	// toca o audio apenas uma vez
	public void OnTriggerEnter(Collider other)
	{
		// onetime is never cleared, so only the first Player entry plays the clip.
		if (other.CompareTag("Player") && !onetime)
		{
            ElevatorAudioSource.PlayOneShot(ElevatorSoundOpen);
			onetime = true;
		}
	}
}
