/*
 * Builds each scene's objects in code when SceneManager loads it. Start resets the engine,
 * registers the MainMenu and GamePlay builders under build indexes 1 and 2, and loads MainMenu.
 * Both builders call Common first, which creates the scene's Game_Control, AudioControl, canvas,
 * keyboard scroller and 88 keys. The shared objects go into static fields that Program reads and
 * drives. Helpers create named children, add components, make named blank sprites and set private
 * fields by reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds in code the objects that the MainMenu (build index 1) and GamePlay (2)
/// scenes hold and wires their fields as the editor would, with blank sprites and clips for the art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set by each builder as it runs, so it changes only when a load takes effect at the end of a
    /// frame; Program's Then compares it to detect a scene change.
    /// </summary>
    public static string Current;
    /// <summary>
    /// Index 0 is the leftmost key, named 88; each scene's Common rebuilds the list.
    /// </summary>
    public static List<Key_node> Keys;
    public static Setup_Keybroad Keyboard;
    public static Scrollbar Scroll_bar;
    public static Transform Key_Broad;
    public static Image Mode_button, Pause_button;

    /// <summary>Registers the scenes on a new engine, loads MainMenu and runs its first frame.</summary>
    public static void Start()
    {
        // Destroys every object of the previous engine before the builders are registered, so
        // Start can be called again.
        EngineLoop.Reset();
        SceneManager.Register("MainMenu", 1, MainMenu);
        SceneManager.Register("GamePlay", 2, GamePlay);
        SceneManager.LoadScene("MainMenu");
        // The load takes effect at the end of the first frame; the scene starts in the second.
        EngineLoop.Frame(1 / 60f);
        EngineLoop.Frame(1 / 60f);
    }

    static void MainMenu()
    {
        Current = "MainMenu";
        // The menu keyboard gets checkMenu true and Practice mode; GamePlay passes false and Play.
        Common(true, Game_Control.Type_Mode.Practice);
        PianoFree free = Add<PianoFree>("PianoFree", null);
        // PianoFree is given the same Key_Broad and keyboard transform that Common set up.
        free.Key_Broad = Key_Broad;
        free.Scroll = Keyboard.transform;

        Control_Script control = Add<Control_Script>("Control_Script", null);
        control.Like = Sprites("Like", 2);
        control.Star = Sprites("Star", 2);
        control.Profile = Sprites("Profile", 4);
        control.Type_level = Sprites("Level", 3);
        Transform prefabs = Child("Prefabs", null).transform;
        // Template objects go under an inactive parent, so EngineLoop's Runs check skips their
        // behaviours; Control_Script clones the card into the list containers.
        prefabs.gameObject.SetActive(false);
        Song_Script card = Add<Song_Script>("Card_Song", prefabs);
        card.Profile = Add<Image>("Profile", card.transform);
        card.Type_level = Add<Image>("Type_level", card.transform);
        card.Like = Add<Image>("Like", card.transform);
        card.List_star = Add<Image>("List_star", card.transform);
        // Three star images under List_star; Program counts the lit ones.
        card.Stars = new Image[3];
        for (int i = 0; i < 3; i++)
            card.Stars[i] = Add<Image>("Star", card.List_star.transform);
        card.SongName_txt = Add<Text>("SongName", card.transform);
        card.SingerName_txt = Add<Text>("SingerName", card.transform);
        card.Buy = Child("Buy", card.transform);
        card.Play = Child("Play", card.transform);
        control.Card_Song = card;
        control.SongMusic = Container("Song_Music");
        control.MyMusic = Container("My_Music");
        control.FavoriteMusic = Container("Favorite_Music");
        // Each container is also exposed as a GameObject, the parent that Control_Script creates
        // cards under.
        control.Song_Music = control.SongMusic.gameObject;
        control.My_Music = control.MyMusic.gameObject;
        control.Favorite_Music = control.FavoriteMusic.gameObject;

        UIMenu menu = Add<UIMenu>("UIMenu", null);
        menu.NoAds = Child("NoAds", menu.transform);
        // Hidden at start, so show reports the popup closed until OpenNoAds runs.
        menu.NoAds.SetActive(false);
    }

    static void GamePlay()
    {
        Current = "GamePlay";
        Common(false, Game_Control.Type_Mode.Play);
        Play_Song song = Add<Play_Song>("Play_Song", null);
        song.List_Key = Keys;
        song.Key_Broad = Key_Broad;
        song.Scroll = Keyboard.transform;
        // World positions: start_pos at y 10, Start_touch at 0, Pos_score at -3 and end_pos at -5.
        // Area_L and Area_R sit at x -5.4 and 5.4, the same half width as posMaxX.
        song.start_pos = Child("start_pos", null, 0, 10).transform;
        song.Start_touch = Child("Start_touch", null, 0, 0).transform;
        song.Pos_score = Child("Pos_score", null, 0, -3).transform;
        song.end_pos = Child("end_pos", null, 0, -5).transform;
        song.Area_L = Child("Area_L", null, -5.4f, 0).transform;
        song.Area_R = Child("Area_R", null, 5.4f, 0).transform;
        song.Left = Child("Left", null);
        song.Right = Child("Right", null);
        // Both arrows start hidden, so show reports none.
        song.Left.SetActive(false);
        song.Right.SetActive(false);
        song.Node_guide = Child("Node_guide", null).transform;
        song.Node_guide.localScale = new Vector3(0.36f, 0.8f, 1);
        Transform prefabs = Child("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);
        song.Node_Black = Note("Node_Black", Node.Type_color.black, prefabs);
        song.Node_White = Note("Node_White", Node.Type_color.White, prefabs);
        song.Finish_obj = Child("Finish", null);
        // PopWinGame and its Fill image are added before the popup is hidden; Program later finds
        // PopWinGame on Finish_obj with GetComponent.
        song.Finish_obj.AddComponent<PopWinGame>().Fill_score = Add<Image>("Fill", song.Finish_obj.transform);
        song.Finish_obj.SetActive(false);
        song.SongName_txt = Add<Text>("SongName", song.Finish_obj.transform);
        song.SingerName_txt = Add<Text>("SingerName", song.Finish_obj.transform);
        song.Score_txt = Add<Text>("Score", song.Finish_obj.transform);
        // Three star images at the root, separate from any card's stars.
        song.Stars = new Image[] { Add<Image>("Star", null), Add<Image>("Star", null), Add<Image>("Star", null) };
        song.Star_sp = Sprites("Star", 2);
        song.Mode_Playsp = Sprites("Mode", 2);
        song.Play_Pause = Sprites("Pause", 2);
        song.listCurrentNode = new List<Node>();
        // Program passes these images to Tran_mode and Pause_Play.
        Mode_button = Add<Image>("Mode", null);
        Pause_button = Add<Image>("Pause", null);

        GameParameter parameter = Add<GameParameter>("GameParameter", null);
        // Separate sprite objects, so a key's image can be matched against them by reference.
        parameter.backKey = new Sprite { name = "Next_black" };
        parameter.whiteKey = new Sprite { name = "Next_white" };
        // The screen is 1080 canvas units wide at 0.01 world units each.
        parameter.posMaxX = 5.4f;
        // 100 canvas units per world unit, the inverse of the 0.01 canvas scale set in Common.
        parameter.coefficient = 100;
        Add<UIGamePlay>("UIGamePlay", null).Node_txt = Add<Text>("Node_txt", null);
    }

    /// <summary>
    /// Game_Control, AudioControl, and the 88 keys on Key_Broad under a canvas of width 1080 that
    /// scales to world units; Setup_Keybroad, whose transform is the Scroll, comes before Play_Song.
    /// </summary>
    static void Common(bool menu, Game_Control.Type_Mode mode)
    {
        Game_Control game = Add<Game_Control>("Game_Control", null);
        game.My_Mode = mode;
        // Ten sprites: a released and a pressed one for each of five key kinds.
        game.Node_im = Sprites("Key", 10);
        AudioControl audio = Add<AudioControl>("AudioControl", null);
        audio.Sounds = new AudioSource[88];
        for (int i = 0; i < 88; i++)
        {
            audio.Sounds[i] = audio.gameObject.AddComponent<AudioSource>();
            // Clips are named 1 to 88 in array order, so AudioControl can find a source by its
            // clip's name.
            audio.Sounds[i].clip = new AudioClip { name = (i + 1) + "" };
        }
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1080, 1920);
        // Canvas units become world units at 0.01 each, so the 1080-unit width spans 10.8 world
        // units.
        canvas.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        Keyboard = Add<Setup_Keybroad>("Scroll", canvas.transform);
        // Both the scroller and Key_Broad sit 750 canvas units, or 7.5 world units, below the
        // canvas origin.
        Keyboard.transform.localPosition = new Vector3(0, -750, 0);
        Keyboard.checkMenu = menu;
        Scroll_bar = Add<Scrollbar>("Scrollbar", canvas.transform);
        // These names must match private fields of Setup_Keybroad; a name that matches none makes
        // GetField return null and Set throw.
        Set(Keyboard, "Scroll", Keyboard.gameObject.AddComponent<ScrollRect>());
        Set(Keyboard, "canvas", canvas.AddComponent<Canvas>());
        Set(Keyboard, "scrollHandle", Scroll_bar);
        GameObject board = new GameObject("Key_Broad", typeof(RectTransform));
        Key_Broad = board.transform;
        Key_Broad.SetParent(canvas.transform);
        Key_Broad.localPosition = new Vector3(0, -750, 0);
        Key_Broad.localScale = new Vector3(1, 1, 1);
        // 52 white keys 40 units wide; a black key sits on the edge between two white keys.
        ((RectTransform)Key_Broad).rect.width = 52 * 40;
        Keyboard.Key_Broad = Key_Broad;
        Keys = new List<Key_node>();
        // The number of white keys placed so far, which sets the next key's x.
        int white = 0;
        for (int i = 0; i < 88; i++)
        {
            // Ids run from 21 to 108; for example, id 21 leaves remainder 9 and is white, while id
            // 22 leaves 10 and is black.
            int id = 21 + i;
            // The first key is named 88 and the last is named 1, matching Program's 88 - N lookup.
            Key_node key = Add<Key_node>((88 - i) + "", Key_Broad);
            key.gameObject.AddComponent<Image>();
            if (Black(id))
            {
                key.My_self = Key_node.Node_type.Black;
                // A black key sits on the boundary before the next white key. After one white key,
                // x is -1000, between the white centres at -1020 and -980.
                key.transform.localPosition = new Vector3(-1040 + 40 * white, 0, 0);
            }
            else
            {
                // Neighbours beyond 21 and 108 are not checked. Id 21 has only a black right
                // neighbour, so it is White_left; id 23, with black 22 on its left and white 24 on
                // its right, is White_Right.
                bool left = id > 21 && Black(id - 1), right = id < 108 && Black(id + 1);
                key.My_self = left && right ? Key_node.Node_type.White_Mid : right ? Key_node.Node_type.White_left : left ? Key_node.Node_type.White_Right : Key_node.Node_type.White;
                // White centres run from -1020 for the first to 1020 for the 52nd, so the keys
                // fill -1040 to 1040, the 2080-unit width set above.
                key.transform.localPosition = new Vector3(-1040 + 40 * white + 20, 0, 0);
                white++;
            }
            key.Score = Add<Text>("Score", key.transform);
            key.Score.gameObject.AddComponent<Animator>();
            // Each key gets a Score text with its own Animator and a separate Light animator.
            key.Light = Add<Animator>("Light", key.transform);
            Keys.Add(key);
        }
    }

    static bool Black(int id)
    {
        int n = id % 12;
        return n == 1 || n == 3 || n == 6 || n == 8 || n == 10;
    }

    static GameObject Note(string name, Node.Type_color color, Transform prefabs)
    {
        Node_Simple node = Add<Node_Simple>(name, prefabs);
        node.gameObject.AddComponent<SpriteRenderer>();
        node.My_Color = color;
        // Note templates start as Cannot_touch.
        node.My_state = Node.State_Node.Cannot_touch;
        node.Effect = Add<ParticleSystem>("Effect", node.transform);
        // Edge markers at local x -0.5 and 0.5 on the note.
        node.posLeft = Child("posLeft", node.transform, -0.5f, 0).transform;
        node.posRight = Child("posRight", node.transform, 0.5f, 0).transform;
        return node.gameObject;
    }

    static List_RenderSize Container(string name)
    {
        List_RenderSize size = new GameObject(name, typeof(RectTransform), typeof(List_RenderSize)).GetComponent<List_RenderSize>();
        // The RectTransform whose rect width Program prints for each list.
        size.rctTranform = (RectTransform)size.transform;
        size.Grip = size.gameObject.AddComponent<GridLayoutGroup>();
        // Cells of 300 by 400 with spacing of 20, and padding of 20 on the left and right.
        size.Grip.cellSize = new Vector2(300, 400);
        size.Grip.spacing = new Vector2(20, 20);
        size.Grip.padding.left = size.Grip.padding.right = 20;
        return size;
    }

    static GameObject Child(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the object at the root; position and scale are set after parenting,
        // so they are local to the parent.
        if (parent != null)
            go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.transform.localScale = new Vector3(1, 1, 1);
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Child(name, parent).AddComponent<T>();
    }

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
            sprites[i] = new Sprite { name = name + i };
        return sprites;
    }

    /// <summary>Sets a serialized private field, as the editor does.</summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
