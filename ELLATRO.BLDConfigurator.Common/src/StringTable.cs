// The program hides its own strings behind the ids passed to GetText. By the owner's rule they
// stay hidden: none is decoded, no plain text is put in their place, and no decoder is written.
// So every id gives an empty string.
namespace ELLATRO.BLDConfigurator.Common
{
    /// <summary>
    /// The program's hidden strings by id; each is empty here.
    /// </summary>
    public class StringTable
    {
        public static StringTable Instance { get; } = new StringTable();

        public string GetText(int id)
        {
            return string.Empty;
        }
    }
}
