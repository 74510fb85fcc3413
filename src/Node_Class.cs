/*
 * Implements a falling note that Node_Simple moves every frame. Crossing Start_touch makes the
 * note touchable. At end_pos, autoplay plays it, while play mode halts the song until the player
 * presses. Touch_node, called from Key_node, scores the note by its height, hides it and removes
 * it from its Directory group. Once the group is empty, the song resumes at the song's BPM. A
 * finished note then plays the group's accompaniment notes, returns itself to a black or white
 * list, and disables itself, ending the game if it is Node_finish. Reset prepares a listed note
 * for reuse.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Node : MonoBehaviour {
    public enum State_Node
    {
        Finish, Can_touch, Cannot_touch, Stop
    }
    public enum Type_color
    {
        black,
        White
    }
    private int _LocalId;
    private int _DurationTick;
    private float _TimeAppear;
    public ParticleSystem Effect;
    public Type_color My_Color;
    public State_Node My_state;
    public Material Mat;

    [SerializeField]
    private Key_node _KeyNode;
    [SerializeField]
    private Directory _Direc;
    private Node node;
    /// <summary>
    /// Set once this note's removal empties its group. Until then the song stays paused,
    /// accompaniment notes wait, and Direc stays in List_target.
    /// </summary>
    private bool Node_select;
    public Transform posLeft;
    public Transform posRight;
    private GameParameter parameter;
    private UIGamePlay uiGamePlay;
    public int LocalId
    {
        get
        {
            return _LocalId;
        }

        set { _LocalId = value; }
    }

    public int DurationTick
    {
        get
        {
            return _DurationTick;
        }

        set { _DurationTick = value; }
    }

    public float TimeAppear
    {
        get
        {
            return _TimeAppear;
        }

        set
        {
            _TimeAppear = value;
        }
    }

    public Key_node KeyNode
    {
        get
        {
            return _KeyNode;
        }

        set
        {
            _KeyNode = value;
        }
    }

    public Directory Direc
    {
        get
        {
            return _Direc;
        }

        set
        {
            _Direc = value;
        }
    }

    void Start()
    {
        parameter = GameParameter.instance;
        uiGamePlay = UIGamePlay.instance;
    }
    public virtual void Set_Properties(int _LocalId, int _DurationTick, float _TimeAppear, Key_node _Key_node, Directory _Direc)
    {
        LocalId = _LocalId;
        DurationTick = _DurationTick;
        TimeAppear = _TimeAppear;
        KeyNode = _Key_node;
        Direc = _Direc;
    }
    public virtual void Move()
    {
        if (Play_Song.Instance.Continue && My_state != State_Node.Finish && My_state != State_Node.Stop)
        {
            // Moves down Speed_DBM / 35 world units per second, so a speed of 0 freezes every
            // note.
            transform.Translate(Vector2.down * (Play_Song.Instance.Speed_DBM / 35) * Time.deltaTime);
            if (transform.position.y <= Play_Song.Instance.Start_touch.position.y && My_state != State_Node.Can_touch)
            {
                My_state = State_Node.Can_touch;
            }

            if (transform.position.y <= Play_Song.Instance.end_pos.position.y)
            {
                // At the end line, autoplay plays the note itself, while play mode stops the song
                // until the player presses.
                if (Play_Song.Instance.My_Mode == Play_Song.Mode_Type.autoplay)
                {
                    My_state = State_Node.Finish;
                    // Records how late the note was played relative to its scheduled time.
                    Play_Song.Instance.Time_delay = Play_Song.Instance.Time_current - TimeAppear;
                    Play_KeyNode();
                    // The short delay lets the pressed sprite show before the key is released.
                    Invoke("Reset_KeyNode", 0.3f);
                }
                else
                {
                    Play_Song.Instance.Continue = false;
                    Play_Song.Instance.Speed_DBM = 0;
                }
            }
        }
        // Checked every frame after finishing; the movement branch above is skipped for Finish, so
        // this keeps running until PlaySong_Bg disables the component.
        if (My_state == State_Node.Finish)
        {
            PlaySong_Bg();
        }
    }

    void Play_KeyNode()
    {
        KeyNode.Play_Node();
        Effect.Play();
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        // Moves Target to the first note of the next group, if a next group exists.
        if (Play_Song.Instance.List_target.IndexOf(Direc) + 1 < Play_Song.Instance.List_target.Count)
        {
            Play_Song.Instance.Target = Play_Song.Instance.List_target[Play_Song.Instance.List_target.IndexOf(Direc) + 1].List_Node[0];
        }
        Direc.List_Node.Remove(this);
        KeyNode.ResetCurrentNode();
        Play_Song.Instance.RemoveNodeListCurrent(this);
        uiGamePlay.SetUpCurrentNode();
        // Only the last note removed from a group completes it, so every note of a chord must be
        // played before the song resumes.
        if (Direc.List_Node.Count <= 0)
        {
            Node_select = true;
        }
        if (Node_select)
        {
            Play_Song.Instance.Continue = true;
            Play_Song.Instance.Speed_DBM = Play_Song.Instance.datafinal.BPM;
        }
    }
    void Reset_KeyNode()
    {
        KeyNode.Exit_Keynode();
    }
    void PlaySong_Bg()
    {
        if (Direc.Notes.Count > 0)//Neu ton tai cac node cua bgm
        {
            // The loop has no increment because RemoveAt(i) shifts the list, so index 0 is played
            // and removed until Notes is empty. Example: a Notes nodeID of 60 plays List_Key[39].
            if(Node_select)
            for (int i = 0; i < Direc.Notes.Count;)
            {
                Play_Song.Instance.List_Key[Direc.Notes[i].nodeID - 21].Play_Node();
                Play_Song.Instance.List_Key[Direc.Notes[i].nodeID - 21].Exit_Keynode();
                Direc.Notes.RemoveAt(i);
            }
        }
        else//Roi het sang stop
        {
            // Notes stay in Finish and skip this branch while accompaniment notes remain, so they
            // are pooled only after the group completes and its notes have been drained.
            if (My_Color == Type_color.black)
            {
                Play_Song.Instance.List_Blacks.Add(this);
            }
            else
            {
                Play_Song.Instance.List_Whites.Add(this);
            }
            My_state = State_Node.Stop;
            if (Node_select)//Da an vao
            {
                Play_Song.Instance.List_target.Remove(Direc);
                if (this == Play_Song.Instance.Node_finish)
                {
                    Play_Song.Instance.Finish_Game();
                }
            }
            // Disabling stops Node_Simple's Update, so Move no longer runs.
            enabled = false;
        }
    }
    /// <summary>
    /// Restores full opacity and untouchable state for a note taken back from the pooled lists.
    /// </summary>
    public void Reset()
    {
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        My_state = State_Node.Cannot_touch;
        Node_select = false;
        node = null;
    }
    public void Touch_node()
    {
        My_state = State_Node.Finish;
        Play_Song.Instance.Time_delay = Play_Song.Instance.Time_current - TimeAppear;
        Effect.Play();
        // Score bands by height: +3 from Start_touch down to just above Pos_score, +5 from
        // Pos_score down to just above end_pos, +1 at or below end_pos. A note above Start_touch
        // scores nothing.
        if (transform.position.y <= Play_Song.Instance.Start_touch.position.y && transform.position.y > Play_Song.Instance.Pos_score.position.y)
        {
            KeyNode.Score.text = "+3";
            KeyNode.Score.GetComponent<Animator>().Play("Plus_score", 0, 0);
            Play_Song.Instance.Score = Play_Song.Instance.Score + 3;
        }
        else if (transform.position.y <= Play_Song.Instance.Pos_score.position.y && transform.position.y > Play_Song.Instance.end_pos.position.y)
        {
            KeyNode.Score.text = "+5";
            KeyNode.Score.GetComponent<Animator>().Play("Plus_score", 0, 0);
            Play_Song.Instance.Score = Play_Song.Instance.Score + 5;
        }
        else if (transform.position.y <= Play_Song.Instance.end_pos.position.y)
        {
            KeyNode.Score.text = "+1";
            KeyNode.Score.GetComponent<Animator>().Play("Plus_score", 0, 0);
            Play_Song.Instance.Score = Play_Song.Instance.Score + 1;
        }
        GetComponent<SpriteRenderer>().color = new Color(1, 1f, 1f, 0);
        if (Play_Song.Instance.List_target.IndexOf(Direc) + 1 < Play_Song.Instance.List_target.Count)
        {
            Play_Song.Instance.Target = Play_Song.Instance.List_target[Play_Song.Instance.List_target.IndexOf(Direc) + 1].List_Node[0];
        }
        Direc.List_Node.Remove(this);
        Play_Song.Instance.RemoveNodeListCurrent(this);
        uiGamePlay.SetUpCurrentNode();
        if (Direc.List_Node.Count == 0)
        {
            Node_select = true;
        }
        if (Node_select)
        {
            Play_Song.Instance.Continue = true;
            Play_Song.Instance.Speed_DBM = Play_Song.Instance.datafinal.BPM;
        }
    }

    public void SetPosNode()
    {
        if (parameter == null)
        {
            parameter = GameParameter.instance;
        }
        // Shifts the keyboard when the note's edge passes ±posMaxX. Example: posRight at x 7 with
        // posMaxX 5 gives an overflow of 2, plus 1 for any key not named "1", so SetPosKeyBroad
        // receives -3 × coefficient.
        if (posRight.position.x > parameter.posMaxX)
        {
            float tmp = posRight.position.x - parameter.posMaxX;
            if (_KeyNode.name != "1")
            {
                tmp++;
            }
            Play_Song.Instance.SetPosKeyBroad(-tmp * parameter.coefficient);
        }
        else if (posLeft.position.x < -parameter.posMaxX)
        {
            float tmp = Mathf.Abs(posLeft.position.x + parameter.posMaxX) ;
            // Mirror of the right-edge case: a positive shift, with the extra unit skipped for the
            // key named "88".
            if (_KeyNode.name != "88")
            {
                tmp++;
            }
            Play_Song.Instance.SetPosKeyBroad(tmp * parameter.coefficient);
        }
    }
}

public class Node_Simple : Node
{
    public override void Set_Properties(int _LocalId, int _DurationTick, float _TimeAppear, Key_node _Key_node, Directory _direc)
    {
        base.Set_Properties(_LocalId, _DurationTick, _TimeAppear, _Key_node, _direc);
    }
    /// <summary>
    /// Drives Move once per frame for this note.
    /// </summary>
    void Update()
    {
          base.Move();
    }
}
