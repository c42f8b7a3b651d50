/*
 * The kinds of lobby items a purchase can add, for UILobby.SetNeedAppend.
 */
public enum EItemType
{
    classroom,
    song,
    story,
    store
}
