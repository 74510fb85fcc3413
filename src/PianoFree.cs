/*
 * Each frame, copies the scroll transform's x position onto the keyboard, leaving its y and z
 * unchanged.
 */
using UnityEngine;

public class PianoFree : MonoBehaviour {
    public Transform Key_Broad;
    public Transform Scroll;
    public Transform target;
    public Transform Pos1;
    public Transform Pos2;
    private void Update()
    {
        Key_Broad.position = new Vector3(Scroll.position.x, Key_Broad.position.y, Key_Broad.position.z);
    }
}
