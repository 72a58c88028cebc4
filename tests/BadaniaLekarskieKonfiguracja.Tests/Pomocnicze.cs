using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using BadaniaLekarskieKonfiguracja.Example;

// The mapping workers share one temp folder, and the host's web mode is one flag.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BadaniaLekarskieKonfiguracja.Tests
{
    public abstract class Pomocnicze : IDisposable
    {
        readonly List<string> foldery = new List<string>();

        protected Pomocnicze()
        {
            Folder = NowyFolder();
        }

        /// <summary>The data folder of the test's session.</summary>
        protected string Folder { get; }

        protected string NowyFolder()
        {
            foldery.Add(Directory.CreateTempSubdirectory("badania-test").FullName);
            return foldery[^1];
        }

        /// <summary>The page as the example host opens it over the test's data folder.</summary>
        protected Host Otworz(bool web = false) => new Host(Folder, web);

        /// <summary>A column of a grid, as the host shows it.</summary>
        protected static string[] Nazwy(object[] wiersze) => wiersze.Select(w => w.ToString()).ToArray();

        public void Dispose() => foldery.ForEach(folder => Directory.Delete(folder, true));
    }
}
