/*
 * Holds app-wide static 2D collider references: two area lists and one ground collider.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColliderController 
{
    public static List<Collider2D> AreaList = new List<Collider2D>();
    public static Collider2D GroundArea;
    public static List<Collider2D> cliffArea = new List<Collider2D>();
}
