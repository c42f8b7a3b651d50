/*
 * A JSON text as the menus keep it: ToString gives the text, GetList its array (empty when the text is
 * not an array).
 */
using System.Collections.Generic;

public class CJsonValue
{
    private string mText;

    public CJsonValue(string text)
    {
        mText = text ?? string.Empty;
    }

    public List<object> GetList()
    {
        return MiniJSON.Json.Deserialize(mText) as List<object> ?? new List<object>();
    }

    public override string ToString()
    {
        return mText;
    }
}
