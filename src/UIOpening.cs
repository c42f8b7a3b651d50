/*
 * In Awake, registers three background suits and picks one at random, configures the Android
 * helpers, fixes the orientation and starts the music. Start waits out the splash if one is used
 * and plays the start movie. One frame later it opens the server selection prefab in dev builds,
 * or sets up the demo servers directly otherwise.
 */
using System.Collections;
using UnityEngine;

public class UIOpening : MonoBehaviour
{
  void Awake()
  {
    {
      UISuitSetup uiSuitSetup = new UISuitSetup();
      uiSuitSetup.SetAccountSelectBackground("account_select_background1");
      uiSuitSetup.SetLobbyBackground("lobby_background1");
      uiSuitSetup.AddSuit();
      
      uiSuitSetup = new UISuitSetup();
      uiSuitSetup.SetAccountSelectBackground("account_select_background2");
      uiSuitSetup.SetLobbyBackground("lobby_background2");
      uiSuitSetup.AddSuit();
      
      uiSuitSetup = new UISuitSetup();
      uiSuitSetup.SetAccountSelectBackground("account_select_background3");
      uiSuitSetup.SetLobbyBackground("lobby_background3");
      uiSuitSetup.AddSuit();
      
      UISuit.RandomSelect();
      
      AndroidHttpLoaderSetup.SetTimeout(60);
      AndroidCommonSetup.SetMd5FileSystemPathBase(Application.persistentDataPath);
      // Must follow RandomSelect, since the name comes from the chosen suit.
      AndroidBackground.SetDefaultName(UISuit.FileName("LobbyBackground"));
      AndroidCommonSetup.SetDebugMode(ReleaseStore.IsDev());

      // Only an unknown orientation is forced to portrait; one that is already set is kept.
      if (ScreenOrientationController.IsUnknown())
        ScreenOrientationController.PortraitAndOnlyPortrait();
      Instantiate(Resources.Load("UISound/MusicAndSound"));
    }
  }

  IEnumerator Start()
  {

    if (ReleaseStore.IsUseSplash())
    {
      yield return new WaitForSeconds(UISplash.StayTime);
    }
    Handheld.PlayFullScreenMovie("startmovie.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput); 
    
    StartCoroutine(ShowUI());
  }

  IEnumerator ShowUI()
  {
    yield return null;
    if (ReleaseStore.IsDev())
    {
      Instantiate(Resources.Load("Portal/UISelectServer"));
    }
    else
    {
      GameObject go = new GameObject("UISelectServer");
      UISelectServer s = go.AddComponent<UISelectServer>();
      // Invoke reaches the private DemoServer by name.
      s.Invoke("DemoServer",0);
    }
  }
}
