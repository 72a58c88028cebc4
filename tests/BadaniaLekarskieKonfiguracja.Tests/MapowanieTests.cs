/*
 * Round-trips the mapping through zip files. Each test fills the lists with DefaultMapping, then
 * exports or downloads them and imports or uploads into a second folder. Listy compares the two
 * hosts. The workers' Checked methods are called directly and succeed. The same actions through
 * the Host's Export, Import and Download return a licence message instead. Every result is a
 * message box whose Text is compared.
 */
using System.IO;
using System.Linq;
using Xunit;
using Soneta.Business.UI;
using BadaniaLekarskieKonfiguracja.Example;
using BadaniaLekarskieKonfiguracja.Model;
using BadaniaLekarskieKonfiguracja.Workers;

namespace BadaniaLekarskieKonfiguracja.Tests
{
    /// <summary>
    /// Export, import, upload and download of the mapping, behind the licence check, over the
    /// example host's page.
    /// </summary>
    public class MapowanieTests : Pomocnicze
    {
        /// <summary>
        /// A second temporary folder, used as the export target or the second session's data. It is
        /// made through NowyFolder, so Dispose deletes it with the test's own folder.
        /// </summary>
        readonly string inny;

        public MapowanieTests()
        {
            inny = NowyFolder();
        }

        /// <summary>
        /// Opens a desktop or web host and saves the default mapping, so every list is filled
        /// before export.
        /// </summary>
        Host ZapisaneMapowanie(bool web = false)
        {
            Host host = Otworz(web);
            host.Page.DefaultMapping();
            return host;
        }

        /// <summary>
        /// Gives factor names, each position with its factor count and each set with its position
        /// count. Two hosts compare equal only if names and link counts all match.
        /// </summary>
        static string[][] Listy(Host host)
            => new[]
            {
                Nazwy(host.Rows("factors")),
                host.Rows("positions").Cast<Stanowisko>().Select(s => s.Nazwa + ": " + s.ParametryCount).ToArray(),
                host.Rows("sets").Cast<Zestaw>().Select(z => z.Nazwa + ": " + z.StanowiskaCount).ToArray()
            };

        /// <summary>
        /// Fails the test unless the worker returned a MessageBoxInformation; otherwise returns its
        /// text.
        /// </summary>
        static string Tekst(object wynik) => Assert.IsType<MessageBoxInformation>(wynik).Text;

        [Fact]
        public void EksportIImportDoNowejSesjiDajaTeSameListy()
        {
            Host host = ZapisaneMapowanie();
            var eksport = new ExportMappingParams(host.PageContext) { DirectoryPath = inny, FileName = "mapa" };
            Assert.Equal("Utworzono plik", Tekst(ExportMappingWorker.ExportMappingChecked(eksport)));
            // A second export with the same folder and name is refused, because mapa.zip now
            // exists.
            Assert.Equal("Plik o podanej nazwie już istnieje.", Tekst(ExportMappingWorker.ExportMappingChecked(eksport)));

            string folder = NowyFolder();
            Host nowy = new Host(folder, false);
            // The export wrote FileName plus .zip into DirectoryPath, so the import reads mapa.zip
            // from there.
            var import = new ImportMappingParams(nowy.PageContext) { FilePath = Path.Combine(inny, "mapa.zip") };
            Assert.Equal("Poprawnie zaimportowano mapowanie.", Tekst(ImportMappingWorker.ImportMappingChecked(import, nowy.Page)));

            // A third Host over the import folder reads back what the import saved.
            Assert.Equal(Listy(host), Listy(new Host(folder, false)));
        }

        [Fact]
        public void PobranyPlikWgranyDoNowejSesji()
        {
            Host host = ZapisaneMapowanie(true);
            // In web mode the download returns the zip as a NamedStream named Mapowanie.zip, which
            // is passed to the upload unchanged.
            var plik = Assert.IsType<NamedStream>(new DownloadMappingWorker(host.PageContext).DownloadMappingChecked());
            Assert.Equal("Mapowanie.zip", plik.FileName);

            Host nowy = new Host(inny, true);
            var upload = new UploadMappingParams(nowy.PageContext) { ZipData = plik };
            Assert.Equal("Poprawnie zaimportowano mapowanie.", Tekst(UploadMappingWorker.UploadMapping(upload, nowy.Page)));
            Assert.Equal(Listy(host), Listy(new Host(inny, true)));
        }

        [Fact]
        public void KomunikatyBlednychDanych()
        {
            Host host = Otworz();
            var cx = host.PageContext;
            // Each missing or wrong field gets its own message: no file name, no folder, then a
            // folder that does not exist.
            Assert.Equal("Nie podano nazwy pliku.", Tekst(ExportMappingWorker.ExportMappingChecked(new ExportMappingParams(cx) { DirectoryPath = inny })));
            Assert.Equal("Nie podano ścieżki do folderu.", Tekst(ExportMappingWorker.ExportMappingChecked(new ExportMappingParams(cx) { FileName = "mapa" })));
            Assert.Equal("Podany folder nie istnieje.", Tekst(ExportMappingWorker.ExportMappingChecked(new ExportMappingParams(cx) { DirectoryPath = Path.Combine(inny, "brak"), FileName = "mapa" })));

            string txt = Path.Combine(inny, "mapa.txt");
            // The .txt file exists, so only the extension check can reject it.
            File.WriteAllText(txt, "");
            Assert.Equal("Nie podano ścieżki do pliku.", Tekst(ImportMappingWorker.ImportMappingChecked(new ImportMappingParams(cx), host.Page)));
            Assert.Equal("Taki plik nie istnieje.", Tekst(ImportMappingWorker.ImportMappingChecked(new ImportMappingParams(cx) { FilePath = Path.Combine(inny, "brak.zip") }, host.Page)));
            Assert.Equal("Podany plik musi być plikiem z rozszerzeniem '.zip'.", Tekst(ImportMappingWorker.ImportMappingChecked(new ImportMappingParams(cx) { FilePath = txt }, host.Page)));

            // Upload with no data at all, then with a stream whose name ends in .txt.
            Assert.Equal("Nie wprowadzono dokumentu .zip", Tekst(UploadMappingWorker.UploadMapping(new UploadMappingParams(cx), host.Page)));
            var zly = new UploadMappingParams(cx) { ZipData = new NamedStream("mapa.txt", new byte[0]) };
            Assert.Equal("Podany dokument produktów ma błędny format. (.zip)", Tekst(UploadMappingWorker.UploadMapping(zly, host.Page)));
        }

        [Fact]
        public void BezLicencjiEksportImportIPobranieOdmawiajaINieZapisujaPliku()
        {
            Host host = ZapisaneMapowanie();
            Assert.Contains("licencji", Tekst(host.Export(inny, "mapa")));
            Assert.Contains("licencji", Tekst(host.Import(Path.Combine(inny, "mapa.zip"))));

            host = Otworz(true);
            Assert.Contains("licencji", Tekst(host.Download(inny)));
            // The licence refusals left the folder empty: Export wrote no zip and Download saved
            // nothing.
            Assert.Empty(Directory.GetFileSystemEntries(inny));
        }
    }
}
