using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Soneta.Business;
using Soneta.Business.App;
using BadaniaLekarskieKonfiguracja.Config;

namespace BadaniaLekarskieKonfiguracja
{
    /// <summary>
    /// Settings files in the host storage (one JSON file per kind of settings) and the temp folder
    /// that the mapping workers build and unpack archives in.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// A fixed folder, created on every read, because the workers delete it and then write into
        /// it.
        /// </summary>
        public static string TempFolderDirectory
        {
            get
            {
                string folder = Path.Combine(Path.GetTempPath(), "BadaniaLekarskieKonfiguracja");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static string GetSciezkaDoPliku(ConfigBadaniaLekarskie.ErpRodzajUstawien rodzaj)
            => Path.Combine("BadaniaLekarskieKonfiguracja", rodzaj + ".json");

        /// <summary>
        /// A kind of settings never saved reads as an empty JSON list.
        /// </summary>
        public static string PobierzJSON(Session session, ConfigBadaniaLekarskie.ErpRodzajUstawien rodzaj)
        {
            IStorageProvider sp = session.Login.StorageProvider;
            string sciezka = GetSciezkaDoPliku(rodzaj);
            if (!sp.FileExists(sciezka))
                return "[]";

            using (StreamReader sr = new StreamReader(sp.GetStreamReader(sciezka)))
                return sr.ReadToEnd();
        }

        /// <summary>
        /// Returns false when the write fails.
        /// </summary>
        public static bool ZapiszJSON(Session session, string json, ConfigBadaniaLekarskie.ErpRodzajUstawien rodzaj)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(session.Login.StorageProvider.GetStreamWriter(GetSciezkaDoPliku(rodzaj))))
                    sw.Write(json);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string SerializeJSON(object obj) => JsonConvert.SerializeObject(obj);

        public static List<T> DeserializerJSON<T>(string json) => JsonConvert.DeserializeObject<List<T>>(json) ?? new List<T>();
    }
}
