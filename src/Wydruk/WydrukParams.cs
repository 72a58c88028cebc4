using System.Collections.Generic;

using Soneta.Business;
using Soneta.Business.UI;

using BadaniaLekarskieKonfiguracja.Config;
using BadaniaLekarskieKonfiguracja.JsonModel;
using BadaniaLekarskieKonfiguracja.Model;
using BadaniaLekarskieKonfiguracja.Wydruk.Models;

namespace BadaniaLekarskieKonfiguracja.Wydruk
{
    /// <summary>
    /// Parameters of an employee's referral: the positions to tick and the exam parameters by
    /// category, marked from the ticked positions.
    /// </summary>
    public class WydrukParams : ContextBase
    {
        /// <summary>
        /// With wczytaj set, the lists are filled from the stored configuration: one entry per
        /// position, and each parameter in the list of its type.
        /// </summary>
        public WydrukParams(Context cx, bool wczytaj)
            : base(cx)
        {
            if (!wczytaj)
                return;

            foreach (ParametrBadania parametr in JsonParametrBadania.PobierzGrupyConfig(Session))
                ListaParametrow(parametr.Typ).Add(new ParametrWydruk(cx, parametr));

            foreach (Stanowisko stanowisko in JsonStanowisko.PobierzGrupyConfig(Session))
                StanowiskaList.Add(new StanowiskoWydruk(cx, stanowisko, this));
        }

        public List<StanowiskoWydruk> StanowiskaList { get; } = new List<StanowiskoWydruk>();

        public List<ParametrWydruk> CzynnosciStanowiska { get; } = new List<ParametrWydruk>();
        public List<ParametrWydruk> Fizyczne { get; } = new List<ParametrWydruk>();
        public List<ParametrWydruk> Pyły { get; } = new List<ParametrWydruk>();
        public List<ParametrWydruk> Chemiczne { get; } = new List<ParametrWydruk>();
        public List<ParametrWydruk> Biologiczne { get; } = new List<ParametrWydruk>();
        public List<ParametrWydruk> Inne { get; } = new List<ParametrWydruk>();

        public RodzajBadania RodzajBadania { get; set; }

        public string Miejscowosc => new EnovaConfig(Session).Miejscowosc;

        /// <summary>
        /// The report on the RepxPath template, with a context that holds these parameters beside
        /// the employee record.
        /// </summary>
        public object Drukuj()
        {
            Context cx = Context.CreateChild();
            cx.Set(this);
            return new ReportResult
            {
                TemplateFileName = new ConfigOgolneBadaniaLekarskie(Context).RepxPath,
                Context = cx
            };
        }

        List<ParametrWydruk> ListaParametrow(TypParametrBadania typ)
        {
            switch (typ)
            {
                case TypParametrBadania.OkreslenieStanowiska: return CzynnosciStanowiska;
                case TypParametrBadania.Fizyczne: return Fizyczne;
                case TypParametrBadania.Pyły: return Pyły;
                case TypParametrBadania.Chemiczne: return Chemiczne;
                case TypParametrBadania.Biologiczne: return Biologiczne;
                default: return Inne;
            }
        }
    }
}
