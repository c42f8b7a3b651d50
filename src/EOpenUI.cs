/*
 * Which pop-up CUIManager has open.
 */
public enum EOpenUI
{
    None
}
