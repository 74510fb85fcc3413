using System;
using System.Collections.Generic;

/// <summary>
/// One tile: the time it appears, one or two notes to press (CountNode_view) and the background
/// notes that sound after it.
/// </summary>
[Serializable]
public class Tiledata_Re
{
    public float timeAppear;
    public int NodeId_1;
    public int NodeId_2;
    public int CountNode_view;
    public List<Notedata_Re> notes = new List<Notedata_Re>();
}
