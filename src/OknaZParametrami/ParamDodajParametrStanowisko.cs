/*
 * Holds the input for adding a parameter to a position. The list offered for choice starts as
 * every configured parameter and drops, by ID, each one the context's position already has.
 * ParametrBadania holds the chosen item.
 */
using System.Collections.Generic;

using System.IO.Compression;

using Soneta.Business;
using Soneta.Business.App;
using Soneta.Business.UI;

using BadaniaLekarskieKonfiguracja.Config;
using BadaniaLekarskieKonfiguracja.Workers;
using BadaniaLekarskieKonfiguracja.Model;
using Soneta.Tools;
using Soneta.Kadry;
using BadaniaLekarskieKonfiguracja.JsonModel;
using Newtonsoft.Json;

namespace BadaniaLekarskieKonfiguracja.OknaZParametrami
{
    public class ParamDodajParametrStanowisko : ContextBase
    {
        public List<ParametrBadania> ParametrBadaniaList { get; set; }
        public ParametrBadania ParametrBadania { get; set; }
        public object GetListParametrBadania() { return ParametrBadaniaList; }

        public ParamDodajParametrStanowisko(Context cx) : base(cx) {
            Stanowisko stanowisko = (Stanowisko)cx[typeof(Stanowisko)];
            ParametrBadaniaList = JsonParametrBadania.PobierzGrupyConfig(Session);

            // Unlike the ParametrStanowiska constructor, a null Parametry is not replaced here, so
            // the position must already have a list. At most one entry is removed per used
            // parameter.
            foreach (ParametrStanowiska parametrStanowiska in stanowisko.Parametry)
                for (int i = 0; i < ParametrBadaniaList.Count; i++)
                    if (ParametrBadaniaList[i].ID == parametrStanowiska.ParametrBadania.ID)
                    {
                        ParametrBadaniaList.RemoveAt(i);
                        break;
                    }
        }
    }
}
