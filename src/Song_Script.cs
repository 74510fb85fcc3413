/*
 * Drives one song card that can appear in three lists held by Control_Script: the song list
 * (Parent 0), My_song (Parent 1) and Favorite (Parent 2), where the last two are filled with
 * clones created here. Load sets the card's data, and Reload_data shows it after replacing the
 * star, like and lock state with any values saved in PlayerPrefs under the song ID. Liking, buying
 * through a rewarded ad and star updates change this card first. The change is then mirrored onto
 * the matching cards in the other lists through the Area fields, and the state string is saved
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Song_Script : MonoBehaviour
{
    public Song_State Is_State;
    public Type_Level Is_Level;
    bool _Is_Like;
    /// <summary>
    /// AreaSonglist is a zero-based index into List_Song, while AreaMysong and AreaFavorite are
    /// one-based positions in My_song and Favorite, with 0 meaning the song has no card there.
    /// </summary>
    int _Star, _ID, _Speed, _AreaSonglist, _AreaMysong, _AreaFavorite, _Parent, _ScoreMax;
    float _Time_delay;
    int _IM_profile;
    string _Link, _Name_Song, _Name_Singer;
    public bool Is_Like { get { return _Is_Like; } set { _Is_Like = value; } }
    public int Star { get { return _Star; } set { _Star = value; } }
    public int IM_profile { get { return _IM_profile; } set { _IM_profile = value; } }
    public string Link { get { return _Link; } set { _Link = value; } }
    public string Name_Song { get { return _Name_Song; } set { _Name_Song = value; } }
    public string Name_Singer { get { return _Name_Singer; } set { _Name_Singer = value; } }
    public int ID { get { return _ID; } set { _ID = value; } }
    public int Speed { get { return _Speed; } set { _Speed = value; } }
    public float Time_delay { get { return _Time_delay; } set { _Time_delay = value; } }
    public int AreaSonglist { get { return _AreaSonglist; } set { _AreaSonglist = value; } }
    public int AreaMysong { get { return _AreaMysong; } set { _AreaMysong = value; } }
    public int AreaFavorite { get { return _AreaFavorite; } set { _AreaFavorite = value; } }
    public int Parent { get { return _Parent; } set { _Parent = value; } }
    public int ScoreMax { get { return _ScoreMax; } set { _ScoreMax = value; } }

    public Image Profile, List_star, Type_level, Like;
    public Image[] Stars;
    public Text SongName_txt, SingerName_txt;
    public GameObject Buy, Play;
    public enum Song_State
    {
        Lock,
        Unlock
    }
    public enum Type_Level
    {
        Easy,
        Normal,
        Hard
    }
    /// <summary>
    /// Only copies values into the properties; nothing on screen changes until Reload_data is
    /// called.
    /// </summary>
    public void Load(int _ID, string _Name_Song, string _Name_Singer, int _IM_profile, int _Star, bool _Is_Like, Song_State _Is_State, Type_Level _Is_Level, string _Link, int _Speed, float _Timedelay, int _Parent, int _ScoreMax)
    {
        Is_State = _Is_State;
        Is_Level = _Is_Level;
        Is_Like = _Is_Like;
        Star = _Star;
        ID = _ID;
        IM_profile = _IM_profile;
        Link = _Link;
        Name_Song = _Name_Song;
        Name_Singer = _Name_Singer;
        Time_delay = _Timedelay;
        Speed = _Speed;
        Parent = _Parent;
        ScoreMax = _ScoreMax;
    }
    public void Reload_data(Sprite[] _Profile, Sprite[] _Type_level, Sprite _Like, Sprite _Unlike, Sprite _Star_unselect, Sprite _Star_select)
    {
        // The profile sprite is picked by ID and the difficulty sprite by the enum value, so both
        // arrays must be long enough for those indexes.
        Profile.sprite = _Profile[ID];
        Type_level.sprite = _Type_level[(int)Is_Level];
        SongName_txt.text = Name_Song;
        SingerName_txt.text = Name_Singer;
        // The key is the song ID as a string and the value is "Star,Is_Like,State", for example
        // "2,True,1" for two stars, liked and unlocked. When nothing is saved yet the current
        // values are written; otherwise the saved values replace what Load set.
        if (PlayerPrefs.GetString(ID + "") == "")
        {
            PlayerPrefs.SetString(ID + "", Star + "," + Is_Like + "," + (int)Is_State);
        }
        else
        {
            string[] _Arr = PlayerPrefs.GetString(ID + "").Split(',');
            Star = int.Parse(_Arr[0]);
            Is_Like = bool.Parse(_Arr[1]);
            Is_State = (Song_State)int.Parse(_Arr[2]);
        }
        Like.sprite = Is_Like ? _Like : _Unlike;
        if (Is_State == Song_State.Lock)
        {
            List_star.gameObject.SetActive(false);
            // Locked cards show the Buy button in place of the star row.
            Buy.SetActive(true);
        }
        else
        {
            List_star.gameObject.SetActive(true);
            // Fills the first Star icons as selected: with Star 2 and three icons, icons 0 and 1
            // get the selected sprite and icon 2 gets the unselected one.
            for (int i = 0; i < Stars.Length; i++)
            {
                if (i < Star)
                {
                    Stars[i].sprite = _Star_select;
                }
                else
                {
                    Stars[i].sprite = _Star_unselect;
                }
            }
            Buy.SetActive(false);
        }
    }
    /// <summary>
    /// Toggles the like state; the first branch handles unliking and the second handles liking,
    /// each case keyed on which list this card belongs to.
    /// </summary>
    public void LikeSong()
    {
        if (Is_Like)
        {
            // Like[1] is the unliked sprite and Like[0] the liked one, in the same order that is
            // passed to Reload_data.
            Like.sprite = Control_Script.Instance.Like[1];
            switch (Parent)
            {
                case 0:
                    if (Is_State == Song_State.Unlock)
                    {
                        // !Is_Like is read before Is_Like is flipped below, so the mirrored card
                        // receives the new value.
                        Control_Script.Instance.My_song[AreaMysong - 1].Like.sprite = Like.sprite;
                        Control_Script.Instance.My_song[AreaMysong - 1].Is_Like = !Is_Like;
                    }
                    Is_Like = !Is_Like;
                    // Unliking hides the favorite card instead of removing it, so its index and
                    // Favorite.Count stay the same.
                    Control_Script.Instance.Favorite[AreaFavorite - 1].gameObject.SetActive(false);
                    break;
                case 1:
                    Control_Script.Instance.List_Song[AreaSonglist].Like.sprite = Like.sprite;
                    Control_Script.Instance.List_Song[AreaSonglist].Is_Like = !Is_Like;
                    Is_Like = !Is_Like;
                    Control_Script.Instance.Favorite[Control_Script.Instance.List_Song[AreaSonglist].AreaFavorite - 1].gameObject.SetActive(false);
                    break;
                case 2:
                    Control_Script.Instance.List_Song[AreaSonglist].Like.sprite = Like.sprite;
                    Control_Script.Instance.List_Song[AreaSonglist].Is_Like = !Is_Like;
                    if (Is_State == Song_State.Unlock)
                    {
                        Control_Script.Instance.My_song[Control_Script.Instance.List_Song[AreaSonglist].AreaMysong - 1].Like.sprite = Like.sprite;
                        Control_Script.Instance.My_song[Control_Script.Instance.List_Song[AreaSonglist].AreaMysong - 1].Is_Like = !Is_Like;
                    }
                    Is_Like = !Is_Like;
                    // A favorite card hides itself and resets its sprite to liked, ready for when
                    // the like is restored.
                    gameObject.SetActive(false);
                    Like.sprite = Control_Script.Instance.Like[0];
                    break;
            }
        }
        else
        {
            Like.sprite = Control_Script.Instance.Like[0];
            switch (Parent)
            {
                case 0:
                    // Reuses a hidden favorite card when one exists; otherwise it makes a new
                    // clone with Parent 2.
                    if (AreaFavorite > 0)
                    {
                        Control_Script.Instance.Favorite[AreaFavorite - 1].gameObject.SetActive(true);
                        Control_Script.Instance.Favorite[AreaFavorite - 1].Is_Like = !Is_Like;
                    }
                    else
                    {
                        Song_Script _Clone = Instantiate(Control_Script.Instance.Card_Song, Control_Script.Instance.Favorite_Music.transform);
                        _Clone.Load(ID, Name_Song, Name_Singer, IM_profile, Star, true, Is_State, Is_Level, Link, Speed, Time_delay, 2, ScoreMax);
                        _Clone.Reload_data(Control_Script.Instance.Profile, Control_Script.Instance.Type_level, Control_Script.Instance.Like[0], Control_Script.Instance.Like[1], Control_Script.Instance.Star[1], Control_Script.Instance.Star[0]);
                        // Index_Favorite is raised before it is stored, so the first favorite gets
                        // 1 and lives at Favorite[0].
                        Control_Script.Instance.Index_Favorite++;
                        _Clone.Like.sprite = Control_Script.Instance.Like[0];
                        _Clone.AreaSonglist = AreaSonglist;
                        // The clone is set liked after Reload_data, because Reload_data restored
                        // the still-unliked state saved under the same ID.
                        _Clone.Is_Like = !Is_Like;
                        AreaFavorite = Control_Script.Instance.Index_Favorite;
                        Control_Script.Instance.Favorite.Add(_Clone);
                    }
                    if (Is_State == Song_State.Unlock)
                    {
                        Control_Script.Instance.My_song[AreaMysong - 1].Like.sprite = Like.sprite;
                        Control_Script.Instance.My_song[AreaMysong - 1].Is_Like = !Is_Like;
                    }
                    break;
                case 1:
                    // A My_song card reaches the Favorite list through its List_Song entry's
                    // AreaFavorite, so a song keeps a single favorite card.
                    if (Control_Script.Instance.List_Song[AreaSonglist].AreaFavorite > 0)
                    {
                        Control_Script.Instance.Favorite[Control_Script.Instance.List_Song[AreaSonglist].AreaFavorite - 1].gameObject.SetActive(true);
                        Control_Script.Instance.Favorite[Control_Script.Instance.List_Song[AreaSonglist].AreaFavorite - 1].Is_Like = !Is_Like;
                    }
                    else
                    {
                        Song_Script _Clone = Instantiate(Control_Script.Instance.Card_Song, Control_Script.Instance.Favorite_Music.transform);
                        _Clone.Load(ID, Name_Song, Name_Singer, IM_profile, Star, true, Is_State, Is_Level, Link, Speed, Time_delay, 2, ScoreMax);
                        _Clone.Reload_data(Control_Script.Instance.Profile, Control_Script.Instance.Type_level, Control_Script.Instance.Like[0], Control_Script.Instance.Like[1], Control_Script.Instance.Star[1], Control_Script.Instance.Star[0]);
                        _Clone.Like.sprite = Control_Script.Instance.Like[0];
                        Control_Script.Instance.Index_Favorite++;
                        _Clone.AreaSonglist = AreaSonglist;
                        _Clone.Is_Like = !Is_Like;
                        Control_Script.Instance.List_Song[AreaSonglist].AreaFavorite = Control_Script.Instance.Index_Favorite;
                        Control_Script.Instance.Favorite.Add(_Clone);
                    }
                    Control_Script.Instance.List_Song[AreaSonglist].Like.sprite = Like.sprite;
                    Control_Script.Instance.List_Song[AreaSonglist].Is_Like = !Is_Like;
                    break;
            }
            // The flip comes after the switch, so every mirror above used !Is_Like as the new
            // state; a favorite card (Parent 2) has no case in this branch and only flips.
            Is_Like = !Is_Like;
        }
        // Hidden favorite cards stay in the list, so the size counts them too.
        Control_Script.Instance.FavoriteMusic.ScaleSize(Control_Script.Instance.Favorite.Count);
        // Saves the new state under the song ID, a key that every copy of the song shares.
        PlayerPrefs.SetString(ID + "", Star + "," + Is_Like + "," + (int)Is_State);
    }

    /// <summary>
    /// A rewarded ad pays for the purchase; BuySongSuccess runs only once the ad reports
    /// completion.
    /// </summary>
    public void BuySong()
    {
        if (AdManager.IsReady())
        {
            AdManager.ShowRewardVideo(BuySongSuccess, null, "");
        }
        else
        {
            UIMenu.instance.OpenNoAds();
        }
    }


    /// <summary>
    /// Unity Ads result handler that unlocks the song only when the ad played to the end.
    /// </summary>
    private void HandleSong(ShowResult result)
    {
        if (result != ShowResult.Finished)
            return;

        BuySongSuccess();
        Control_Script.Instance.MyMusic.ScaleSize(Control_Script.Instance.My_song.Count);
    }

    /// <summary>
    /// Unlocks the song and adds a My_song clone; a My_song card (Parent 1) has no case and only
    /// rescales the list.
    /// </summary>
    void BuySongSuccess()
    {
        switch (Parent)
        {
            case 0:
                Is_State = Song_State.Unlock;
                List_star.gameObject.SetActive(true);
                Buy.SetActive(false);
                // The state is saved before cloning, so the clone's Reload_data reads the unlocked
                // state back from PlayerPrefs.
                PlayerPrefs.SetString(ID + "", Star + "," + Is_Like + "," + (int)Is_State);

                Song_Script _Clone = Instantiate(Control_Script.Instance.Card_Song, Control_Script.Instance.My_Music.transform);
                _Clone.Load(ID, Name_Song, Name_Singer, IM_profile, Star, Is_Like, Is_State, Is_Level, Link, Speed, Time_delay, 1, ScoreMax);
                _Clone.Reload_data(Control_Script.Instance.Profile, Control_Script.Instance.Type_level, Control_Script.Instance.Like[0], Control_Script.Instance.Like[1], Control_Script.Instance.Star[1], Control_Script.Instance.Star[0]);
                // As with favorites, Index_Mysong is raised first, so the first bought song stores
                // AreaMysong 1 for My_song[0].
                Control_Script.Instance.Index_Mysong++;

                _Clone.AreaSonglist = AreaSonglist;
                AreaMysong = Control_Script.Instance.Index_Mysong;
                Control_Script.Instance.My_song.Add(_Clone);
                // An existing favorite card is unlocked as well, so it stays in step.
                if (AreaFavorite > 0)
                {
                    Control_Script.Instance.Favorite[AreaFavorite - 1].Is_State = Song_State.Unlock;
                    Control_Script.Instance.Favorite[AreaFavorite - 1].List_star.gameObject.SetActive(true);
                    Control_Script.Instance.Favorite[AreaFavorite - 1].Buy.SetActive(false);
                }
                break;
            case 2:
                Is_State = Song_State.Unlock;
                List_star.gameObject.SetActive(true);
                Buy.SetActive(false);
                PlayerPrefs.SetString(ID + "", Star + "," + Is_Like + "," + (int)Is_State);

                Song_Script _Clon = Instantiate(Control_Script.Instance.Card_Song, Control_Script.Instance.My_Music.transform);
                _Clon.Load(ID, Name_Song, Name_Singer, IM_profile, Star, Is_Like, Is_State, Is_Level, Link, Speed, Time_delay, 1, ScoreMax);
                _Clon.Reload_data(Control_Script.Instance.Profile, Control_Script.Instance.Type_level, Control_Script.Instance.Like[0], Control_Script.Instance.Like[1], Control_Script.Instance.Star[1], Control_Script.Instance.Star[0]);
                Control_Script.Instance.Index_Mysong++;

                _Clon.AreaSonglist = AreaSonglist;
                // From a favorite card, the new position is stored on the List_Song entry, which
                // is where later lookups read it.
                Control_Script.Instance.List_Song[AreaSonglist].AreaMysong = Control_Script.Instance.Index_Mysong;
                Control_Script.Instance.My_song.Add(_Clon);
                Control_Script.Instance.List_Song[AreaSonglist].Is_State = Song_State.Unlock;
                Control_Script.Instance.List_Song[AreaSonglist].List_star.gameObject.SetActive(true);
                Control_Script.Instance.List_Song[AreaSonglist].Buy.SetActive(false);
                break;
        }
        Control_Script.Instance.MyMusic.ScaleSize(Control_Script.Instance.My_song.Count);
    }

    /// <summary>
    /// Stores the song details for the gameplay scene: the Link goes into PlayerPrefs under
    /// Play_Song.Key_Song and the rest into static Play_Song fields.
    /// </summary>
    public void PlayMusic()
    {
        Game_Control.Instance.Transcene("GamePlay");

        PlayerPrefs.SetString(Play_Song.Key_Song, Link);

        // ID and state are passed as strings, the state as its enum number: 0 for locked, 1 for
        // unlocked.
        Play_Song.ID = ID + "";
        Play_Song.State = (int)Is_State + "";
        Play_Song.Is_Like = Is_Like;
        Play_Song.NameSong = Name_Song;
        Play_Song.NameSinger = Name_Singer;
        Play_Song.Star = Star;
        Play_Song.MaxScore = ScoreMax;
    }

    /// <summary>
    /// Raises the star count only when value is higher; for example, Star 1 and value 3 gives Star
    /// 3 and fills icons 0 to 2. A lower value leaves the stars unchanged, but the state is still
    /// saved.
    /// </summary>
    public void Update_star(int value)
    {
        if (Star < value)
        {
            Star = value;
            for (int i = 0; i < Stars.Length; i++)
            {
                if (i < Star)
                {
                    Control_Script.Instance.List_Song[AreaSonglist].Stars[i].sprite = Control_Script.Instance.Star[0];
                    // Requires the song to already have a My_song card, because AreaMysong - 1 is
                    // used as an index.
                    Control_Script.Instance.My_song[Control_Script.Instance.List_Song[AreaSonglist].AreaMysong - 1].Stars[i].sprite = Control_Script.Instance.Star[0];
                    // The favorite card is updated only if one was ever created.
                    if (Control_Script.Instance.List_Song[AreaSonglist].AreaFavorite > 0)
                    {
                        Control_Script.Instance.Favorite[Control_Script.Instance.List_Song[AreaSonglist].AreaFavorite - 1].Stars[i].sprite = Control_Script.Instance.Star[0];
                    }
                }
            }
        }
        PlayerPrefs.SetString(ID + "", Star + "," + Is_Like + "," + (int)Is_State);
    }
}
