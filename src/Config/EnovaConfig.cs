/*
 * Gives read-only access to the stored Miejscowosc setting from a Session, returning an empty
 * string when it is unset.
 */
using Soneta.Business;

namespace BadaniaLekarskieKonfiguracja.Config
{
    public class EnovaConfig
    {
        Session Session { get; }

        public EnovaConfig(Session session) => Session = session;
        public string Miejscowosc
        {
            get => ConfigOgolneBadaniaLekarskie.GetValue(this.Session, ConfPropName.Miejscowosc, "");
        }
    }
}
