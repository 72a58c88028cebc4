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
    public class ParamUsunParametrStanowiska : ContextBase
    {
        public List<ParametrBadania> ParametrBadaniaList { get; set; }
        public ParametrBadania ParametrBadania { get; set; }
        public object GetListParametrBadania() { return ParametrBadaniaList; }

        /// <summary>
        /// Starts from all configured parameters and filters them against the parameters of the
        /// position in the context.
        /// </summary>
        public ParamUsunParametrStanowiska(Context cx) : base(cx) {
            Stanowisko stanowisko = (Stanowisko)cx[typeof(Stanowisko)];
            ParametrBadaniaList = JsonParametrBadania.PobierzGrupyConfig(Session);

            foreach (ParametrStanowiska parametrStanowiska in stanowisko.Parametry)
                for (int i = 0; i < ParametrBadaniaList.Count; i++)
                    if (ParametrBadaniaList[i].ID != parametrStanowiska.ParametrBadania.ID)
                    {
                        ParametrBadaniaList.RemoveAt(i);
                        break;
                    }
        }
    }
}
