/*
 * Moves the land piece when the car leaves its trigger, taking the car along as its child. The
 * entry and exit x decide where it jumps.
 */
using UnityEngine;

public class Land : MonoBehaviour
{
    private  Vector2 EnterPos;
    private  Vector2 ExitPos;
    

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Car")
        {
            EnterPos = collision.transform.position;
        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Car")
        {
            ExitPos = collision.transform.position;
            collision.transform.SetParent(transform);
            // Exiting left of the entry point means the car moved left, and equal x leaves the
            // land in place. For example, entering at 5 and leaving at 3 jumps the land to x
            // 388.16.
            if (EnterPos.x > ExitPos.x)
            {
                transform.position = new Vector2(388.1624f, -4.633983f);
            }
            else if (EnterPos.x < ExitPos.x)
            {
                transform.position = new Vector2(-63.95808f, -4.604985f);
            }
            EnterPos = ExitPos = Vector2.zero;
        }
    }

}
