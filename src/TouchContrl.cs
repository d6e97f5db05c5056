/*
 * Holds one static list of touch finger IDs that any class in the program can read or change.
 */
using System.Collections.Generic;

public class TouchContrl
{
    public static List<int> FingerIDList = new List<int>();
}
