/*
 * Restores the parameter, position and set mappings from a zip file on disk. ImportMapping runs
 * the work through the licence check. The checked method validates the path and returns a message
 * box instead of throwing. It then clears the temp folder, extracts the zip there, imports the
 * three files in a fixed order and clears the folder again. ImportTempfile deserializes one JSON
 * file and converts its items with the config's session. It puts the list into the config's
 * context and calls the matching save. The upload worker reuses ImportTempfile.
 * ImportMappingParams holds the chosen path.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

using Soneta.Business;
using Soneta.Business.App;
using Soneta.Business.UI;

using BadaniaLekarskieKonfiguracja.Config;
using BadaniaLekarskieKonfiguracja.Wydruk;
using BadaniaLekarskieKonfiguracja.Wydruk.Models;
using BadaniaLekarskieKonfiguracja.Model;
using BadaniaLekarskieKonfiguracja.OknaZParametrami;
using BadaniaLekarskieKonfiguracja.JsonModel;
using Newtonsoft.Json;
using Soneta.Tools;
using Soneta.Kadry;
using BadaniaLekarskieKonfiguracja._licence;

namespace BadaniaLekarskieKonfiguracja.Workers
{
    public class ImportMappingWorker
    {
        public static object ImportMapping(ImportMappingParams prms, ConfigBadaniaLekarskie configBadaniaLekarskie)
        {
            return LicenceAddons.Check(prms.Context, () => ImportMappingChecked(prms, configBadaniaLekarskie), true);
        }

        public static object ImportMappingChecked(ImportMappingParams prms, ConfigBadaniaLekarskie configBadaniaLekarskie)
        {
            // The checks run in order and each returns an error box without touching the temp
            // folder.
            if (CoreTools.IsNullOrEmpty(prms.FilePath))
                return new MessageBoxInformation("Błąd", "Nie podano ścieżki do pliku.");

            if (!File.Exists(prms.FilePath))
                return new MessageBoxInformation("Błąd", "Taki plik nie istnieje.");

            // The comparison is exact and case-sensitive, so "mapa.ZIP" is rejected while
            // "mapa.zip" passes.
            if (Path.GetExtension(prms.FilePath) != ".zip")
                return new MessageBoxInformation("Błąd", "Podany plik musi być plikiem z rozszerzeniem '.zip'.");

            // Emptying the folder first stops extraction from meeting existing files and keeps
            // files from an earlier run out of the import.
            Directory.Delete(Tools.TempFolderDirectory, true);
            // The mapping files are expected at the archive root, which is the layout the export
            // produces, because ImportTempfile looks for them directly in the temp folder.
            ZipFile.ExtractToDirectory(prms.FilePath, Tools.TempFolderDirectory);

            // Imports run in the order parameters, positions, sets, and each one saves before the
            // next starts. A file missing from the archive raises an exception in its call after
            // the earlier kinds were already saved.
            ImportTempfile(configBadaniaLekarskie, ConfigBadaniaLekarskie.ErpRodzajUstawien.ParametryBadania);
            ImportTempfile(configBadaniaLekarskie, ConfigBadaniaLekarskie.ErpRodzajUstawien.Stanowiska);
            ImportTempfile(configBadaniaLekarskie, ConfigBadaniaLekarskie.ErpRodzajUstawien.Zestawy);

            Directory.Delete(Tools.TempFolderDirectory, true);

            return new MessageBoxInformation("Import mapowanie", "Poprawnie zaimportowano mapowanie.");
        }

        public static void ImportTempfile(ConfigBadaniaLekarskie configBadaniaLekarskie, ConfigBadaniaLekarskie.ErpRodzajUstawien rodzaj)
        {
            // The file name is taken from the storage path for the kind, so the entry in the zip
            // must carry exactly that name.
            string TempFilePath = Path.Combine(Tools.TempFolderDirectory, Path.GetFileName(Tools.GetSciezkaDoPliku(rodzaj)));
            string stringJson = File.ReadAllText(TempFilePath);

            // Each branch follows the same steps: deserialize into the JSON model list, convert
            // with the config's session, copy into a new list of the matching ArrayList type, set
            // it in the context, then save. A kind outside these three cases reads the file and
            // does nothing else.
            switch (rodzaj)
            {
                case ConfigBadaniaLekarskie.ErpRodzajUstawien.ParametryBadania:
                    ArrayListParametrBadania lista = new ArrayListParametrBadania();
                    var jsonParametrBadaniaList = JsonConvert.DeserializeObject<List<JsonParametrBadania>>(stringJson);

                    foreach (var item in JsonParametrBadania.CastToMapowanieParametrBadania(jsonParametrBadaniaList, configBadaniaLekarskie.Session))
                    {
                        lista.Add(item);
                    }
                    // The new list replaces the parameter list in the config's context before the
                    // save is called, and that save takes no list argument.
                    configBadaniaLekarskie.Context.Set(lista);
                    configBadaniaLekarskie.ZapiszXMLParametryBadania();
                    break;

                case ConfigBadaniaLekarskie.ErpRodzajUstawien.Stanowiska:
                    ArrayListStanowisko listaStanowiska = new ArrayListStanowisko();
                    var jsonStanowiskoList = JsonConvert.DeserializeObject<List<JsonStanowisko>>(stringJson);

                    foreach (var item in JsonStanowisko.CastToMapowanieStanowisko(jsonStanowiskoList, configBadaniaLekarskie.Session))
                    {
                        listaStanowiska.Add(item);
                    }
                    // Positions are set and saved after the parameters were already replaced.
                    configBadaniaLekarskie.Context.Set(listaStanowiska);
                    configBadaniaLekarskie.ZapiszXMLStanowiska();
                    break;

                case ConfigBadaniaLekarskie.ErpRodzajUstawien.Zestawy:
                    ArrayListZestaw listaZestawy = new ArrayListZestaw();
                    var jsonZestawList = JsonConvert.DeserializeObject<List<JsonZestaw>>(stringJson);

                    foreach (var item in JsonZestaw.CastToMapowanieZestaw(jsonZestawList, configBadaniaLekarskie.Session))
                    {
                        listaZestawy.Add(item);
                    }
                    configBadaniaLekarskie.Context.Set(listaZestawy);
                    configBadaniaLekarskie.ZapiszXMLZestawy();
                    break;
            }
        }
    }

    public class ImportMappingParams : ContextBase
    {
        public ImportMappingParams(Context cx)
            : base(cx)
        {
        }

        /// <summary>
        /// Starts empty, so an unset path fails the first check with an error box.
        /// </summary>
        private string _FilePath = "";
        public string FilePath
        {
            get
            {
                return _FilePath;
            }
            set
            {
                _FilePath = value;
                OnChanged();
            }
        }
    }
}
