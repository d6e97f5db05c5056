/*
 * Plays a named animation on UAC with playtimes repeats, for use from events. It checks only UAC's
 * own active flag, and a missing or inactive UAC is only logged.
 */
using DragonBones;
using UnityEngine;

public class PlayDragon : MonoBehaviour
{
    public UnityArmatureComponent UAC;
    public int playtimes;
    public void Play(string StateName)
    {
        if (UAC!=null&&UAC.gameObject.activeSelf)
        {
            UAC.animation.Play(StateName).playTimes = playtimes;
        }
        else
        {
            Debug.LogError("UAC"+UAC+"为空！");
        }
    }
}
