/*
 * Drives one on-screen piano key. A pointer press shows the pressed sprite and restarts the sound
 * named after the GameObject, and a release shows the normal sprite again. Outside Practice mode,
 * a press while the song is playing and the first note of the first target group is touchable
 * looks for a note in that group bound to this key. It touches that note on a match and plays the
 * red light otherwise. Notes call Play_Node, Exit_Keynode and ResetCurrentNode to drive the same
 * visuals without a pointer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[Serializable]
public class Key_node : MonoBehaviour
{
    [HideInInspector]
    public Image Profile;
    public Text Score;
    public Animator Light;
    public Node_type My_self;
    public enum Node_type
    {
        White_left,White_Right,White_Mid,White,Black
    }
    /// <summary>
    /// True while this key is marked as the next one to press; while it is set, releasing the key
    /// shows the highlight sprite instead of the normal one.
    /// </summary>
    private bool checkCorrectKey;
    private Sprite defaultSprite;
    private Image image;
    // Use this for initialization
    void Start()
    {
        Profile = GetComponent<Image>();
        // Listeners are added at runtime, so press and release work without an EventTrigger set up
        // in the scene.
        EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        EventTrigger.Entry entry1 = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry1.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((data) => { Enter_Keynode(data as PointerEventData); });
        entry1.callback.AddListener((data) => { Exit_Keynode(data as PointerEventData); });
        trigger.triggers.Add(entry);
        trigger.triggers.Add(entry1);
        // Same Image component as Profile, so a highlight set through it replaces the sprite
        // Update_profile has just chosen.
        image = GetComponent<Image>();
        defaultSprite = GetComponent<Image>().sprite;
    }

    private void Enter_Keynode(PointerEventData data)
    {
        Update_profile(1);
        // Stopping first makes repeated presses restart the sound from the beginning.
        AudioControl.Instance.StopSound(gameObject.name);
        AudioControl.Instance.OpenSound(gameObject.name);
        if (Game_Control.Instance.My_Mode != Game_Control.Type_Mode.Practice)
        {
            if (Play_Song.Instance.Start_Game && Play_Song.Instance.List_target.Count > 0 && Play_Song.Instance.List_target[0].List_Node.Count > 0 && Play_Song.Instance.List_target[0].List_Node[0].My_state == Node.State_Node.Can_touch && Play_Song.Instance.gameState == GameState.Play )
            {
                // Only the last index can reach the else branch, so the red light plays once, and
                // only after no note in the group matched this key.
                for (int i =0; i< Play_Song.Instance.List_target[0].List_Node.Count; i++)
                {
                    if (Play_Song.Instance.List_target[0].List_Node[i].KeyNode == this)
                    {
                        ResetCurrentNode();
                        Play_Song.Instance.List_target[0].List_Node[i].Touch_node();
                        break;
                    }
                    else if(i == Play_Song.Instance.List_target[0].List_Node.Count -1)
                    {
                        Light.Play("Light_Red", 0, 0);
                    }
                }
            }
        }
    }

    private void Exit_Keynode(PointerEventData data)
    {
        Update_profile(0);
    }

    public void Play_Node()
    {
        Update_profile(1);
        AudioControl.Instance.StopSound(gameObject.name);
        AudioControl.Instance.OpenSound(gameObject.name);
    }
    public void Exit_Keynode()
    {
        Update_profile(0);
    }
    /// <summary>
    /// Update_profile hinh anh KeyNode
    /// </summary>
    /// <param name="i">0 nhin the nao bt, 1 la khi an</param>
    private void Update_profile(int i)
    {
        // Node_im holds two sprites per key shape, normal then pressed: White_Mid released reads
        // index 2 and pressed reads 3, so the array needs at least ten entries.
        switch (My_self)
        {
            case Node_type.White_left:
                Profile.sprite = Game_Control.Instance.Node_im[0 + i];
                break;
            case Node_type.White_Mid:
                Profile.sprite = Game_Control.Instance.Node_im[2 + i];
                break;
            case Node_type.White_Right:
                Profile.sprite = Game_Control.Instance.Node_im[4 + i];
                break;
            case Node_type.White:
                Profile.sprite = Game_Control.Instance.Node_im[6 + i];
                break;
            case Node_type.Black:
                Profile.sprite = Game_Control.Instance.Node_im[8 + i];
                break;
        }
        if (checkCorrectKey && i ==0)
        {
            if (My_self == Node_type.Black)
            {
                image.sprite = GameParameter.instance.backKey;
            }
            else
            {
                image.sprite = GameParameter.instance.whiteKey;
            }
        }
    }

    /// <summary>
    /// Shows the highlight sprite at once and keeps it across later releases until ResetCurrentNode
    /// clears the flag.
    /// </summary>
    public void ChangeCurrentNode()
    {
        if (My_self == Node_type.Black)
        {
            image.sprite = GameParameter.instance.backKey;
        }
        else
        {
            image.sprite = GameParameter.instance.whiteKey;
        }
        checkCorrectKey = true;
    }

    public void ResetCurrentNode()
    {
        checkCorrectKey = false;
    }
}
