/*
 * The answer of a CWebService request: its text as a CJsonValue, or IsError when it failed.
 */
namespace WebService
{
    public class CWebServiceResult
    {
        public bool IsError;
        public CJsonValue jsonValue = new CJsonValue(string.Empty);
    }
}
