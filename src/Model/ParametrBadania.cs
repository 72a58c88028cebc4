/*
 * Models one examination parameter with an ID, a name and a type, and each setter notifies the
 * session when one was passed in. On commit it rejects a name already used by another ID, then
 * calls the parameter save for the context. It then points every position parameter with the same
 * ID at this instance and saves the positions too, so position entries carry the edited name and
 * type.
 */
using System;

using Soneta.Business;
using Soneta.Business.UI;

using BadaniaLekarskieKonfiguracja.Config;

namespace BadaniaLekarskieKonfiguracja.Model
{
    public class ParametrBadania: ISessionable, ICommittable
    {
        private int id;
        private string nazwa;
        private TypParametrBadania typ;

        /// <summary>
        /// Null when the parameterless constructor was used, in which case RefreshSession does
        /// nothing.
        /// </summary>
        private readonly Session session;

        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                RefreshSession();
            }
        }

        public string Nazwa
        {
            get
            {
                return nazwa;
            }
            set
            {
                nazwa = value;
                RefreshSession();
            }
        }

        public TypParametrBadania Typ
        {
            get
            {
                return typ;
            }
            set
            {
                typ = value;
                RefreshSession();
            }
        }

        public override string ToString()
        {
            return Nazwa;
        }

        public Session Session { get { return session; } }

        public ParametrBadania() { }

        public ParametrBadania(Session Session)
        {
            this.session = Session;
        }

        public object OnCommitted(Context cx)
        {
            return null;
        }

        public object OnCommitting(Context cx)
        {
            // Only the name is compared, and the entry with the same ID is skipped so the
            // parameter being edited does not clash with itself. Example: editing ID 3 named "X"
            // passes even though the list holds ID 3 "X", but ID 5 "X" throws.
            foreach (ParametrBadania item in (ArrayListParametrBadania)ConfigBadaniaLekarskie.GetListFromCxParametryBadania(cx))
                if (item.ID != this.ID && item.Nazwa == this.Nazwa)
                    throw new Exception("Istnieje już parametr z taką nazwą.");

            var message = ConfigBadaniaLekarskie.ZapiszDoXmlStaticParametryBadania(cx);

            ArrayListStanowisko listaStanowisk = ConfigBadaniaLekarskie.GetListFromCxStanowiska(cx) as ArrayListStanowisko;
            // Matching is by ID, so a position that still holds an older copy of this parameter is
            // switched to this edited instance before the positions are saved.
            foreach (Stanowisko stanowisko in listaStanowisk)
                foreach (ParametrStanowiska param in stanowisko.Parametry)
                    if (param.ParametrBadania.ID == this.ID)
                        param.ParametrBadania = this;
            // The updated position list goes back into the same context that the following save
            // receives.
            cx.Set(listaStanowisk);
            ConfigBadaniaLekarskie.ZapiszDoXmlStaticStanowiska(cx);

            // The parameter save reports success with the text "Zapisano", which becomes null; any
            // other text is returned as the commit result.
            return message == "Zapisano" ? null : message;
        }

        private void RefreshSession()
        {
            if (session != null) session.InvokeChanged();
        }
    }
}
