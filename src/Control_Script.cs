using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Main menu: builds the song list, my songs and favorites cards from the catalog in Resources, and
/// holds the sprites and lists that Song_Script links its cards through.
/// </summary>
public class Control_Script : MonoBehaviour
{
    public static Control_Script Instance;
    /// <summary>
    /// Like: liked then unliked. Star: lit then unlit.
    /// </summary>
    public Sprite[] Like, Star, Profile, Type_level;
    public List<Song_Script> List_Song = new List<Song_Script>();
    public List<Song_Script> My_song = new List<Song_Script>();
    public List<Song_Script> Favorite = new List<Song_Script>();
    public Song_Script Card_Song;
    public GameObject Song_Music, My_Music, Favorite_Music;
    public List_RenderSize SongMusic, MyMusic, FavoriteMusic;
    public int Index_Mysong;
    public int Index_Favorite;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The first line of the catalog names the columns, in the order Song_Script.Load takes them.
        string[] lines = Resources.Load("Songs").ToString().Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] columns = lines[i].Trim().Split(',');
            if (columns.Length < 12)
            {
                continue;
            }
            Song_Script _Song = Instantiate(Card_Song, Song_Music.transform);
            _Song.Load(int.Parse(columns[0]), columns[1], columns[2], int.Parse(columns[3]), int.Parse(columns[4]), bool.Parse(columns[5]), (Song_Script.Song_State)int.Parse(columns[6]), (Song_Script.Type_Level)int.Parse(columns[7]), columns[8], int.Parse(columns[9]), float.Parse(columns[10], CultureInfo.InvariantCulture), 0, int.Parse(columns[11]));
            _Song.AreaSonglist = List_Song.Count;
            _Song.Reload_data(Profile, Type_level, Like[0], Like[1], Star[1], Star[0]);
            List_Song.Add(_Song);
        }
        // Linked as BuySongSuccess and LikeSong link theirs: 1-based indexes on the song list card.
        foreach (Song_Script _Song in List_Song)
        {
            if (_Song.Is_State == Song_Script.Song_State.Unlock)
            {
                My_song.Add(Clone_Card(_Song, My_Music, 1));
                Index_Mysong++;
                _Song.AreaMysong = Index_Mysong;
            }
            if (_Song.Is_Like)
            {
                Favorite.Add(Clone_Card(_Song, Favorite_Music, 2));
                Index_Favorite++;
                _Song.AreaFavorite = Index_Favorite;
            }
        }
        SongMusic.ScaleSize(List_Song.Count);
        MyMusic.ScaleSize(My_song.Count);
        FavoriteMusic.ScaleSize(Favorite.Count);
    }

    Song_Script Clone_Card(Song_Script _Song, GameObject _Area, int _Parent)
    {
        Song_Script _Clone = Instantiate(Card_Song, _Area.transform);
        _Clone.Load(_Song.ID, _Song.Name_Song, _Song.Name_Singer, _Song.IM_profile, _Song.Star, _Song.Is_Like, _Song.Is_State, _Song.Is_Level, _Song.Link, _Song.Speed, _Song.Time_delay, _Parent, _Song.ScoreMax);
        _Clone.Reload_data(Profile, Type_level, Like[0], Like[1], Star[1], Star[0]);
        _Clone.AreaSonglist = _Song.AreaSonglist;
        return _Clone;
    }
}
