/*
 * Keeps UI text entries by key as the table loader asks for them; a repeated key returns null and
 * never replaces the entry already in the map.
 */
using System.Collections.Generic;
using com.welnotro.tools;

public class CUIContentTable : GUtTableLoader
{
	public Dictionary<int, UIContentEntry> m_mapEntry = new Dictionary<int, UIContentEntry>();
	
	protected override GUtTableEntry _MakeEntry( int iKey )
	{
		if( m_mapEntry.ContainsKey( iKey ) == true )
		{
			return null;
		}
		
		UIContentEntry entry = new UIContentEntry();
		
		if(!m_mapEntry.ContainsKey(iKey))
		{
			m_mapEntry.Add( iKey, entry );
		}
		
		return entry;
	}
}
