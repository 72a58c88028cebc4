/*
 * Imports the mappings from a zip uploaded as a named stream instead of from a path on disk. It
 * checks that data and a .zip name were given, clears the temp folder and writes the bytes there
 * as import.zip. It extracts the archive into that same folder, passes the three files to
 * ImportMappingWorker.ImportTempfile in a fixed order and clears the folder again. Unlike the
 * other mapping workers, it does not call the licence check. UploadMappingParams keeps ZipPath in
 * step with the stream's file name.
 */
using System;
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

using Environment = System.Environment;
using File = System.IO.File;
using Path = System.IO.Path;
using BadaniaLekarskieKonfiguracja.JsonModel;
using Newtonsoft.Json;

namespace BadaniaLekarskieKonfiguracja.Workers
{
    public class UploadMappingWorker
    {
        public static object UploadMapping(UploadMappingParams prms, ConfigBadaniaLekarskie configBadaniaLekarskie)
        {
            // Missing data and a stream without a file name both produce the same message box.
            if (prms.ZipData == null || CoreTools.IsNullOrEmpty(prms.ZipData.FileName))
                return new MessageBoxInformation("Import", "Nie wprowadzono dokumentu .zip");

            // ZipPath holds the uploaded stream's file name, copied there by the ZipData setter.
            // The extension check is case-sensitive, so "a.ZIP" is rejected.
            if (Path.GetExtension(prms.ZipPath) != ".zip")
                return new MessageBoxInformation("Import", "Podany dokument produktów ma błędny format. (.zip)");

            Directory.Delete(Tools.TempFolderDirectory, true);
            string TempFilePath = Path.Combine(Tools.TempFolderDirectory, "import.zip");
            // The archive is written into the freshly cleared temp folder and then extracted
            // beside itself, so the mapping files land at the folder root where ImportTempfile
            // reads them.
            File.WriteAllBytes(TempFilePath, prms.ZipData.GetData());
            ZipFile.ExtractToDirectory(TempFilePath, Tools.TempFolderDirectory);


            // The order matches the disk import: parameters, then positions, then sets, each saved
            // before the next one is read.
            ImportMappingWorker.ImportTempfile(configBadaniaLekarskie, ConfigBadaniaLekarskie.ErpRodzajUstawien.ParametryBadania);
            ImportMappingWorker.ImportTempfile(configBadaniaLekarskie, ConfigBadaniaLekarskie.ErpRodzajUstawien.Stanowiska);
            ImportMappingWorker.ImportTempfile(configBadaniaLekarskie, ConfigBadaniaLekarskie.ErpRodzajUstawien.Zestawy);

            Directory.Delete(Tools.TempFolderDirectory, true);
            return new MessageBoxInformation("Import mapowanie", "Poprawnie zaimportowano mapowanie.");
        }
    }

    public class UploadMappingParams : ContextBase
    {
        public UploadMappingParams(Context cx)
            : base(cx)
        {
        }

        private string _ZipPath;
        public string ZipPath
        {
            get
            {
                return _ZipPath;
            }
            set
            {
                _ZipPath = value;
                OnChanged();
            }
        }

        private NamedStream _ZipData = null;
        public NamedStream ZipData
        {
            get
            {
                return _ZipData;
            }
            set
            {
                _ZipData = value;
                // Keeps ZipPath matched to the upload's name, and a null stream clears it. The
                // field is written directly, and neither setter path here raises OnChanged.
                _ZipPath = value?.FileName;
            }
        }
    }
}
