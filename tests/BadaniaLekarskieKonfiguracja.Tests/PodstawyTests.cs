/*
 * Tests the JSON storage of factors in the session's data folder and the licence check. Each read
 * uses a new Session over the same folder, so results come from storage.
 */
using System.Collections.Generic;
using Xunit;
using Soneta.Business;
using Soneta.Business.UI;
using BadaniaLekarskieKonfiguracja._licence;
using BadaniaLekarskieKonfiguracja.JsonModel;
using BadaniaLekarskieKonfiguracja.Model;

namespace BadaniaLekarskieKonfiguracja.Tests
{
    public class PodstawyTests : Pomocnicze
    {
        [Fact]
        public void ZapisaneParametryWracajaZMagazynu_ANigdyNieZapisanyRodzajJestPusty()
        {
            var zapis = new List<ParametrBadania>
            {
                new ParametrBadania { ID = 4, Nazwa = "HAŁAS", Typ = TypParametrBadania.Fizyczne },
                new ParametrBadania { ID = 7, Nazwa = "AMONIAK", Typ = TypParametrBadania.Chemiczne }
            };
            // Saving returns "Zapisano", and reading gives both factors back in saved order with
            // ID, name and type.
            Assert.Equal("Zapisano", JsonParametrBadania.ZapiszGrupyConfig(zapis, new Session(Folder)));

            var sesja = new Session(Folder);
            List<ParametrBadania> odczyt = JsonParametrBadania.PobierzGrupyConfig(sesja);
            Assert.Equal(2, odczyt.Count);
            Assert.Equal((7, "AMONIAK", TypParametrBadania.Chemiczne), (odczyt[1].ID, odczyt[1].Nazwa, odczyt[1].Typ));
            // Positions were never saved, so their reader returns an empty list.
            Assert.Empty(JsonStanowisko.PobierzGrupyConfig(sesja));
        }

        [Fact]
        public void LicencjaOdmawiaBezUruchomieniaFunkcji()
        {
            var cx = new Context(new Session(Folder));
            bool uruchomiona = false;

            // With the flag true the check returns a licence message; with false it returns null.
            // The action never runs in either case.
            var komunikat = Assert.IsType<MessageBoxInformation>(LicenceAddons.Check(cx, () => uruchomiona = true, true));
            Assert.Contains("licencji", komunikat.Text);
            Assert.Null(LicenceAddons.Check(cx, () => uruchomiona = true, false));
            Assert.False(uruchomiona);
        }
    }
}
