// Example host: plays the host program's part for the add-on over the stand-in of the host SDK
// (stubs/), not the real host. It opens the configuration pages, fires their grids' events, opens
// a row in a record form with its own child context, commits it, and runs the page buttons and
// the actions of the workers registered for an employee record.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Soneta.Business;
using Soneta.Business.App;
using Soneta.Business.UI;
using Soneta.Kadry;
using BadaniaLekarskieKonfiguracja.Config;
using BadaniaLekarskieKonfiguracja.Model;

namespace BadaniaLekarskieKonfiguracja.Example
{
    public class Host
    {
        public Host(string dataFolder, bool web)
        {
            BusApplication.Instance.Is365 = web;
            Session = new Session(dataFolder);
            PageContext = new Context(Session);
            Page = new ConfigBadaniaLekarskie(PageContext);
            // One page: its three grids are initialised in the same context.
            foreach (string grid in new[] { "factors", "positions", "sets" })
                Grid(grid).OnInitContext(PageContext);
            Settings = new ConfigOgolneBadaniaLekarskie(new Context(Session));
        }

        public Session Session { get; }
        public Context PageContext { get; }
        public ConfigBadaniaLekarskie Page { get; }
        public ConfigOgolneBadaniaLekarskie Settings { get; }

        /// <summary>The row in the open record form, and the form's child context.</summary>
        public object FormRow { get; private set; }
        public Context FormContext { get; private set; }

        public ViewInfo Grid(string name)
        {
            switch (name)
            {
                case "factors": return Page.CustomListParametryBadania;
                case "positions": return Page.CustomListStanowiska;
                case "sets": return Page.CustomListZestawy;
                default: throw new ArgumentException("Unknown grid: " + name);
            }
        }

        public object[] Rows(string grid) => (object[])Grid(grid).OnCreateView(PageContext);

        /// <summary>New adds a row and opens it in a record form.</summary>
        public object New(string grid)
        {
            OpenForm(Grid(grid).OnAction(PageContext, ActionEventArgs.Actions.New, null));
            return FormRow;
        }

        public void Delete(string grid, int row) => Grid(grid).OnAction(PageContext, ActionEventArgs.Actions.Delete, Rows(grid)[row - 1]);

        public object Open(string grid, int row)
        {
            OpenForm(Rows(grid)[row - 1]);
            return FormRow;
        }

        void OpenForm(object row)
        {
            FormRow = row;
            FormContext = PageContext.CreateChild();
            FormContext.Set(row);
            SubGrid?.OnInitContext(FormContext);
        }

        /// <summary>The grid inside the form of a position or of a set.</summary>
        ViewInfo SubGrid => FormRow is Stanowisko stanowisko ? stanowisko.CustomListParametryStanowiska
            : FormRow is Zestaw zestaw ? zestaw.CustomListStanowiskaZestawu : null;

        ViewInfo OpenSubGrid => SubGrid ?? throw new InvalidOperationException("No position or set form is open.");

        public object[] SubRows() => (object[])OpenSubGrid.OnCreateView(FormContext);

        /// <summary>
        /// Adds a row to the form's grid; a choice picks the value of the row's field X from the
        /// row's GetListX, by its text.
        /// </summary>
        public object Add(string choice)
        {
            object row = OpenSubGrid.OnAction(FormContext, ActionEventArgs.Actions.Add, null);
            if (!string.IsNullOrEmpty(choice))
                foreach (PropertyInfo field in row.GetType().GetProperties())
                {
                    MethodInfo getList = row.GetType().GetMethod("GetList" + field.Name);
                    if (getList == null)
                        continue;
                    object value = ((IEnumerable)getList.Invoke(row, null)).Cast<object>().FirstOrDefault(o => o.ToString() == choice)
                        ?? throw new InvalidOperationException("Not on the list: " + choice);
                    field.SetValue(row, value);
                }
            return row;
        }

        public void Remove(int row) => OpenSubGrid.OnAction(FormContext, ActionEventArgs.Actions.Delete, SubRows()[row - 1]);

        /// <summary>Accepts the form; if OnCommitting throws, the form stays open.</summary>
        public object Commit()
        {
            ICommittable row = FormRow as ICommittable ?? throw new InvalidOperationException("No form is open.");
            object result = row.OnCommitting(FormContext);
            row.OnCommitted(FormContext);
            FormRow = null;
            FormContext = null;
            return result;
        }

        public static void SetField(object target, string name, string value)
        {
            PropertyInfo field = target.GetType().GetProperty(name) ?? throw new ArgumentException("Unknown field: " + name);
            field.SetValue(target, field.PropertyType.IsEnum ? Enum.Parse(field.PropertyType, value) : Convert.ChangeType(value, field.PropertyType));
        }

        #region Page buttons
        /// <summary>
        /// A query button: the host makes the parameters object on the page's context, fills it in
        /// and hands it back.
        /// </summary>
        object Query(object query, Action<object> fill)
        {
            var info = (QueryContextInformation)query;
            object prms = Activator.CreateInstance(info.ParamsType, PageContext);
            fill(prms);
            return info.Accept(prms);
        }

        public object Export(string folder, string name)
        {
            if (!Page.IsVisibleDesktop) return NotInThisMode;
            return Query(Page.ExportMapping(), prms => { SetField(prms, "DirectoryPath", folder); SetField(prms, "FileName", name); });
        }

        public object Import(string path)
        {
            if (!Page.IsVisibleDesktop) return NotInThisMode;
            return Query(Page.ImportMapping(), prms => SetField(prms, "FilePath", path));
        }

        /// <summary>Reads the file into a NamedStream, as a browser upload does; no path sends no file.</summary>
        public object Upload(string path)
        {
            if (!Page.IsVisibleMulti) return NotInThisMode;
            return Query(Page.UploadMapping(), prms =>
            {
                if (!string.IsNullOrEmpty(path))
                    prms.GetType().GetProperty("ZipData").SetValue(prms, new NamedStream(Path.GetFileName(path), File.ReadAllBytes(path)));
            });
        }

        /// <summary>Writes a returned file into the folder, as a browser download does.</summary>
        public object Download(string folder)
        {
            if (!Page.IsVisibleMulti) return NotInThisMode;
            object result = Page.DownloadMapping();
            if (result is NamedStream file)
            {
                File.WriteAllBytes(Path.Combine(folder, file.FileName), file.GetData());
                return "Pobrano " + file.FileName;
            }
            return result;
        }

        const string NotInThisMode = "This button is not shown in this mode.";
        #endregion

        #region Employee record
        /// <summary>
        /// Opens an employee record: the actions of the workers registered for it, whose IsVisible
        /// method, where there is one, says true.
        /// </summary>
        public List<(string Caption, Func<object> Run)> OpenEmployee()
        {
            var cx = new Context(Session);
            cx.Set(new Pracownik());
            var actions = new List<(string, Func<object>)>();
            foreach (WorkerAttribute worker in typeof(ConfigBadaniaLekarskie).Assembly.GetCustomAttributes<WorkerAttribute>())
            {
                if (worker.DataType != typeof(Pracownik))
                    continue;
                object instance = Activator.CreateInstance(worker.WorkerType, cx);
                foreach (MethodInfo method in worker.WorkerType.GetMethods())
                {
                    ActionAttribute action = method.GetCustomAttribute<ActionAttribute>();
                    MethodInfo isVisible = worker.WorkerType.GetMethod("IsVisible" + method.Name);
                    if (action != null && (isVisible == null || (bool)isVisible.Invoke(instance, null)))
                        actions.Add((action.Caption, () => method.Invoke(instance, null)));
                }
            }
            return actions;
        }
        #endregion
    }
}
