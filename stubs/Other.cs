// Stand-in of the host SDK (Soneta.Tools and Soneta.Kadry), not the real one: only what the add-on
// and the example host use.

namespace Soneta.Tools
{
    public static class CoreTools
    {
        public static bool IsNullOrEmpty(string value) => string.IsNullOrEmpty(value);
    }
}

namespace Soneta.Kadry
{
    /// <summary>The employee record; the add-on's print worker is registered for it.</summary>
    public class Pracownik
    {
    }
}
