/*
 * A shearing tool for the sheep. On each drag event tuimao checks it against every sheep; while it
 * overlaps one, sound 11 plays on a loop and wool drops every 0.7 seconds of contact. Dragging
 * without overlapping any sheep pauses the sound.
 */
using UnityEngine;



public class tuimaoji : MonoBehaviour
{

    public Sheep[] Sheeps;
    OrderContrl Myself;
    float timer;

    // Start is called before the first frame update
    void Start()
    {
        Myself = GetComponent<OrderContrl>();


        Myself.drag.DragEvent.AddListener(delegate
        {
            if (tuimao())
            {
                // Checking IsPlaying keeps the sound from restarting on every drag event while the
                // tool stays on a sheep.
                if (!AudionManager.GetInstance().IsPlaying(11))
                {
                    AudionManager.GetInstance().PlaySound(11);

                }
            }
            else
            {

                AudionManager.GetInstance().PauseSound(11);
            }
        });
    }



    // Update is called once per frame
    void Update()
    {

    }


    public bool tuimao()
    {
        for (int i = 0; i < Sheeps.Length; i++)
        {
            print(Myself.Intersects(Myself.box.bounds, Sheeps[i].Myself.box.bounds, transform, Sheeps[i].transform));
            if (Myself.Intersects(Myself.box.bounds, Sheeps[i].Myself.box.bounds, transform, Sheeps[i].transform))
            {
                // On first contact the timer is 0, so wool drops at once. After that the timer
                // only counts down during overlapping drag events, by Time.deltaTime each time,
                // and the next wool drops when it reaches 0 again.
                if (timer <= 0)
                {
                    MyFlurry.LogEvent("羊圈剪羊毛");
                    Sheeps[i].FallWool(Myself.position);
                    timer = 0.7f;
                }
                else
                {
                    timer -= Time.deltaTime;
                }

                // Returns on the first overlapping sheep, so a single call shears at most one
                // sheep.
                return true;



            }




        }

        return false;
    }


}
