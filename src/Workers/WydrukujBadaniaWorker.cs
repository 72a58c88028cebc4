/*
 * Adds a print action for medical examinations to employee records, registered for Pracownik
 * through the assembly Worker attribute. The action runs behind the licence check and returns new
 * print parameters built for the current context. Visibility follows a flag read from the general
 * configuration.
 */
using System;
using System.IO.Compression;

using Soneta.Business;
using Soneta.Business.App;
using Soneta.Business.UI;

using BadaniaLekarskieKonfiguracja.Config;
using BadaniaLekarskieKonfiguracja.Wydruk;
using BadaniaLekarskieKonfiguracja.Wydruk.Models;
using BadaniaLekarskieKonfiguracja.Model;
using BadaniaLekarskieKonfiguracja.OknaZParametrami;
using Soneta.Kadry;
using BadaniaLekarskieKonfiguracja;
using BadaniaLekarskieKonfiguracja._licence;

[assembly: Worker(typeof(BadaniaLekarskieKonfiguracja.Workers.WydrukujBadaniaWorker), typeof(Pracownik))]

namespace BadaniaLekarskieKonfiguracja.Workers
{
    public class WydrukujBadaniaWorker : ContextBase
    {
        public WydrukujBadaniaWorker(Context cx)
            : base(cx)
        {
        }

        public bool IsVisibleWorkerWydrukuj()
        {
            // A new configuration object is built on each call, so the current flag value is read
            // every time.
            return new ConfigOgolneBadaniaLekarskie(Context).CzyWorker;
        }

        [ActionAttribute("Wydrukuj badania lekarskie", Mode = ActionMode.SingleSession | ActionMode.ConfirmSave | ActionMode.Progress, Icon = ActionIcon.Print, Target = ActionTarget.Record)]
        public object WorkerWydrukuj()
        {
            return LicenceAddons.Check(Context, () => new WydrukParams(Context, true), true);
        }
    }
}
