using BadaniaLekarskieKonfiguracja.Model;
using Soneta.Business;

namespace BadaniaLekarskieKonfiguracja.Wydruk.Models
{
    /// <summary>
    /// Print-side view of one exam parameter in its category. DoUzycia marks it on the referral;
    /// StanowiskoWydruk sets it from the ticked positions.
    /// </summary>
    public class ParametrWydruk : ContextBase
    {
        public ParametrWydruk(Context cx, ParametrBadania parametrBadania)
            : base(cx)
        {
            Nazwa = parametrBadania.Nazwa;
        }

        public string Nazwa
        {
            get;
        }

        bool doUzycia = false;
        public bool DoUzycia
        {
            get
            {
                return doUzycia;
            }
            set
            {
                doUzycia = value;
                OnChanged();
            }
        }
    }
}
