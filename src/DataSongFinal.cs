using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One song file: its speed and its tiles in the order they appear.
/// </summary>
[Serializable]
public class DataSongFinal
{
    public int BPM;
    public int tickPerTile;
    public List<Tiledata_Re> titledata = new List<Tiledata_Re>();

    public void LoadFormJson(string json)
    {
        JsonUtility.FromJsonOverwrite(json, this);
    }
}
