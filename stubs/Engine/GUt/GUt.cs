// Stand-in for the GUt tools library's table loader (GUtTableLoader in com.welnotro.tools, its entry
// type at the top level, where the project's UIContentEntry finds it): a table makes an entry for each
// row key, and the entry reads its row.
public abstract class GUtTableEntry
{
    public abstract void _Update(string[] sRow);
}

namespace com.welnotro.tools
{
    public abstract class GUtTableLoader
    {
        protected abstract GUtTableEntry _MakeEntry(int iKey);
    }
}
