using System;

/// <summary>
/// A background note of a tile, played by the key of nodeID.
/// </summary>
[Serializable]
public class Notedata_Re
{
    public int nodeID;
}
