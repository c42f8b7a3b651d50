/// <summary>
/// Declares a class with no members, so it holds no state.
/// </summary>
public class IosVersion
{
}
