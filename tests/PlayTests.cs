/*
 * Drives the game through scripted commands given to Do, then asserts on the static state of Song,
 * Play_Song, Scenes, Menu, AudioControl and PlayerPrefs. Each test's assertions depend on the
 * commands it ran before them, such as "play songs N", "wait" seconds, "press" key names, "scroll"
 * values, "mode", "pause" and "back". Some tests also set fields directly and call Song.Reset or
 * Song.Finish_Game to reach a state without playing to it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void Opening_a_song_loads_its_file()
    {
        Do("play songs 2");
        Assert.Equal("GamePlay", Scenes.Current);
        Assert.Equal(12, Song.datafinal.titledata.Count);
        Assert.Equal(105, Song.Speed_DBM);
        Assert.Equal("0/12", UIGamePlay.instance.Node_txt.text);
        Assert.Equal("River Lights", Play_Song.NameSong);
        Assert.Equal(65, Play_Song.MaxScore);
    }

    [Fact]
    public void Load_data_caps_songs_at_200_tiles_and_logs_a_missing_file()
    {
        // One tile JSON is repeated 250 times into Long.json under Resources, so the "0/200"
        // counter shows loading keeps 200 tiles.
        string tile = "{\"timeAppear\": 1, \"NodeId_1\": 60, \"CountNode_view\": 1, \"notes\": []}";
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Long.json"),
            "{\"BPM\": 140, \"titledata\": [" + string.Join(",", Enumerable.Repeat(tile, 250)) + "]}");
        Do("play songs 1");
        PlayerPrefs.SetString(Play_Song.Key_Song, "Long");
        // Song.Reset loads the song named in PlayerPrefs, so the key must be set before it.
        Song.Reset();
        Assert.Equal("0/200", UIGamePlay.instance.Node_txt.text);
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured to read the load error, and restored before the assert so a
        // failure can't leave it redirected.
        Console.SetOut(log);
        PlayerPrefs.SetString(Play_Song.Key_Song, "Missing");
        Song.Reset();
        Console.SetOut(console);
        Assert.Contains("Error! Cannot load data", log.ToString());
    }

    [Fact]
    public void Pressing_the_key_of_a_falling_note_scores_it()
    {
        // At 3.2 s the first note of song 1 can be touched; scoring it advances the target to the
        // next node, on key 47.
        Do("play songs 1", "wait 3.2", "press 49");
        Assert.Equal(3, Song.Score);
        Assert.Equal("+3", Key("49").Score.text);
        Assert.Equal("1/14", UIGamePlay.instance.Node_txt.text);
        Assert.Same(GameParameter.instance.whiteKey, Key("47").GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.Equal("47", Song.List_target[0].List_Node[0].KeyNode.name);
    }

    [Fact]
    public void Presses_that_do_not_score()
    {
        // Above Start_touch the note can't be touched yet.
        Do("play songs 1", "wait 2.5", "press 49");
        // At 2.5 s the same note is still Cannot_touch, so the press changes nothing.
        Assert.Equal(Node.State_Node.Cannot_touch, Song.List_target[0].List_Node[0].My_state);
        // In Practice mode a key only sounds.
        Do("wait 0.8");
        // Practice mode is set only around this press and restored, so the next press is judged in
        // Play mode.
        Game_Control.Instance.My_Mode = Game_Control.Type_Mode.Practice;
        Do("press 49");
        Game_Control.Instance.My_Mode = Game_Control.Type_Mode.Play;
        Assert.Null(Key("49").Light.state);
        // A wrong key flashes red.
        Do("press 40");
        Assert.Equal("Light_Red", Key("40").Light.state);
        Assert.Equal(0, Song.Score);
        Assert.Equal("49", Song.List_target[0].List_Node[0].KeyNode.name);
    }

    [Fact]
    public void Score_bands_and_the_halt_at_end_pos()
    {
        // The same press at 3.9 s instead of 3.2 s scores 5 rather than 3, so the points depend on
        // press timing.
        Do("play songs 1", "wait 3.9", "press 49");
        Assert.Equal(5, Song.Score);
        // With no press the song halts: Continue is false and Time_current stops advancing until
        // key 47 is pressed, adding 1.
        Do("wait 1.5");
        Assert.False(Song.Continue);
        float time = Song.Time_current;
        Do("wait 0.5");
        Assert.Equal(time, Song.Time_current);
        Do("press 47");
        Assert.Equal(6, Song.Score);
        Assert.True(Song.Continue);
    }

    [Fact]
    public void A_two_note_tile_needs_both_keys()
    {
        // Pressing three of the tile's keys leaves only the node on key 45 pending, and the song
        // stays halted until it is pressed.
        Do("play songs 2", "wait 5.6", "press 52", "press 50", "press 48", "wait 1");
        Assert.False(Song.Continue);
        Assert.Equal("45", Song.List_target[0].List_Node.Single().KeyNode.name);
        Do("press 45");
        Assert.True(Song.Continue);
    }

    [Fact]
    public void The_keyboard_follows_the_notes_and_the_arrow_shows_the_target()
    {
        // Scrolling to 1 moves the keyboard so the target is off to one side and only the Left
        // arrow shows; at 0.5 it hides.
        Do("play songs 1", "wait 1", "scroll 1", "wait 0.1");
        Assert.True(Song.Left.activeSelf);
        Assert.False(Song.Right.activeSelf);
        Do("scroll 0.5", "wait 0.1");
        Assert.False(Song.Left.activeSelf);
        // In autoplay the far right note of tile 6 becomes current and is scrolled onto the screen.
        Do("mode", "wait 5.5");
        Node far = Song.listCurrentNode[0];
        Assert.Equal("13", far.KeyNode.name);
        Assert.InRange(far.posRight.position.x, 0, 5.4f);
        Assert.InRange(Scenes.Key_Broad.position.x, -5, -1);
        // The scrollbar value follows the keyboard position as (5 - x) / 10, e.g. x = -3 gives
        // 0.8, compared to three decimals.
        Assert.Equal((5 - Scenes.Key_Broad.position.x) / 10, Scenes.Scroll_bar.value, 3);
    }

    [Fact]
    public void Autoplay_plays_the_song_to_its_end_from_a_pool_of_notes()
    {
        Do("play songs 1", "mode", "wait 12");
        Assert.Equal(Play_Song.Mode_Type.autoplay, Song.My_Mode);
        Assert.True(Song.Finish_obj.activeSelf);
        Assert.Equal("16/14", UIGamePlay.instance.Node_txt.text);
        // At the end the pooled white and black note lists together hold between 1 and 15 objects.
        Assert.InRange(Song.List_Whites.Count + Song.List_Blacks.Count, 1, 15);
        // Tile 3's background note, key 61, sounded.
        Assert.True(Array.Find(AudioControl.Instance.Sounds, s => s.clip.name == "61").isPlaying);
    }

    [Fact]
    public void Finishing_shows_the_score_and_saves_the_stars()
    {
        Do("play songs 1");
        // The score is set directly and Finish_Game called without playing the song.
        Song.Score = 60;
        Song.Finish_Game();
        Assert.Equal("Score: 60", Song.Score_txt.text);
        Assert.Equal("Morning Steps", Song.SongName_txt.text);
        Assert.Equal("Demo Band", Song.SingerName_txt.text);
        Assert.Equal(0.75f, Song.Finish_obj.GetComponent<PopWinGame>().Fill_score.fillAmount);
        // The result record is saved under key "0", which the menu reads back after "back".
        Assert.Equal("2,True,1", PlayerPrefs.GetString("0"));
        Do("back");
        Assert.Equal(new[] { Menu.Star[0], Menu.Star[0], Menu.Star[1] }, Menu.List_Song[0].Stars.Select(s => s.sprite));
    }

    [Fact]
    public void Stars_by_share_of_a_max_score_capped_at_1000_and_kept_when_not_improved()
    {
        Do("play songs 1");
        // MaxScore is 2000, but the thresholds act on a cap of 1000: 800, 500 and 300 are 0.8, 0.5
        // and 0.3 of it. Star is reset to -1 each round so each result comes from that call.
        Play_Song.MaxScore = 2000;
        foreach (int[] scoreStars in new[] { new[] { 800, 3 }, new[] { 500, 2 }, new[] { 300, 1 }, new[] { 299, 0 } })
        {
            Play_Song.Star = -1;
            Song.Score = scoreStars[0];
            Song.Finish_Game();
            Assert.Equal(scoreStars[1], Play_Song.Star);
        }
        // The fill of 0.299 for 299 points confirms the 1000 cap.
        Assert.Equal(0.299f, Song.Finish_obj.GetComponent<PopWinGame>().Fill_score.fillAmount);
        // With 3 stars already saved, a 500 score worth 2 stars leaves both Star and the saved
        // record unchanged.
        Play_Song.Star = 3;
        PlayerPrefs.SetString("0", "3,True,1");
        Song.Score = 500;
        Song.Finish_Game();
        Assert.Equal(3, Play_Song.Star);
        Assert.Equal("3,True,1", PlayerPrefs.GetString("0"));
    }

    [Fact]
    public void Pause_stop_replay_and_back()
    {
        // Pause sets timeScale to 0 and freezes Time_current. A second pause resumes. Stop freezes
        // time while the state stays Play. Replay resets time and clears the targets.
        Do("play songs 1", "wait 1", "pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(GameState.Pause, Song.gameState);
        Assert.Same(Song.Play_Pause[0], Scenes.Pause_button.sprite);
        Assert.True(AdManager.checkShowAds);
        float time = Song.Time_current;
        Do("wait 1");
        Assert.Equal(time, Song.Time_current);
        Do("pause", "stop");
        Assert.Equal(GameState.Play, Song.gameState);
        time = Song.Time_current;
        Do("wait 0.5");
        Assert.Equal(time, Song.Time_current);
        Do("stop", "wait 0.5");
        Assert.True(Song.Time_current > time);
        Do("replay");
        Assert.True(Song.Time_current < 0.1f);
        Assert.Empty(Song.List_target);
        Do("back");
        Assert.Equal("MainMenu", Scenes.Current);
        Assert.Equal(4, Menu.List_Song.Count);
    }

    [Fact]
    public void The_scrollbar_moves_the_keyboard_unless_the_scroll_view_drags()
    {
        // Before a song is played, scroll 0.2 moves the keyboard to x = 3, since 5 - 10 * 0.2 = 3.
        Do("mouse down", "scroll 0.2", "press 40");
        Assert.False(Scenes.Keyboard.checkChangePosKeyBoard);
        Assert.Equal(3, Scenes.Key_Broad.position.x, 3);
        Assert.Equal(3, Scenes.Keyboard.transform.position.x, 3);
        Assert.True(Array.Find(AudioControl.Instance.Sounds, s => s.clip.name == "40").isPlaying);
        // While the mouse is down in a song, the scroll view is horizontal and the scrollbar
        // doesn't move the keyboard. After mouse exit, scroll 0.9 moves it to 5 - 9 = -4.
        Do("play songs 1", "mouse down", "scroll 0.9");
        Assert.True(Scenes.Keyboard.GetComponent<UnityEngine.UI.ScrollRect>().horizontal);
        Assert.Equal(0, Scenes.Key_Broad.position.x, 3);
        Do("mouse exit", "scroll 0.9");
        Assert.False(Scenes.Keyboard.GetComponent<UnityEngine.UI.ScrollRect>().horizontal);
        Assert.Equal(-4, Scenes.Key_Broad.position.x, 3);
    }
}
