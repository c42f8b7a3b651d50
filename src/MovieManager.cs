/*
 * Keeps static registries of songs and stories keyed by item id, each entry a MovieInformation
 * holding a partial URL. Playlists are built only from entries whose video file resolves on the
 * device. The getters return resolved file names, while PlayAll and Play hand resolved Uid names
 * to an AndroidVideoPlayer. A lazily created MovieManager object that survives scene loads is the
 * callback target, and OnPlayFinished clears the lobby-music force flag and updates new-item tags
 * for what was played.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;

public class MovieManager : MonoBehaviour
{
    private static MovieManager _instance = null;

    /// <summary>
    /// Created on first use and kept across scene loads, so the player's callback still finds an
    /// object with this name after a scene change.
    /// </summary>
    private static MovieManager instance {
        get {
            if (_instance == null) {
                GameObject go = new GameObject("MovieManagerObject");
                _instance = go.AddComponent<MovieManager>();
                DontDestroyOnLoad(go);
                return _instance;
            }
            
            return _instance;
        }
    }

    private static Dictionary<string, MovieInformation> Movies = new Dictionary<string, MovieInformation>();
    private static Dictionary<string, MovieInformation> Song = new Dictionary<string, MovieInformation>();
    private static Dictionary<string, MovieInformation> Story = new Dictionary<string, MovieInformation>();

    public static void SetSingleSong (string itemId, string partialUrl)
    {
        var movie = new MovieInformation ();
        movie.PartialUrl = partialUrl;
        // The same instance goes into Movies and Song, and a repeated id replaces the earlier
        // entry.
        Movies [itemId] = movie;
        Song [itemId] = movie;
    }

    public static void SetSingleStory (string itemId, string partialUrl)
    {
        var movie = new MovieInformation ();
        movie.PartialUrl = partialUrl;
        Movies [itemId] = movie;
        Story [itemId] = movie;
    }

    public static void SetSongs (Dictionary<string, string> songs)
    {
        foreach (var song in songs) {
            string itemId = song.Key;
            string partialUrl = song.Value;
            SetSingleSong (itemId, partialUrl);
        }
    }

    public static void SetStories (Dictionary<string, string> songs)
    {
        foreach (var song in songs) {
            string itemId = song.Key;
            string partialUrl = song.Value;
            SetSingleStory (itemId, partialUrl);
        }
    }

    public static List<string> GetSongs ()
    {
        // Act as Query
        var partialList = new List<string>();
        foreach (var movieInformation in PlayList("song")) {
            // PlayList keeps only entries whose UidFilename resolves, and Filename resolves under
            // the same file check, so no null is added here.
            partialList.Add(movieInformation.Filename);
        }

        return partialList;
    }

    public static List<string> GetStories ()
    {
        // Act as Query
        var partialList = new List<string>();
        foreach (var movieInformation in PlayList("story")) {
            partialList.Add(movieInformation.Filename);
        }
        
        return partialList;
    }

    public static void PlayAll (string movieType)
    {
        var playList = PlayList(movieType);
        if (playList.Count == 0) return;
        var player = new AndroidVideoPlayer();
        player.SetGameObjectName(instance.name);
        // This name pair must match this GameObject and the private OnPlayFinished method below,
        // or the finish callback cannot reach it.
        player.SetFunctionName("OnPlayFinished");
        // With no entry resolved (or a movieType other than song or story) nothing plays.
        player.SetVideo(playList.First().UidFilename);
        foreach (var movieInformation in playList) {
            player.AddVideoList(movieInformation.UidFilename);
        }
        player.SetAllMode();
        player.Open();
    }

    public static void Play (string itemId)
    {
        // Stories are checked first, so an id registered as both plays as a story; an unknown id
        // does nothing.
        if (Story.ContainsKey(itemId)) {
            var player = new AndroidVideoPlayer();
            player.SetGameObjectName(instance.name);
            player.SetFunctionName("OnPlayFinished");
            player.SetVideo(Story[itemId].UidFilename);
            foreach (var movieInformation in PlayList("story")) {
                player.AddVideoList(movieInformation.UidFilename);
            }
            // Single mode starts at the chosen video, yet the player still receives the whole
            // category list.
            player.SetSingleMode();
            player.Open();
        } else if (Song.ContainsKey(itemId)) {
            var player = new AndroidVideoPlayer();
            player.SetGameObjectName(instance.name);
            player.SetFunctionName("OnPlayFinished");
            player.SetVideo(Song[itemId].UidFilename);
            foreach (var movieInformation in PlayList("song")) {
                player.AddVideoList(movieInformation.UidFilename);
            }
            player.SetSingleMode();
            player.Open();
        }
    }

    private static List<MovieInformation> PlayList (string movieType)
    {
        var temp = new Dictionary<string, MovieInformation>();
        
        // Matching is exact and case-sensitive; any other type leaves temp empty and gives an
        // empty playlist.
        if (movieType == "song") {
            temp = Song;
        } else if (movieType == "story") {
            temp = Story;
        }
        
        var playlist = new List<MovieInformation> ();
        foreach (var pair in temp) {
            // Each UidFilename read builds a resolver and runs the existence checks again.
            if (pair.Value.UidFilename != null) {
                playlist.Add (pair.Value);
            }
        }

        return playlist;
    }
    
    private void OnPlayFinished (string playedList)
    {
        // Clears the force flag so BackgroundMusicController.IsLobbyOff falls back to the saved
        // setting and the scene name.
        BackgroundMusicController.IsFoceOffLobby = false;

        foreach (var UIClickObject in GameObject.FindObjectsOfType<UIFileName>()) {
            foreach (var item in playedList.Split(",".ToCharArray())) {
                // Entries match by suffix, so a played path ending in an object's file name
                // counts; each matching entry calls OnNewItemClick once more.
                if (item.EndsWith(UIClickObject.GetFileName())) {
                    UIClickObject.GetComponent<UINewTag>().OnNewItemClick();
                }
            }
        }
    }

    private void AddPlayerPrefs (string index, string value)
    {
        CJsonValue json = new CJsonValue(PlayerPrefs.GetString(index));
        List<object> viewedSongList = json.GetList();
        // The value is appended and written back only when absent, so the stored JSON list holds
        // no duplicates.
        if (! viewedSongList.Contains(value)) {
            viewedSongList.Add(value);
            string ret = MiniJSON.Json.Serialize(viewedSongList);
            PlayerPrefs.SetString(index, ret);
        }
    }
}
