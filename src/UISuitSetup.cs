/*
 * Builds one background setup as a map from type to file name. AddSuit registers it in UISuit's
 * shared list through a static UISuit instance.
 */
using System.Collections.Generic;

public class UISuitSetup
{
    public Dictionary<string, string> Setup = new Dictionary<string, string>();

    static UISuit suit = new UISuit();

    public void SetAccountSelectBackground(string background)
    {
        // Dictionary.Add throws if the key already exists, so each setter can be called only once
        // per setup.
        Setup.Add("AccountSelectBackground", background);
    }

    public void SetLobbyBackground(string background)
    {
        Setup.Add("LobbyBackground", background);
    }

    public void AddSuit()
    {
        suit.AddSuit(this);
    }
}
