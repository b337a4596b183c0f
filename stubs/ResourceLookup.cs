// Stand-in for the obfuscator's string table that the library's own strings are hidden in. It
// decodes nothing: every id comes back as its own text, so the code runs and the strings stay
// hidden.
namespace b3c5uQbiQqmUmk1YWwP
{
    public static class ResourceLookup
    {
        public static string Sla8iaY2ch(int id)
        {
            return id.ToString();
        }
    }
}
