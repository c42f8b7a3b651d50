/*
 * Keeps the background-music on/off choice as an int in PlayerPrefs. From that value, a static
 * force flag and the loaded scene, it works out whether lobby music should be silent.
 */
using UnityEngine;

public class BackgroundMusicController
{
    public static bool IsFoceOffLobby =  false;

    public static bool IsLobbyOff {
        get {
            if (IsFoceOffLobby) {
                return true;
            }

            if (IsOff) {
                return true;
            }

            // With the setting on and no force flag, music counts as off in every scene except
            // AccountSelect and Lobby.
            return ! (Application.loadedLevelName == "AccountSelect" || Application.loadedLevelName == "Lobby");
        }
    }

    public static bool IsOff {
        get {
            return Value == (int)Setup.Off;
        }
    }

    public static bool IsOn {
        get {
            return Value == (int)Setup.On;
        }
    }

    public static void Toogle ()
    {
        if (IsOff) {
            PlayerPrefs.SetInt ("BackgroundMusicController", (int)Setup.On);
        } else {
            PlayerPrefs.SetInt ("BackgroundMusicController", (int)Setup.Off);
        }
    }

    public static int Value {
        get {
            // A missing key reads as On, so music starts enabled.
            return PlayerPrefs.GetInt ("BackgroundMusicController", (int)Setup.On);
        }
        set {
            PlayerPrefs.SetInt ("BackgroundMusicController", value);
        }
    }

    private enum Setup
    {
        Off = 0,
        On = 1
    }
}
