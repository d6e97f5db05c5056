/*
 * Opens and closes an incubator door when this object or its open-door child is clicked. Each
 * click plays sound 9, switches the two door objects and enables the child colliders only while
 * the door is open. Closing pushes children 0 and 2 back by 5 in z and hatches each "Egg" found
 * alone in a collider's transform, with a light flash. Opening moves those children forward again.
 */
using DG.Tweening;





using UnityEngine;





public class Incubator : MonoBehaviour
{

    private ModelButton button;
    GameObject Door, OpenDoor;
    public SpriteRenderer Light;
    BoxCollider2D[] boxes;
    /// <summary>
    /// Static, so every incubator shares it; egg.Break_eggshell adds one, and no more eggs hatch
    /// once it reaches 20.
    /// </summary>
    public static int Count;
    // Start is called before the first frame update
    void Start()
    {
        button = GetComponent<ModelButton>();
        Door = transform.Find("door").gameObject;
        // Depends on the child order: child 3 is taken to be the open door.
        OpenDoor = transform.GetChild(3).gameObject;
        boxes = GetComponentsInChildren<BoxCollider2D>();
        button.MyOnClick.AddListener(OnClick);
        OpenDoor.GetComponent<ModelButton>().MyOnClick.AddListener(OnClick);


    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        AudionManager.GetInstance().GetSoundPoolList()[9].Play();
        Door.SetActive(!Door.activeSelf);
        OpenDoor.SetActive(!OpenDoor.activeSelf);

        // GetComponentsInChildren includes this object's own collider, so it is turned off too
        // while the door is closed.
        for (int i = 0; i < boxes.Length; i++) boxes[i].enabled = !Door.activeSelf;

        if (Door.activeSelf)
        {
            transform.GetChild(0).localPosition += Vector3.forward * 5;
            transform.GetChild(2).localPosition += Vector3.forward * 5;

            for (int i = 0; i < boxes.Length; i++)
            {
                // Only colliders holding exactly one child are checked for an egg.
                if (boxes[i].transform.childCount == 1)
                {
                    var child = boxes[i].transform.GetChild(0);
                    if (child.name == "Egg" && Count < 20)
                    {

                        child.GetComponent<egg>().Break_eggshell();
                        // Each hatched egg starts its own one-second fade of the light to full.
                        // When a fade ends the light is cleared and sound 10 plays.
                        Light.DOFade(1, 1).OnComplete(() =>
                          {
                              Light.color = Color.clear;
                              AudionManager.GetInstance().GetSoundPoolList()[10].Play();
                          });
                    }



                }
            }

        }
        else
        {
            transform.GetChild(0).localPosition -= Vector3.forward * 5;
            transform.GetChild(2).localPosition -= Vector3.forward * 5;
        }
    }
}
