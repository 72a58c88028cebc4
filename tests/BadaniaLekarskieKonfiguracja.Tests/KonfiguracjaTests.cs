/*
 * Tests the factor, position and set lists by driving the example Host. Each test builds records
 * on one Host with New, Add and Commit, then opens a fresh Host over the same data folder to check
 * what was stored. NowyParametr and NoweStanowisko return the host they were given, so calls can
 * nest and commit several records in turn. Both assert that Commit returns null for success;
 * rejected commits throw instead. Rows, Open and SubRows read the grids back, and Nazwy turns rows
 * into their shown text for comparison.
 */
using System;
using Xunit;
using Soneta.Business;
using BadaniaLekarskieKonfiguracja.Config;
using BadaniaLekarskieKonfiguracja.Example;
using BadaniaLekarskieKonfiguracja.Model;
using BadaniaLekarskieKonfiguracja.OknaZParametrami;

namespace BadaniaLekarskieKonfiguracja.Tests
{
    /// <summary>
    /// Factors, positions, sets, the default mapping and the general settings, through the example
    /// host's page, grids and record forms.
    /// </summary>
    public class KonfiguracjaTests : Pomocnicze
    {
        /// <summary>
        /// Creates one factor and commits it at once. Because each commit is separate, a chain of
        /// calls gets IDs 1, 2, 3 in call order.
        /// </summary>
        Host NowyParametr(Host host, string nazwa, TypParametrBadania typ = TypParametrBadania.Fizyczne)
        {
            var parametr = (ParametrBadania)host.New("factors");
            parametr.Nazwa = nazwa;
            parametr.Typ = typ;
            Assert.Null(host.Commit());
            return host;
        }

        /// <summary>
        /// Creates a position and attaches each named factor through Add before committing, so
        /// those factors must already exist. The nested calls elsewhere build the factors first for
        /// that reason.
        /// </summary>
        Host NoweStanowisko(Host host, string nazwa, params string[] parametry)
        {
            ((Stanowisko)host.New("positions")).Nazwa = nazwa;
            foreach (string parametr in parametry)
                host.Add(parametr);
            Assert.Null(host.Commit());
            return host;
        }

        [Fact]
        public void NowyParametrDostajeNastepneIDIZapisujeSie_ZdublowanaNazwaOdrzucona()
        {
            var host = NowyParametr(Otworz(), "HAŁAS");
            var nowy = (ParametrBadania)host.New("factors");
            // A new factor takes the next ID after the saved one (1, so 2) and starts with the
            // name "?" until the caller sets it.
            Assert.Equal((2, "?"), (nowy.ID, nowy.Nazwa));
            nowy.Nazwa = "HAŁAS";
            // A duplicate name makes Commit throw rather than return a message.
            Assert.Equal("Istnieje już parametr z taką nazwą.", Assert.Throws<Exception>(() => host.Commit()).Message);

            // A fresh Host sees only committed data: one row, still with ID 1, so the rejected row
            // was not stored.
            var zapisane = (ParametrBadania)Otworz().Rows("factors")[0];
            Assert.Single(Otworz().Rows("factors"));
            Assert.Equal((1, "HAŁAS"), (zapisane.ID, zapisane.Nazwa));
        }

        [Fact]
        public void NoweStanowiskoZapisujeSie_ZdublowanaNazwaOdrzucona()
        {
            var host = NoweStanowisko(Otworz(), "STOLARZ");
            ((Stanowisko)host.New("positions")).Nazwa = "STOLARZ";
            Assert.Equal("Istnieje już stanowisko z taką nazwą.", Assert.Throws<Exception>(() => host.Commit()).Message);

            // Only the first STOLARZ is stored; the rejected duplicate is not.
            Assert.Equal(new[] { "STOLARZ" }, Nazwy(Otworz().Rows("positions")));
        }

        [Fact]
        public void ParametryStanowiska_DodanieWolnegoIWybranego_BrakWolnych_UsuniecieZapisaneOdRazu()
        {
            var host = NowyParametr(NowyParametr(NowyParametr(Otworz(), "A"), "B"), "C");
            ((Stanowisko)host.New("positions")).Nazwa = "STOLARZ";
            // Add(null) picks the first factor not yet on the position, and Add with a name picks
            // that factor. With A, B and C saved, null gives A, "C" gives C, and the next null
            // skips C and gives B.
            Assert.Equal("A", host.Add(null).ToString());
            Assert.Equal("C", host.Add("C").ToString());
            Assert.Equal("B", host.Add(null).ToString());
            // With all three factors used, Add(null) throws instead of returning a row.
            Assert.Equal("Brakuje wolnych parametrów badania", Assert.Throws<Exception>(() => host.Add(null)).Message);
            Assert.Null(host.Commit());

            host = Otworz();
            host.Open("positions", 1);
            // Rows keep the order they were added in (A, C, B), not name order.
            Assert.Equal(new[] { "A", "C", "B" }, Nazwy(host.SubRows()));
            // Remove counts from 1: in A, C, B, index 2 is C. The removal is stored without a
            // Commit, as the fresh Host below shows.
            host.Remove(2);
            Assert.Equal(new[] { "A", "B" }, Nazwy(new ParamUsunParametrStanowiska(host.FormContext).ParametrBadaniaList.ToArray()));
            host = Otworz();
            host.Open("positions", 1);
            Assert.Equal(new[] { "A", "B" }, Nazwy(host.SubRows()));

            // A position whose factor list was never set gets its first factor too.
            host.PageContext.Set(new ArrayListStanowisko { new Stanowisko(host.Session) { ID = 2, Nazwa = "MURARZ" } });
            host.Open("positions", 1);
            // The new position with no factor list still gets A, the first free factor.
            Assert.Equal("A", host.Add(null).ToString());
        }

        [Fact]
        public void ZestawNowyZapisanyIUsuniety()
        {
            var host = Otworz();
            ((Zestaw)host.New("sets")).Nazwa = "Zestaw A";
            Assert.Null(host.Commit());
            ((Zestaw)host.New("sets")).Nazwa = "Zestaw B";
            Assert.Null(host.Commit());
            Assert.Equal(new[] { "Zestaw A", "Zestaw B" }, Nazwy(Otworz().Rows("sets")));

            host = Otworz();
            // Deleting the first set is stored without a Commit, so a fresh Host lists only Zestaw
            // B.
            host.Delete("sets", 1);
            Assert.Equal(new[] { "Zestaw B" }, Nazwy(Otworz().Rows("sets")));
        }

        [Fact]
        public void StanowiskaZestawu_DodanieWolnegoIWybranego_BrakWolnych_Usuniecie()
        {
            var host = NoweStanowisko(NoweStanowisko(NoweStanowisko(Otworz(), "S1"), "S2"), "S3");
            ((Zestaw)host.New("sets")).Nazwa = "Zestaw";
            // Positions on a set follow the same free-or-named rule: S1, then S3 by name, then S2.
            // Only the error text differs.
            Assert.Equal("S1", host.Add(null).ToString());
            Assert.Equal("S3", host.Add("S3").ToString());
            Assert.Equal("S2", host.Add(null).ToString());
            Assert.Equal("Brakuje wolnych stanowisk", Assert.Throws<Exception>(() => host.Add(null)).Message);
            Assert.Null(host.Commit());

            host = Otworz();
            host.Open("sets", 1);
            // Remove(1) drops S1, the first one added, leaving S3 and S2 in insertion order.
            host.Remove(1);
            host = Otworz();
            host.Open("sets", 1);
            Assert.Equal(new[] { "S3", "S2" }, Nazwy(host.SubRows()));

            // A set whose position list was never set gets its first position too.
            host.PageContext.Set(new ArrayListZestaw { new Zestaw(host.Session) { Nazwa = "Nowy" } });
            host.Open("sets", 1);
            Assert.Equal("S1", host.Add(null).ToString());
        }

        [Fact]
        public void MapowanieDomyslneZastepujeListyIZapisujeJe()
        {
            var host = NoweStanowisko(Otworz(), "STOLARZ");
            // DefaultMapping replaces the lists outright and saves them, so the earlier STOLARZ is
            // gone from a fresh Host.
            host.Page.DefaultMapping();

            host = Otworz();
            Assert.Equal(19, host.Rows("factors").Length);
            Assert.Equal(9, host.Rows("positions").Length);
            Assert.DoesNotContain("STOLARZ", Nazwy(host.Rows("positions")));
            // The second set holds three positions, and the first of them carries 7 factors.
            var zestaw2 = (Zestaw)host.Open("sets", 2);
            Assert.Equal(new[] { "STARSZY PRACOWNIK PRODUKCJI", "OPERATOR MASZYN", "OPERATOR WÓZKÓW WIDŁOWYCH" }, Nazwy(host.SubRows()));
            Assert.Equal(7, ((StanowiskoZestawu)zestaw2.Stanowiska[0]).ParametryCount);
        }

        [Fact]
        public void UstawieniaOgolneWDrzewieKonfiguracji_EnovaConfigCzytaTeSamaMiejscowosc()
        {
            var sesja = new Session(Folder);
            var ustawienia = new ConfigOgolneBadaniaLekarskie(new Context(sesja));
            // Before anything is set, the place is empty, the worker flag is false and the report
            // path has its default.
            Assert.Equal(("", false, "XtraReports/Wzorce użytkownika/badania lekarskie.repx.cs"), (ustawienia.Miejscowosc, ustawienia.CzyWorker, ustawienia.RepxPath));

            ustawienia.Miejscowosc = "Kraków";
            ustawienia.CzyWorker = true;
            ustawienia.RepxPath = "wzorzec.repx";
            // The place is set twice, and only the last value, Gdańsk, is read back. A new
            // ConfigOgolneBadaniaLekarskie and EnovaConfig over the same session both see it.
            ustawienia.Miejscowosc = "Gdańsk";

            var ponownie = new ConfigOgolneBadaniaLekarskie(new Context(sesja));
            Assert.Equal(("Gdańsk", true, "wzorzec.repx"), (ponownie.Miejscowosc, ponownie.CzyWorker, ponownie.RepxPath));
            Assert.Equal("Gdańsk", new EnovaConfig(sesja).Miejscowosc);
        }

        [Fact]
        public void UsuniecieParametruZnikaZeStanowisk_AUsuniecieStanowiskaZZestawow()
        {
            // Factors A and B are created; S1 holds A and B, S2 holds B, and the set holds S1 and
            // S2.
            var host = NoweStanowisko(NoweStanowisko(NowyParametr(NowyParametr(Otworz(), "A"), "B"), "S1", "A", "B"), "S2", "B");
            ((Zestaw)host.New("sets")).Nazwa = "Zestaw";
            host.Add("S1");
            host.Add("S2");
            Assert.Null(host.Commit());

            host = Otworz();
            // Deleting factor 2 (B) and position 1 (S1) carries through. S2 loses B and is left
            // empty, and the set keeps only S2, now the first position.
            host.Delete("factors", 2);
            host.Delete("positions", 1);

            host = Otworz();
            Assert.Equal(new[] { "A" }, Nazwy(host.Rows("factors")));
            Assert.Equal(new[] { "S2" }, Nazwy(host.Rows("positions")));
            host.Open("positions", 1);
            Assert.Empty(host.SubRows());
            host.Open("sets", 1);
            Assert.Equal(new[] { "S2" }, Nazwy(host.SubRows()));
        }

        [Fact]
        public void ZmianaNazwyITypuParametruDocieraDoStanowisk()
        {
            var host = NoweStanowisko(NowyParametr(Otworz(), "A"), "S1", "A");
            var parametr = (ParametrBadania)host.Open("factors", 1);
            parametr.Nazwa = "A2";
            parametr.Typ = TypParametrBadania.Biologiczne;
            // The change is committed on the factor alone. The position's row shows the new name
            // and type on the same host and after reopening.
            Assert.Null(host.Commit());

            host.Open("positions", 1);
            var wiersz = (ParametrStanowiska)host.SubRows()[0];
            Assert.Equal(("A2", TypParametrBadania.Biologiczne), (wiersz.Nazwa, wiersz.Typ));
            host = Otworz();
            host.Open("positions", 1);
            Assert.Equal(new[] { "A2" }, Nazwy(host.SubRows()));
        }
    }
}
