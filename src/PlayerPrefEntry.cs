/*
 * Groups one persisted member's attribute name, field name, value and Type; as a struct it is
 * copied by value, though fieldValue's object is shared.
 */
using System;

internal struct PlayerPrefEntry
{							
	public string attributeName;
	public string fieldName;
	public object fieldValue;
	
	public Type fieldType;	
		
	public PlayerPrefEntry(string attributeName , string fieldName ,
		object fieldValue , Type fieldType)
	{
		this.attributeName = attributeName;
		this.fieldName = fieldName;
		this.fieldValue = fieldValue;
		this.fieldType = fieldType;		
	}
}
