/*
 * Runs the game without a window, driven by text commands. Main sets up the scenes through
 * Scenes.Start, then passes each standard-input line to Do until input ends. Do splits the line
 * and Read turns it into an Action, looking up targets such as cards and keys before anything
 * runs, so a bad command is rejected before the game is touched. Most actions are wrapped by Then,
 * which runs one frame afterwards and an extra frame when the scene changed. The show command
 * prints either the menu lists or the play state, read from the game's singletons.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The start: loads MainMenu, then reads a player's actions from standard input, one a line.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame at 60 frames per second; wait turns its seconds into a whole number of these
    /// frames.
    /// </summary>
    const float Frame_time = 1 / 60f;

    static void Main()
    {
        Scenes.Start();
        Console.WriteLine("MainMenu loaded. Actions: wait SECONDS, show, like|buy|play songs|mine|favorites N, press KEY, scroll VALUE, mouse down|exit, mode, pause, stop, replay, back");
        string line;
        while ((line = Console.ReadLine()) != null)
            Do(line);
    }

    /// <summary>
    /// Runs one action; an action other than wait and show is followed by a frame. A line is read
    /// whole before the game is touched, so a fault in the game is not taken for a misread line.
    /// </summary>
    public static void Do(string line)
    {
        // Splitting drops empty entries, so extra spaces between words are ignored and a blank
        // line gives an empty array.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Action action;
        try
        {
            // An empty line becomes an action that does nothing and runs no frame; otherwise Read
            // does all parsing and lookups here, inside the try.
            action = w.Length == 0 ? () => { } : Read(w);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
        {
            Console.WriteLine("can't do \"" + line + "\" here");
            return;
        }
        // Runs outside the try, so an exception from the game itself propagates instead of being
        // reported as a misread line.
        action();
    }

    static Action Read(string[] w)
    {
        // Captured when the line is read: the guarded cases below match only in GamePlay, and
        // elsewhere fall to default and are rejected.
        bool play = Scenes.Current == "GamePlay";
        Play_Song song = Play_Song.Instance;
        // Only mouse adds its second word to the key, giving mouse down and mouse exit; a lone
        // mouse reaches default.
        switch (w[0] + (w.Length > 1 && w[0] == "mouse" ? " " + w[1] : ""))
        {
            case "wait":
                // For example, wait 0.5 gives 30 frames and wait 0.01 rounds 0.6 up to 1; a
                // negative value gives a count below one, so no frame runs.
                int frames = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 60);
                return () =>
                {
                    for (int i = 0; i < frames; i++)
                        EngineLoop.Frame(Frame_time);
                };
            case "show": return () => Console.Write(play ? Show_play() : Show_menu());
            // Card runs now, while the line is read, so a bad list or number is rejected before
            // the game is touched.
            case "like": return Then(Card(w).LikeSong);
            case "buy":
                Song_Script locked = Card(w);
                // The Buy button shows only on a locked card.
                return Then(() => { if (locked.Buy.activeSelf) locked.BuySong(); });
            case "play": return Then(Card(w).PlayMusic);
            case "press":
                // Keys are stored leftmost first and named 88 down to 1, so 88 - N picks the key
                // named N: press 88 is Keys[0], press 1 is Keys[87], and 0 or 89 falls outside the
                // list.
                EventTrigger trigger = Scenes.Keys[88 - int.Parse(w[1])].GetComponent<EventTrigger>();
                return Then(() =>
                {
                    // Pointer down, one frame with the key held, then pointer up; Then adds one
                    // more frame after the release.
                    trigger.OnPointerDown(new PointerEventData());
                    EngineLoop.Frame(Frame_time);
                    trigger.OnPointerUp(new PointerEventData());
                });
            case "scroll":
                float value = float.Parse(w[1], CultureInfo.InvariantCulture);
                return Then(() => Scenes.Scroll_bar.value = value);
            case "mouse down": return Then(() => Scenes.Keyboard.gameObject.SendMessage("OnMouseDown"));
            case "mouse exit": return Then(() => Scenes.Keyboard.gameObject.SendMessage("OnMouseExit"));
            // The button images come from Scenes, where the GamePlay builder creates them; song
            // was captured when the line was read.
            case "mode" when play: return Then(() => song.Tran_mode(Scenes.Mode_button));
            case "pause" when play: return Then(() => song.Pause_Play(Scenes.Pause_button));
            case "stop" when play: return Then(song.Play_Stop);
            case "replay" when play: return Then(song.Reset);
            case "back" when play: return Then(song.Back);
            default: throw new FormatException();
        }
    }

    /// <summary>The action, then a frame; a scene loaded at the end of that frame starts in the next.</summary>
    static Action Then(Action act)
    {
        // The scene name is compared before and after the frame. A load requested during the
        // action is applied at the end of the frame, so a second frame lets the new scene's
        // behaviours start before the next command.
        return () =>
        {
            string scene = Scenes.Current;
            act();
            EngineLoop.Frame(Frame_time);
            if (scene != Scenes.Current)
                EngineLoop.Frame(Frame_time);
        };
    }

    /// <summary>
    /// Accepts only MainMenu; w[1] picks the list and w[2] is a 1-based position, so like songs 1
    /// takes List_Song[0] and a position of 0 is out of range.
    /// </summary>
    static Song_Script Card(string[] w)
    {
        Control_Script c = Control_Script.Instance;
        if (Scenes.Current != "MainMenu")
            throw new FormatException();
        List<Song_Script> list = w[1] == "songs" ? c.List_Song : w[1] == "mine" ? c.My_song : w[1] == "favorites" ? c.Favorite : throw new FormatException();
        Song_Script card = list[int.Parse(w[2]) - 1];
        // Only a card shown on the menu can be tapped.
        if (!card.gameObject.activeSelf)
            throw new FormatException();
        return card;
    }

    static string Show_menu()
    {
        Control_Script c = Control_Script.Instance;
        // Each section prints its container's width, then every card in list order with the
        // 1-based number that like, buy and play take.
        string text = List("songs", c.List_Song, c.SongMusic) + List("mine", c.My_song, c.MyMusic) + List("favorites", c.Favorite, c.FavoriteMusic);
        return text + "no-ads popup: " + (UIMenu.instance.NoAds.activeSelf ? "open" : "closed") + "\nkeyboard x: " + Scenes.Key_Broad.position.x.ToString("0.00") + "\n";
    }

    static string List(string title, List<Song_Script> cards, List_RenderSize size)
    {
        string text = title + " (width " + size.rctTranform.rect.width + "):\n";
        for (int i = 0; i < cards.Count; i++)
        {
            Song_Script s = cards[i];
            // Star[0] is the lit sprite, so this counts the card's lit stars; the count is printed
            // only for an unlocked card.
            int lit = Array.FindAll(s.Stars, star => star.sprite == Control_Script.Instance.Star[0]).Length;
            text += "  " + (i + 1) + ". ID " + s.ID + " " + s.Name_Song + " - " + s.Name_Singer
                + (s.Buy.activeSelf ? ", locked" : ", unlocked, " + lit + " stars")
                + (s.Like.sprite == Control_Script.Instance.Like[0] ? ", liked" : ", not liked")
                + (s.gameObject.activeSelf ? ", shown" : ", hidden") + "\n";
        }
        return text;
    }

    static string Show_play()
    {
        Play_Song p = Play_Song.Instance;
        // No frame runs here, so the values show the state left by the last action.
        string text = "time " + p.Time_current.ToString("0.00") + ", score " + p.Score + ", mode " + p.My_Mode + ", state " + p.gameState + ", time scale " + Time.timeScale
            + "\nkeyboard x " + Scenes.Key_Broad.position.x.ToString("0.00") + ", scrollbar " + Scenes.Scroll_bar.value.ToString("0.00") + ", next key";
        // A key is listed as next when its image carries either highlight sprite from
        // GameParameter, compared by reference.
        foreach (Key_node key in Scenes.Keys)
        {
            Sprite sprite = key.GetComponent<UnityEngine.UI.Image>().sprite;
            if (sprite == GameParameter.instance.backKey || sprite == GameParameter.instance.whiteKey)
                text += " " + key.name;
        }
        text += "\n";
        foreach (Directory tile in p.List_target)
            foreach (Node node in tile.List_Node)
                text += "  note on key " + node.KeyNode.name + " at x " + node.transform.position.x.ToString("0.00") + ", y " + node.transform.position.y.ToString("0.00") + ", " + node.My_state + "\n";
        // Left is reported when both arrows are active.
        text += "arrow: " + (p.Left.activeSelf ? "left" : p.Right.activeSelf ? "right" : "none") + ", notes " + UIGamePlay.instance.Node_txt.text + "\n";
        if (p.Finish_obj.activeSelf)
            text += "finished: " + p.Score_txt.text + ", " + p.SongName_txt.text + " - " + p.SingerName_txt.text + ", bar " + p.Finish_obj.GetComponent<PopWinGame>().Fill_score.fillAmount.ToString("0.00")
                + ", stars saved " + Play_Song.Star + " (\"" + PlayerPrefs.GetString(Play_Song.ID) + "\")\n";
        return text;
    }
}
