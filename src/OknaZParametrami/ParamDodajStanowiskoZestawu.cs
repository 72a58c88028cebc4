/*
 * Holds the input for adding a position to a set. StanowiskoList holds every configured position
 * read for the session, with nothing filtered out, and Stanowisko holds the selection. Unlike the
 * parameter dialogs, no entry already in use is removed.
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
    class ParamDodajStanowiskoZestawu : ContextBase
    {
        public List<Stanowisko> StanowiskoList { get; set; }
        public Stanowisko Stanowisko { get; set; }
        public object GetListStanowisko() { return StanowiskoList; }

        public ParamDodajStanowiskoZestawu(Context cx) : base(cx) {
            StanowiskoList = JsonStanowisko.PobierzGrupyConfig(Session);
        }
    }
}
