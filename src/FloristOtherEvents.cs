/*
 * Holds the bouquet sprites that CompoundContrl reads by index 0 to 2, toggles objects on and off,
 * and logs MyFlurry events.
 */
using UnityEngine;

public class FloristOtherEvents : MonoBehaviour
{
    int Night_State;
    public Sprite[] sprites;
    public void GameObjectSetActive(GameObject target)
    {
        target.SetActive(!target.activeSelf);
    }

    public void Ad()
    {
        MyFlurry.LogEvent("花店广告图");
    }
    public void Ad_td()
    {
        MyFlurry.LogEvent("田地广告图");
    }

}
