/*
 * Packs the stored parameter, position and set mapping files into one zip and returns it as a
 * named stream for download. The public entry runs the work only through the licence check. The
 * checked method clears the temp folder, copies each file into a Multi subfolder and zips that
 * subfolder into export.zip in the temp folder. It reads those bytes and deletes the temp folder
 * again in finally, even when a step fails.
 */
using System.IO;
using System.IO.Compression;

using Soneta.Business;
using Soneta.Business.UI;

using BadaniaLekarskieKonfiguracja.Config;
using BadaniaLekarskieKonfiguracja.Wydruk;
using BadaniaLekarskieKonfiguracja.Wydruk.Models;
using BadaniaLekarskieKonfiguracja.Model;
using BadaniaLekarskieKonfiguracja.OknaZParametrami;
using Soneta.Tools;
using Soneta.Kadry;
using Soneta.Business.App;
using BadaniaLekarskieKonfiguracja._licence;

namespace BadaniaLekarskieKonfiguracja.Workers
{
    public class DownloadMappingWorker : ContextBase
    {
        public DownloadMappingWorker(Context cx)
            : base(cx)
        {
        }

        public object DownloadMapping()
        {
            return LicenceAddons.Check(Context, () => DownloadMappingChecked(), true);
        }

        public object DownloadMappingChecked()
        {
            try
            {
                const string newFileName = "Mapowanie.zip";

                // Clears earlier leftovers so the Multi subfolder ends up holding just the three
                // files copied next.
                Directory.Delete(Tools.TempFolderDirectory, true);

                IStorageProvider sp = Session.Login.StorageProvider;
                ExportMappingWorker.CreateTempFile(sp, ConfigBadaniaLekarskie.ErpRodzajUstawien.ParametryBadania, multi: true);
                ExportMappingWorker.CreateTempFile(sp, ConfigBadaniaLekarskie.ErpRodzajUstawien.Stanowiska, multi: true);
                ExportMappingWorker.CreateTempFile(sp, ConfigBadaniaLekarskie.ErpRodzajUstawien.Zestawy, multi: true);

                string finalZipPath = Path.Combine(Tools.TempFolderDirectory, "export.zip");
                // Only the Multi subfolder is zipped, with entries at the archive root, so
                // export.zip, which sits beside that subfolder, is not packed into itself.
                ZipFile.CreateFromDirectory(Path.Combine(Tools.TempFolderDirectory, "Multi"), finalZipPath, CompressionLevel.Optimal, false);

                // The bytes are read into memory here because the finally block deletes the file
                // right after.
                return new NamedStream(newFileName, File.ReadAllBytes(finalZipPath));
            }
            finally
            {
                Directory.Delete(Tools.TempFolderDirectory, true);
            }
        }
    }
}
