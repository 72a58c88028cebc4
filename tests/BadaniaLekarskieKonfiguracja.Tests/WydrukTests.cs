/*
 * Tests the referral print parameters built from stored factors and positions. The constructor
 * writes five factors and two positions to JSON storage and puts an employee into the context.
 * WydrukParams lists the positions, and ticking a position ticks its factors in their category
 * lists. Printing returns a ReportResult whose template is the RepxPath setting and whose context
 * holds the parameters and the employee. The Host's employee action appears only once CzyWorker is
 * set.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Soneta.Business;
using Soneta.Business.UI;
using Soneta.Kadry;
using BadaniaLekarskieKonfiguracja.Config;
using BadaniaLekarskieKonfiguracja.JsonModel;
using BadaniaLekarskieKonfiguracja.Model;
using BadaniaLekarskieKonfiguracja.Wydruk;
using BadaniaLekarskieKonfiguracja.Wydruk.Models;

namespace BadaniaLekarskieKonfiguracja.Tests
{
    /// <summary>The referral's parameters behind the licence check, and the worker's action.</summary>
    public class WydrukTests : Pomocnicze
    {
        /// <summary>
        /// Context over the test's session, holding a Pracownik so the print sees an employee
        /// record.
        /// </summary>
        readonly Context cx;

        /// <summary>
        /// Factors A (Fizyczne), B (Chemiczne), C (OkreslenieStanowiska), D (Inne), E (Pyły);
        /// position S1 holds A, B, C and S2 holds B, D. The context is an employee record's.
        /// </summary>
        public WydrukTests()
        {
            var sesja = new Session(Folder);
            var typy = new[] { TypParametrBadania.Fizyczne, TypParametrBadania.Chemiczne, TypParametrBadania.OkreslenieStanowiska, TypParametrBadania.Inne, TypParametrBadania.Pyły };
            // IDs 1 to 5 and names A to E follow the type order, so type i gets ID i + 1 and
            // letter 'A' + i.
            var parametry = typy.Select((typ, i) => new ParametrBadania(sesja) { ID = i + 1, Nazwa = ((char)('A' + i)).ToString(), Typ = typ }).ToList();
            JsonParametrBadania.ZapiszGrupyConfig(parametry, sesja);
            // Builds a position from 1-based factor IDs, mapping each ID i to parametry[i - 1].
            Stanowisko Stanowisko(int id, params int[] ids)
            {
                var lista = new ArrayListParametryStanowiska();
                foreach (int i in ids)
                    lista.Add(new ParametrStanowiska(sesja) { ParametrBadania = parametry[i - 1] });
                return new Stanowisko(sesja) { ID = id, Nazwa = "S" + id, Parametry = lista };
            }
            JsonStanowisko.ZapiszGrupyConfig(new List<Stanowisko> { Stanowisko(1, 1, 2, 3), Stanowisko(2, 2, 4) }, sesja);

            cx = new Context(sesja);
            cx.Set(new Pracownik());
        }

        static string Zaznaczone(WydrukParams p)
        {
            // Joins ticked names per category in a fixed order: activities, Fizyczne, Pyły,
            // Chemiczne, Biologiczne, Inne. "|||||" means nothing is ticked.
            string Lista(List<ParametrWydruk> l) => string.Concat(l.Where(x => x.DoUzycia).Select(x => x.Nazwa));
            return string.Join("|", Lista(p.CzynnosciStanowiska), Lista(p.Fizyczne), Lista(p.Pyły), Lista(p.Chemiczne), Lista(p.Biologiczne), Lista(p.Inne));
        }

        [Fact]
        public void ZaznaczenieStanowiskaZaznaczaJegoParametryWKategoriach_OdznaczenieZachowujeWspolne()
        {
            var wydruk = new WydrukParams(cx, true);
            Assert.Equal(new[] { "S1", "S2" }, wydruk.StanowiskaList.Select(s => s.Nazwa));
            Assert.Equal("|||||", Zaznaczone(wydruk));

            wydruk.StanowiskaList[0].DoUzycia = true;
            // S1 (A, B, C) ticks C under activities (OkreslenieStanowiska), A under Fizyczne and B
            // under Chemiczne.
            Assert.Equal("C|A||B||", Zaznaczone(wydruk));

            wydruk.StanowiskaList[1].DoUzycia = true;
            wydruk.StanowiskaList[0].DoUzycia = false;
            // Ticking S2 and then unticking S1 keeps B, which S2 shares, and adds D under Inne. A
            // and C drop out.
            Assert.Equal("|||B||D", Zaznaczone(wydruk));
        }

        [Fact]
        public void WydrukUzywaWzorcaRepxPathZKontekstemParametrowIPracownika()
        {
            var wydruk = new WydrukParams(cx, true);
            var raport = Assert.IsType<ReportResult>(wydruk.Drukuj());
            // With no setting made, the template is the default RepxPath.
            Assert.Equal("XtraReports/Wzorce użytkownika/badania lekarskie.repx.cs", raport.TemplateFileName);
            Assert.Same(wydruk, raport.Context[typeof(WydrukParams)]);
            Assert.Same(cx[typeof(Pracownik)], raport.Context[typeof(Pracownik)]);

            new ConfigOgolneBadaniaLekarskie(cx).RepxPath = "skierowanie.repx";
            // The new path set through another config object shows up in the next print, so
            // RepxPath is read at each print.
            Assert.Equal("skierowanie.repx", ((ReportResult)wydruk.Drukuj()).TemplateFileName);
        }

        [Fact]
        public void AkcjaUkrytaBezCzyWorker_APotemOdmawiaBezLicencji()
        {
            var host = Otworz();
            // Without CzyWorker the employee record offers no action. With it there is exactly
            // one, and it refuses to run without a licence.
            Assert.Empty(host.OpenEmployee());

            host.Settings.CzyWorker = true;
            var akcja = Assert.Single(host.OpenEmployee());
            Assert.Equal("Wydrukuj badania lekarskie", akcja.Caption);
            Assert.Contains("licencji", Assert.IsType<MessageBoxInformation>(akcja.Run()).Text);
        }
    }
}
