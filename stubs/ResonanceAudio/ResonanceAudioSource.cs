// Stand-in for Google's Resonance Audio plug-in: only the source's gain, which prints when it changes.
using UnityEngine;

public class ResonanceAudioSource : MonoBehaviour
{
    float gain;

    public float gainDb
    {
        get { return gain; }
        set
        {
            if (value != gain)
            {
                gain = value;
                Engine.Print(name + " gainDb " + value);
            }
        }
    }
}
