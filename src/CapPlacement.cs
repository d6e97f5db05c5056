/*
 * Plain data holder grouping a position, scale and rotation vector.
 */
using UnityEngine;
public class CapPlacement
{
    public  Vector3 pos;
    public Vector3 Scale;
    public Vector3 Rotation;
}
