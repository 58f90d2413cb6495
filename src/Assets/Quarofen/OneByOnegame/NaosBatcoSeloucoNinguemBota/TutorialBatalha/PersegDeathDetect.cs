using UnityEngine;

public class PersegDeathDetect : MonoBehaviour
{
    private MobilePersegChara MPC;

    // Start is called before the first frame update
    void Start()
    {
        // Null when this GameObject has no MobilePersegChara component.
        MPC = gameObject.GetComponent<MobilePersegChara>();
    }


}
