/*
 * What a CUI message box sends its result receiver: the button (m_id) and the box's data.
 */
public struct ResultPacket
{
    public int m_id;
    public object m_objData;
}
