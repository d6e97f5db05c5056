using UnityEngine;

public class Clound : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The cloud drifts left at 0.3 units per second and wraps from -23 back to 23.
        if (transform.localPosition.x > -23)
        {
            transform.Translate(Vector2.left * 0.3f * Time.deltaTime);
        }
        else
        {
            transform.localPosition = new Vector3(23, 3.8f, 0);
        }
    }
}
