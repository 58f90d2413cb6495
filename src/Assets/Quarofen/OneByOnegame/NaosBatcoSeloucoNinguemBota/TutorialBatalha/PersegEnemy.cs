using UnityEngine;

public class PersegEnemy : MonoBehaviour
{
    public float speed;
    private Rigidbody rgb;

    // Start is called before the first frame update
    void Start()
    {
        rgb = gameObject.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Overwritten every frame, so the enemy moves at constant z speed and gravity has no
        // effect.
        rgb.velocity = new Vector3(0, 0, speed);
    }
}
