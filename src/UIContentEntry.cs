//UIContent
public class UIContentEntry : GUtTableEntry
{
	public int m_ID;
	public string m_Text;
	
	/// <summary>
	/// Column 0 must be an integer or int.Parse throws; every double quote is removed from column
	/// 1.
	/// </summary>
	public override void _Update( string[] sRow )
	{
		m_ID = int.Parse( sRow[0] );
		m_Text = sRow[1].Replace("\"",string.Empty);
	}
}
