/*
 * Holds the input for removing a parameter from a position. The list offered for choice holds only
 * the parameters that the context's position already uses, and ParametrBadania holds the chosen
 * item.
 */
using System.Collections.Generic;
using System.Linq;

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
        /// Starts from all configured parameters and keeps only those on the position in the
        /// context.
        /// </summary>
        public ParamUsunParametrStanowiska(Context cx) : base(cx) {
            Stanowisko stanowisko = (Stanowisko)cx[typeof(Stanowisko)];
            ParametrBadaniaList = JsonParametrBadania.PobierzGrupyConfig(Session);

            // A configured parameter is dropped when its ID matches no ParametrStanowiska on the
            // position. Parametry must be non-null and hold only ParametrStanowiska items for the
            // Cast to succeed. Example: the position uses IDs 2 and 7, so only configured IDs 2
            // and 7 remain.
            ParametrBadaniaList.RemoveAll(p => !stanowisko.Parametry.Cast<ParametrStanowiska>().Any(ps => ps.ParametrBadania.ID == p.ID));
        }
    }
}
