using System;
using Soneta.Business;
using Soneta.Business.UI;

namespace BadaniaLekarskieKonfiguracja._licence
{
    /// <summary>
    /// Runs the add-on's work only where the host reports a licence for this add-on.
    /// </summary>
    public static class LicenceAddons
    {
        public const string NazwaDodatku = "BadaniaLekarskieKonfiguracja";

        /// <summary>
        /// Without a licence the function is not run: the result is a message that the licence is
        /// missing, or null where komunikat is false. Nothing is thrown, so a page still opens.
        /// </summary>
        public static object Check(Context cx, Func<object> funkcja, bool komunikat)
        {
            if (cx.Session.Login.HasAddOnLicence(NazwaDodatku))
                return funkcja();

            return komunikat ? new MessageBoxInformation("Licencja", "Brak licencji na dodatek " + NazwaDodatku + ".") : null;
        }
    }
}
