/*
 * Links one examination parameter to a position and exposes that parameter's name and type as its
 * own. The constructor that takes a context builds a choice list from all configured parameters.
 * It removes those the context's position already uses and preselects the first one left, throwing
 * when none remain. Changing the linked parameter notifies the session when one is present.
 */
using System;
using System.Collections.Generic;

using Soneta.Business;
using Soneta.Business.UI;

using BadaniaLekarskieKonfiguracja.JsonModel;
using BadaniaLekarskieKonfiguracja.Config;

namespace BadaniaLekarskieKonfiguracja.Model
{
    public class ParametrStanowiska: ISessionable
    {
        private ParametrBadania parametrBadania;

        private readonly Session session;

        /// <summary>
        /// Name and type both read through ParametrBadania, so they need a linked parameter before
        /// use.
        /// </summary>
        public string Nazwa 
        {
            get 
            {
                return ParametrBadania.Nazwa;
            }
        }
        public TypParametrBadania Typ
        {
            get 
            {
                return ParametrBadania.Typ;
            }
        }

        public ParametrBadania ParametrBadania
        {
            get
            {
                return parametrBadania;
            }
            set
            {
                // Any exception from the assignment or from session notification is swallowed, and
                // the new value stays assigned.
                try
                {
                    parametrBadania = value;
                    RefreshSession();
                }
                catch
                {
                }
            }
        }

        public List<ParametrBadania> ParametrBadaniaList { get; set; }
        public object GetListParametrBadania() { return ParametrBadaniaList; }

        public override string ToString()
        {
            return Nazwa;
        }

        public Session Session { get { return session; } }

        public ParametrStanowiska() { }
        public ParametrStanowiska(Session Session) { this.session = Session; }

        public ParametrStanowiska(Session Session, Context cx)
        {
            this.session = Session;

            Stanowisko stanowisko = (Stanowisko)cx[typeof(Stanowisko)];
            ParametrBadaniaList = JsonParametrBadania.PobierzGrupyConfig(Session);

            // A position whose Parametry is null is treated as having none. For each parameter
            // already used, at most one entry with its ID is removed, then the inner loop stops.
            foreach (ParametrStanowiska parametrStanowiska in stanowisko.Parametry ?? new ArrayListParametryStanowiska())
                for (int i = 0; i < ParametrBadaniaList.Count; i++)
                    if (ParametrBadaniaList[i].ID == parametrStanowiska.ParametrBadania.ID)
                    {
                        ParametrBadaniaList.RemoveAt(i);
                        break;
                    }

            // Example: five configured parameters with two already on the position leave three,
            // and the first of those is selected.
            if (ParametrBadaniaList.Count > 0)
                ParametrBadania = ParametrBadaniaList[0];
            else
                throw new Exception("Brakuje wolnych parametrów badania");
        }

        private void RefreshSession()
        {
            if (session != null) session.InvokeChanged();
        }
    }
}
