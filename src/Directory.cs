using System;
using System.Collections.Generic;

/// <summary>
/// The notes of one tile on screen and that tile's background notes.
/// </summary>
[Serializable]
public class Directory
{
    public List<Node> List_Node = new List<Node>();
    public List<Notedata_Re> Notes;
}
