/*
 * Runs one song session of a piano-tile game: it loads a song's JSON text asset, named by a stored
 * preference, and spawns note objects over the keyboard at each entry's appearance time. Update
 * advances a clock only while Start_Game and Continue are both true, and creates at most one
 * entry's notes per frame. Create_Node and Init_node take pooled notes from the black or white
 * list, or instantiate new ones, and group them into a Directory appended to List_target.
 * listCurrentNode keeps on-screen notes bottom to top, and its first element is made current
 * whenever that changes. Finish_Game turns the score into stars and saves them when they improve.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Data;
using System;

public class Play_Song : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key whose stored string is the Resources asset name that Load_data opens.
    /// </summary>
    public static string Key_Song = "Key_Song";
    /// <summary>
    /// Load_data overwrites this with the stored name, so the initializer only holds until Start
    /// runs.
    /// </summary>
    public string namefinal = "Kieu con gai nao the nao cung duoc";
    public DataSongFinal datafinal = new DataSongFinal();
    /// <summary>
    ///  id của bài hát
    /// </summary>
    public static string ID;
    /// <summary>
    /// tên bài hát
    /// </summary>
    public static string NameSong;
    /// <summary>
    /// tên ca sĩ
    /// </summary>
    public static string NameSinger;
    /// <summary>
    /// trạng thái của bài hát
    /// </summary>
    public static string State;
    /// <summary>
    /// Số sao đã đạt
    /// </summary>
    public static int Star;
    /// <summary>
    /// Điểm tối đa
    /// </summary>
    public static int MaxScore;
    /// <summary>
    /// kiểm tra có like không
    /// </summary>
    public static bool Is_Like;
    [Space(10)]
    public bool Start_Game = true;
    /// <summary>
    /// Second gate on the clock in Update, next to Start_Game; Tran_mode sets it back to true when
    /// switching to autoplay.
    /// </summary>
    public bool Continue = true;
    [Space(20)]
    public List<Key_node> List_Key;
    /// <summary>
    /// danh sách Notes
    /// </summary>
    public List<Node> List_Blacks = new List<Node>();
    /// <summary>
    /// Pools of reusable notes; Init_node takes element 0 of the matching list and removes it
    /// before it falls back to instantiating.
    /// </summary>
    public List<Node> List_Whites = new List<Node>();
    /// <summary>
    /// One Directory per spawned song entry, in spawn order; the first note of the first one
    /// becomes the initial Target.
    /// </summary>
    public List<Directory> List_target = new List<Directory>();
    /// <summary>
    /// thể loại chơi
    /// </summary>
    public enum Mode_Type { autoplay, play };
    [Space(20)]
    public Mode_Type My_Mode = Mode_Type.play;
    [Space(20)]
    public static Play_Song Instance;
    /// <summary>
    /// Tốc độ bài hát (BPM)
    /// </summary>
    public int Speed_DBM;
    public int Tickpertile;
    [Space(20)]
    public Transform end_pos, start_pos;
    public Transform Start_touch;
    public Transform Pos_score;
    [Space(20)]
    public float Time_current;
    public float Time_delay;
    /// <summary>
    /// kt đã hoàn thành
    /// </summary>
    public bool Finish;
    [Space(20)]
    public Transform Key_Broad;
    public Transform Scroll;
    public Transform Node_guide;
    public Transform Area_L, Area_R;
    [Space(20)]
    public GameObject Node_Black, Node_White;
    public GameObject Left, Right;
    public GameObject Finish_obj;
    [Space(20)]
    public int Index;
    /// <summary>
    /// Note whose x-position decides which of the Left and Right indicators is shown.
    /// </summary>
    public Node Target;
    [Space(20)]
    public Node Node_finish;
    [Space(20)]
    public int Score;
    public Text SongName_txt;
    public Text SingerName_txt;
    public Text Score_txt;
    public Image[] Stars;
    public Sprite[] Star_sp;
    public Sprite[] Mode_Playsp;
    public Sprite[] Play_Pause;
    [Space(20)]
    public Directory direc;
    //Lưu các node đang có trên màn hình từ dưới lên trên
    public List<Node> listCurrentNode;
    private Vector3 posKeyBroad;
    private float posXKeyBroad;
    /// <summary>
    /// Number of entries to play, copied from the data and capped at 200 in Load_data.
    /// </summary>
    private int countNodeSong;

    public GameState gameState;

    void Start()
    {
        Instance = this;
        Load_data();
    }

    /// <summary>
    /// Parses the stored song asset into datafinal; if the asset is missing it only logs, so
    /// earlier values of datafinal and countNodeSong stay in place.
    /// </summary>
    private void Load_data()
    {
        namefinal = PlayerPrefs.GetString(Key_Song);
        TextAsset mytxtData = (TextAsset)Resources.Load(namefinal);
        if (mytxtData != null)
        {
            datafinal.LoadFormJson(mytxtData.ToString());
            Speed_DBM = datafinal.BPM;
            Tickpertile = datafinal.tickPerTile;
            countNodeSong = datafinal.titledata.Count;
            // For example, a song with 350 entries plays only its first 200, and UIGamePlay is set
            // up for 200.
            if (countNodeSong > 200)
            {
                countNodeSong = 200;
            }
            UIGamePlay.instance.SetUpMaxNode(countNodeSong);
        }
        else
        {
            Debug.Log("Error! Cannot load data");
        }
    }

    public void Play_Stop()
    {
        Start_Game = !Start_Game;
    }

    void Update()
    {
        // Keeps the keyboard's x locked to the Scroll transform every frame, whether or not play
        // is running.
        Key_Broad.position = new Vector3(Scroll.position.x, Key_Broad.position.y, Key_Broad.position.z);
        if (Start_Game && Continue)
        {
            Time_current += Time.deltaTime;
            if (Index < countNodeSong)
            {
                // Only the entry at Index is checked, so entries are expected in rising timeAppear
                // order; two entries sharing a time spawn on consecutive frames.
                if (Time_current >= datafinal.titledata[Index].timeAppear)
                {
                    Create_Node(datafinal);
                    Index++;
                    // Right after the first spawn, Target becomes the first note of the first
                    // directory.
                    if (Index == 1)
                    {
                        Target = List_target[0].List_Node[0];
                    }
                }
            }
        }

        // With Area_L at -3 and Area_R at 3, a target at 5 shows Right only, one at -4 shows Left
        // only, and one at 1 hides both.
        if (Target != null)
        {
            if (Target.transform.position.x < Area_L.position.x)
            {
                Left.SetActive(true);
                Right.SetActive(false);
            }

            if (Target.transform.position.x > Area_R.position.x)
            {
                Right.SetActive(true);
                Left.SetActive(false);
            }

            if (Target.transform.position.x >= Area_L.position.x)
            {
                if (Target.transform.position.x <= Area_R.position.x)
                {
                    Right.SetActive(false);
                    Left.SetActive(false);
                }
            }
        }
    }

    void Create_Node(DataSongFinal data)
    {
        direc = new Directory();
        // NodeId_1 - 21 turns a note id into an index into List_Key, so id 21 maps to key 0; the
        // key's type chooses the black or white prefab and pool.
        if (List_Key[data.titledata[Index].NodeId_1 - 21].My_self == Key_node.Node_type.Black)
        {
            Init_node(Node_Black,
                       List_Key[(data.titledata[Index].NodeId_1 - 21)],
                       List_Blacks,
                       (data.titledata[Index].NodeId_1 - 21),
                       0,
                       data.titledata[Index].timeAppear,
                       direc);
        }
        else
        {
            Init_node(Node_White,
                      List_Key[(data.titledata[Index].NodeId_1 - 21)],
                      List_Whites,
                      (data.titledata[Index].NodeId_1 - 21),
                      0,
                      data.titledata[Index].timeAppear,
                      direc);
        }

        // Only a count of 2 adds a second note to the same directory; any other count leaves a
        // single note.
        switch (data.titledata[Index].CountNode_view)
        {
            case 2:
                if (List_Key[data.titledata[Index].NodeId_2 - 21].My_self == Key_node.Node_type.Black)
                {
                    Init_node(Node_Black,
                               List_Key[(data.titledata[Index].NodeId_2 - 21)],
                                List_Blacks,
                                (data.titledata[Index].NodeId_2 - 21),
                                0,
                                data.titledata[Index].timeAppear,
                                direc);
                }
                else
                {
                    Init_node(Node_White,
                               List_Key[(data.titledata[Index].NodeId_2 - 21)],
                                List_Whites,
                               (data.titledata[Index].NodeId_2 - 21),
                                0,
                               data.titledata[Index].timeAppear,
                               direc);
                }

                break;
        }
        // The directory is appended to List_target only after all its notes have been placed.
        direc.Notes = data.titledata[Index].notes;
        List_target.Add(direc);
    }

    /// <summary>
    /// Places a note at the key's x and start_pos's y and hands it its key, time and directory. A
    /// pooled note is re-enabled and Reset; a new one is scaled to Node_guide's world scale and
    /// parented under Key_Broad.
    /// </summary>
    void Init_node(GameObject target, Key_node Key, List<Node> List, int _local, int _Duration, float _TimeAppear, Directory Direc)
    {
        if (List.Count > 0)
        {
            List[0].enabled = true;
            List[0].transform.position = new Vector3(Key.transform.position.x, start_pos.position.y, 0);
            Direc.List_Node.Add(List[0]);

            List[0].Reset();
            List[0].GetComponent<Node_Simple>().Set_Properties(_local,
                                                               _Duration,
                                                               _TimeAppear,
                                                               Key,
                                                               Direc);
            
            listCurrentNode.Add(List[0]);
            // Only the first note on screen becomes current here; later notes wait until
            // RemoveNodeListCurrent moves them to the front.
            if(listCurrentNode.Count == 1)
            {
                List[0].KeyNode.ChangeCurrentNode();
                List[0].SetPosNode();
            }
            if (Index == countNodeSong - 1)
            {
                Node_finish = List[0];
            }
            // Removed from the pool last, because every earlier step still refers to it through
            // List[0].
            List.RemoveAt(0);
        }
        else
        {
            GameObject obj = Instantiate(target, new Vector3(Key.transform.position.x, start_pos.position.y, 0), Quaternion.identity);
            obj.transform.localScale = Node_guide.lossyScale;

            Direc.List_Node.Add(obj.GetComponent<Node_Simple>());
            obj.transform.SetParent(Key_Broad);
            if (Index == countNodeSong - 1)
            {
                Node_finish = obj.GetComponent<Node_Simple>();
            }
            obj.GetComponent<Node_Simple>().Set_Properties(_local,
                                                            _Duration,
                                                            _TimeAppear,
                                                            Key,
                                                            Direc);
            listCurrentNode.Add(obj.GetComponent<Node>());
            if (listCurrentNode.Count == 1)
            {
                obj.GetComponent<Node>().KeyNode.ChangeCurrentNode();
                obj.GetComponent<Node>().SetPosNode();
            }
        }
    }

    /// <summary>
    /// reset
    /// </summary>
    public void Reset()
    {
        // Restarts the session by reloading the stored song and zeroing the clock, index and
        // score. List_target is cleared, but listCurrentNode and the pools are not touched here.
        List_target.Clear();

        Time_current = 0;
        Load_data();
        Index = 0;
        Score = 0;

        Start_touch.gameObject.SetActive(true);
        Finish_obj.SetActive(false);

        Start_Game = true;
        Continue = true;

        Target = null;
        Node_finish = null;
    }

    /// <summary>
    /// Has effect only in the Play state; switching to autoplay also resumes the clock through
    /// Continue and restores Speed_DBM to the song's BPM.
    /// </summary>
    public void Tran_mode(Image target)
    {
        if (gameState == GameState.Play)
        {
            if (My_Mode == Mode_Type.autoplay)
            {
                My_Mode = Mode_Type.play;
                target.sprite = Mode_Playsp[0];
            }
            else
            {
                target.sprite = Mode_Playsp[1];
                My_Mode = Mode_Type.autoplay;
                Continue = true;
                Speed_DBM = datafinal.BPM;
            }
        }
    }

    public void Back()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }

    [Obsolete]
    public void Pause_Play(Image target)
    {
        // Setting timeScale to 0 makes Time.deltaTime zero, which freezes Update's clock without
        // touching the gate flags.
        Time.timeScale = Time.timeScale == 0 ? 1 : 0;             //0 dừng | 1 chạy
        target.sprite = Time.timeScale == 0 ? Play_Pause[0] : Play_Pause[1];
        gameState = Time.timeScale == 0 ? GameState.Pause : GameState.Play;
        if(Time.timeScale == 0)
        {
            AdManager.ShowAdUnit(string.Empty);
        }
    }

    public void Finish_Game()
    {
        Finish_obj.SetActive(true);
        // MaxScore is capped at 1000 before it feeds the result popup and the star ratio.
        if(MaxScore > 1000)
        {
            MaxScore = 1000;
        }
        Finish_obj.GetComponent<PopWinGame>().SetUpFillScore(Score, MaxScore);
        Start_touch.gameObject.SetActive(false);
        SingerName_txt.text = NameSinger;
        SongName_txt.text = NameSong;
        Score_txt.text = "Score: " + Score;
        // Saves "stars,like,state" under the song ID only when the new star count beats the stored
        // one.
        if(Star < Getstar())
        {
            PlayerPrefs.SetString(ID + string.Empty, Getstar() + "," + Is_Like + "," + State);
            Star = Getstar();
        }
    }

    /// <summary>
    /// Grades Score/MaxScore as a float: with MaxScore 1000, a score of 850 gives 3 stars, 600
    /// gives 2, 300 gives 1 and 250 gives 0. If MaxScore is 0, a positive score gives infinity and
    /// 3 stars, while a score of 0 gives NaN and 0 stars.
    /// </summary>
    private int Getstar()
    {
        if(((float)Score / MaxScore) >= 0.8f)
        {
            return 3;
        }
        else if(((float)Score / MaxScore) >= 0.5f && ((float)Score / MaxScore) < 0.8f)
        {
            return 2;
        }
        else if(((float)Score / MaxScore) >= 0.3f && ((float)Score / MaxScore) < 0.5f)
        {
            return 1;
        }
        return 0;
    }

    public void SetPosKeyBroad(float distance)
    {
        // Shifts the keyboard's local x by distance over 0.1 seconds, and flags Setup_Keybroad
        // while the tween runs.
        posXKeyBroad = Key_Broad.localPosition.x + distance;
        Setup_Keybroad.instance.checkChangePosKeyBoard = true;
        Key_Broad.DOLocalMoveX(posXKeyBroad, 0.1f).OnComplete(() =>
        {
            Setup_Keybroad.instance.checkChangePosKeyBoard = false;
        });
    }

    public void RemoveNodeListCurrent(Node node)
    {
        listCurrentNode.Remove(node);
        // After a note leaves, whichever note is now first is made current and positioned.
        if(listCurrentNode.Count > 0)
        {
            listCurrentNode[0].KeyNode.ChangeCurrentNode();
            listCurrentNode[0].SetPosNode();
        }
    }
}
