/*
 * The retry of a loader in the mini games: the same as UIWwwLoaderManualRetry, in the large message box
 * that the games use.
 */
public class UIWwwGameLoaderRetry : UIWwwLoaderManualRetry
{
    protected override string MessageBoxType { get { return "WWW/UILargeMessageBox"; } }
}
