/*
 * Writes the parameter, position and set mapping files from storage into a zip placed at a chosen
 * folder and file name. ExportMapping runs the work through the licence check. The checked method
 * validates the input and returns a message box instead of throwing. It then clears the temp
 * folder, copies the three files into it with CreateTempFile, zips the folder and deletes it. The
 * download worker also calls CreateTempFile, with its Multi option. ExportMappingParams holds the
 * dialog's folder and name and signals each edit.
 */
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
using Soneta.Tools;
using Soneta.Kadry;
using BadaniaLekarskieKonfiguracja._licence;

namespace BadaniaLekarskieKonfiguracja.Workers
{
    public class ExportMappingWorker
    {
        public static object ExportMapping(ExportMappingParams prms)
        {
            return LicenceAddons.Check(prms.Context, () => ExportMappingChecked(prms), true);
        }

        public static object ExportMappingChecked(ExportMappingParams prms)
        {
            // Each check returns an error box and stops before any folder is touched, and the
            // first failing check decides which message is shown.
            if (CoreTools.IsNullOrEmpty(prms.FileName))
                return new MessageBoxInformation("Błąd", "Nie podano nazwy pliku.");

            if (CoreTools.IsNullOrEmpty(prms.DirectoryPath))
                return new MessageBoxInformation("Błąd", "Nie podano ścieżki do folderu.");

            if (!Directory.Exists(prms.DirectoryPath))
                return new MessageBoxInformation("Błąd", "Podany folder nie istnieje.");

            // The ".zip" extension is added to the entered name, so "mapa" is checked and written
            // as "mapa.zip". An existing file of that name stops the export.
            if (File.Exists(Path.Combine(prms.DirectoryPath, prms.FileName + ".zip")))
                return new MessageBoxInformation("Błąd", "Plik o podanej nazwie już istnieje.");

            // Empties the temp folder so that only the three files copied next end up in the
            // archive.
            Directory.Delete(Tools.TempFolderDirectory, true);

            IStorageProvider sp = prms.Session.Login.StorageProvider;
            CreateTempFile(sp, ConfigBadaniaLekarskie.ErpRodzajUstawien.ParametryBadania);
            CreateTempFile(sp, ConfigBadaniaLekarskie.ErpRodzajUstawien.Stanowiska);
            CreateTempFile(sp, ConfigBadaniaLekarskie.ErpRodzajUstawien.Zestawy);

            string finalZipPath = Path.Combine(prms.DirectoryPath, prms.FileName + ".zip");
            
            // Here the whole temp folder is zipped with entries at the root, because
            // CreateTempFile without multi writes straight into it. The import side reads files
            // from that same root.
            ZipFile.CreateFromDirectory(Tools.TempFolderDirectory, finalZipPath, CompressionLevel.Optimal, false);

            Directory.Delete(Tools.TempFolderDirectory, true);

            return new MessageBoxInformation("Eksportuj mapowanie", "Utworzono plik");
        }

        /// <summary>
        /// Reads the storage file for the given kind fully as text and writes it under the same
        /// file name in the temp folder. With multi set, it writes into the Multi subfolder instead
        /// and creates that subfolder first.
        /// </summary>
        public static void CreateTempFile(IStorageProvider storage, ConfigBadaniaLekarskie.ErpRodzajUstawien rodzaj, bool multi = false)
        {
            string text;
            using (StreamReader sr = new StreamReader(storage.GetStreamReader(Tools.GetSciezkaDoPliku(rodzaj))))
            {
                text = sr.ReadToEnd();
            }
            if (multi)
                Directory.CreateDirectory(Path.Combine(Tools.TempFolderDirectory, "Multi"));

            // Only the file name of the storage path is kept. Example: a storage path ending in
            // "x.json" gives temp/Multi/x.json with multi and temp/x.json without.
            string TempFilePath = multi ?
                Path.Combine(Tools.TempFolderDirectory, "Multi", Path.GetFileName(Tools.GetSciezkaDoPliku(rodzaj))) :
                Path.Combine(Tools.TempFolderDirectory, Path.GetFileName(Tools.GetSciezkaDoPliku(rodzaj)));

            File.WriteAllText(TempFilePath, text);
        }
    }

    public class ExportMappingParams : ContextBase
    {
        public ExportMappingParams(Context cx)
            : base(cx)
        {
        }

        /// <summary>
        /// Starts empty, so until a folder is entered the first folder check returns its error box.
        /// </summary>
        private string _DirectoryPath = "";
        public string DirectoryPath
        {
            get
            {
                return _DirectoryPath;
            }
            set
            {
                _DirectoryPath = value;
                // Each edit raises OnChanged so the dialog refreshes its state.
                OnChanged();
            }
        }

        private string _FileName = "";
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
                OnChanged();
            }
        }
    }
}
