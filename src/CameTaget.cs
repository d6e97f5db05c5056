using UnityEngine;

public class CameTaget : MonoBehaviour
{
    public Transform Target;
    public Vector3 offset;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        

        // Follows the target on x only, at y 0 and z 0, then adds offset, so the height stays
        // offset.y.
        Vector3 currentPos = new Vector3(Target.position.x, 0,0 );
        transform.position = currentPos + offset;
        // Clamps x to between -0.3 and 89.35. Clamping also resets y to 0 and z to -10, overriding
        // offset.
        if (transform.position.x<=-0.3f)
        {
            transform.position = new Vector3(-0.3f, 0, -10);
        }
        if (transform.position.x >= 89.35f)
        {
            transform.position = new Vector3(89.35f, 0, -10);
        }

    }
}
