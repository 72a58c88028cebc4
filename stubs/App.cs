// Stand-in of the host SDK (Soneta.Business.App), not the real one: only the members that the
// add-on, the example host and the tests call.
using System.IO;

namespace Soneta.Business.App
{
    public class BusApplication
    {
        public static BusApplication Instance { get; } = new BusApplication();

        /// <summary>True in the web mode.</summary>
        public bool Is365 { get; set; }
    }

    public class Login
    {
        internal Login(string folder)
        {
            StorageProvider = new FolderStorageProvider(folder);
        }

        public IStorageProvider StorageProvider { get; }

        /// <summary>The host's licence answer for an add-on. This stand-in has no licences: always no.</summary>
        public bool HasAddOnLicence(string addOnName) => false;
    }

    public interface IStorageProvider
    {
        Stream GetStreamReader(string path);
        Stream GetStreamWriter(string path);
        bool FileExists(string path);
    }

    /// <summary>The host storage as files under the session's data folder.</summary>
    class FolderStorageProvider : IStorageProvider
    {
        readonly string folder;

        public FolderStorageProvider(string folder)
        {
            this.folder = folder;
        }

        public Stream GetStreamReader(string path) => File.OpenRead(Path.Combine(folder, path));

        public Stream GetStreamWriter(string path)
        {
            string fullPath = Path.Combine(folder, path);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            return File.Create(fullPath);
        }

        public bool FileExists(string path) => File.Exists(Path.Combine(folder, path));
    }
}
