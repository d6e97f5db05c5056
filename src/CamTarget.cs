/*
 * Each frame moves this object to Target's x and y, keeps its own z, and adds offset, but only
 * while Target's root object is active.
 */
using UnityEngine;



public class CamTarget : MonoBehaviour
{

    public Transform Target;
    public Vector3 offset;

    private void Update()
    {
        if (Target.root.gameObject.activeSelf)
        {
            transform.position = new Vector3(Target.position.x, Target.position.y, transform.position.z)+ offset;
        }
       
    }
}
