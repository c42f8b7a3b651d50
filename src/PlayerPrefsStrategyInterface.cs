/*
 * How one type of value is written to and read from PlayerPrefs under a key; PlayerPrefsContext
 * forwards to one of these.
 */
public interface PlayerPrefsStrategyInterface
{
    void writeToPlayerPrefs(string key, object obj);
    object readFromPlayerPrefs(string key);
}
