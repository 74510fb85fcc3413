using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The saved string is "stars,liked,unlocked": "0,True,0" is a liked song that is still locked.
    /// </summary>
    static string Saved(int id) { return PlayerPrefs.GetString(id + ""); }

    [Fact]
    public void Cards_are_built_linked_and_sized_from_the_catalog()
    {
        // AreaSonglist is the card's 0-based index in List_Song. Parent 0 is the song list, 1 my
        // songs and 2 favorites.
        Assert.Equal(new[] { 0, 1, 2, 3 }, Menu.List_Song.Select(s => s.AreaSonglist));
        Assert.All(Menu.List_Song, s => Assert.Equal(0, s.Parent));
        Assert.Equal(new[] { 0, 1 }, Menu.My_song.Select(s => s.ID));
        Assert.All(Menu.My_song, s => Assert.Equal(1, s.Parent));
        Assert.Equal(new[] { 0, 2 }, Menu.Favorite.Select(s => s.ID));
        Assert.Equal(2, Menu.Favorite[1].AreaSonglist);
        // AreaMysong and AreaFavorite are 1-based indexes into My_song and Favorite, with 0
        // meaning not in that list: song 0 is My_song[0], so it holds 1.
        Assert.Equal(new[] { 1, 2, 0, 0 }, Menu.List_Song.Select(s => s.AreaMysong));
        Assert.Equal(new[] { 1, 0, 2, 0 }, Menu.List_Song.Select(s => s.AreaFavorite));
        Song_Script locked = Menu.List_Song[2];
        Assert.Equal("Paper Boats", locked.SongName_txt.text);
        // A locked song can still be a favorite, and its Buy button stays visible.
        Assert.True(locked.Buy.activeSelf);
        Assert.Same(Menu.Like[0], locked.Like.sprite);
        Assert.Same(Menu.Type_level[1], locked.Type_level.sprite);
        Assert.Equal("0,True,0", Saved(2));
        // 4 cards take 2 cells of 300 and 1 gap of 20; 2 cards 1 cell; padding 20 each side.
        Assert.Equal(660, Menu.SongMusic.rctTranform.rect.width);
        Assert.Equal(340, Menu.MyMusic.rctTranform.rect.width);
    }

    [Fact]
    public void Saved_state_wins_over_the_catalog()
    {
        PlayerPrefs.SetString("3", "2,True,1");
        // Song 3 is locked in the catalog, but "2,True,1" loaded at start makes it unlocked, liked
        // and two-starred.
        Scenes.Start();
        Song_Script card = Menu.List_Song[3];
        Assert.Equal(Song_Script.Song_State.Unlock, card.Is_State);
        Assert.False(card.Buy.activeSelf);
        Assert.Equal(new[] { Menu.Star[0], Menu.Star[0], Menu.Star[1] }, card.Stars.Select(s => s.sprite));
        Assert.Equal(3, Menu.My_song.Count);
        Assert.Equal(3, Menu.Favorite[2].ID);
    }

    [Fact]
    public void Liking_a_song_clones_a_favorite_and_mirrors_the_linked_cards()
    {
        // List numbers in Do commands are 1-based, so "songs 2" is List_Song[1].
        Do("like songs 2");
        // The new favorite is appended at index 2, which gives AreaFavorite 3.
        Song_Script clone = Menu.Favorite[2];
        Assert.Equal(2, clone.Parent);
        Assert.Equal(1, clone.AreaSonglist);
        Assert.Equal(3, Menu.List_Song[1].AreaFavorite);
        Assert.True(Menu.My_song[1].Is_Like);
        Assert.Same(Menu.Like[0], Menu.My_song[1].Like.sprite);
        // 3 cards round up to 2 cells: 2*300 + 20 + 2*20 = 660.
        Assert.Equal(660, Menu.FavoriteMusic.rctTranform.rect.width);
        Assert.Equal("0,True,1", Saved(1));
    }

    [Fact]
    public void Like_and_unlike_from_each_list()
    {
        // From favorites: the card hides, and both linked cards are left unliked.
        Do("like favorites 1");
        // The card is hidden, not removed, so Favorite keeps 2 entries.
        Assert.False(Menu.Favorite[0].gameObject.activeSelf);
        Assert.False(Menu.List_Song[0].Is_Like);
        Assert.False(Menu.My_song[0].Is_Like);
        Assert.Same(Menu.Like[1], Menu.My_song[0].Like.sprite);
        Assert.Equal("0,False,1", Saved(0));
        // From my songs: the hidden favorite is shown again rather than cloned.
        Do("like mine 1");
        Assert.True(Menu.Favorite[0].gameObject.activeSelf);
        Assert.True(Menu.List_Song[0].Is_Like);
        Assert.Equal(2, Menu.Favorite.Count);
        // From the song list: unlike hides the favorite and unlikes my songs' card.
        Do("like songs 1");
        Assert.False(Menu.Favorite[0].gameObject.activeSelf);
        Assert.False(Menu.My_song[0].Is_Like);
        // From my songs again: a song never liked gets a new favorite.
        Do("like mine 2");
        Assert.Equal(1, Menu.Favorite[2].AreaSonglist);
        Assert.True(Menu.List_Song[1].Is_Like);
    }

    [Fact]
    public void A_rewarded_video_unlocks_a_song_and_adds_it_to_my_songs()
    {
        // The first wait lets the SDK video load, and the last lets the deferred reward run.
        Do("wait 2.5", "buy songs 3", "wait 0.3");
        Song_Script card = Menu.List_Song[2];
        Assert.Equal(Song_Script.Song_State.Unlock, card.Is_State);
        Assert.False(card.Buy.activeSelf);
        Assert.Equal(3, card.AreaMysong);
        Assert.Equal(1, Menu.My_song[2].Parent);
        Assert.Equal(2, Menu.My_song[2].AreaSonglist);
        // Song 2's favorite card loses its Buy button too.
        Assert.False(Menu.Favorite[1].Buy.activeSelf);
        // My songs now holds 3 cards, which round up to 2 cells.
        Assert.Equal(660, Menu.MyMusic.rctTranform.rect.width);
        Assert.Equal("0,True,1", Saved(2));
    }

    [Fact]
    public void Buying_from_favorites_with_unity_ads_and_with_no_ad_ready()
    {
        // No ad has loaded yet: the no-ads popup opens.
        Do("buy songs 4");
        Assert.True(UIMenu.instance.NoAds.activeSelf);
        Assert.True(Menu.List_Song[3].Buy.activeSelf);
        // Unity Ads is set up but the SDK ad is still loading: Unity Ads serves the reward.
        Do("wait 0.1", "buy favorites 2");
        Assert.False(AdManager.rewardBasedVideo.isLoaded);
        Song_Script card = Menu.List_Song[2];
        Assert.Equal(Song_Script.Song_State.Unlock, card.Is_State);
        Assert.False(card.Buy.activeSelf);
        Assert.Equal(3, card.AreaMysong);
        Assert.Equal(2, Menu.My_song[2].AreaSonglist);
        Assert.Equal("0,True,1", Saved(2));
    }

    [Fact]
    public void Stars_rise_on_the_linked_cards_and_never_fall()
    {
        Menu.List_Song[0].Update_star(2);
        // A lower count is ignored, so 2 stars stay on all three linked cards and in the save.
        Menu.List_Song[0].Update_star(1);
        foreach (Song_Script card in new[] { Menu.List_Song[0], Menu.My_song[0], Menu.Favorite[0] })
            Assert.Equal(new[] { Menu.Star[0], Menu.Star[0], Menu.Star[1] }, card.Stars.Select(s => s.sprite));
        Assert.Equal("2,True,1", Saved(0));
    }
}
