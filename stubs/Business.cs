// Stand-in of the host SDK (Soneta.Business), not the real one: only the members that the add-on,
// the example host and the tests call, doing the host's work in the plainest way.
using System;
using System.Collections.Generic;
using Soneta.Business.App;
using Soneta.Config;

namespace Soneta.Business
{
    /// <summary>
    /// A session over a data folder: its storage provider reads and writes files under the folder,
    /// and the company configuration tree lives in the session's memory.
    /// </summary>
    public class Session
    {
        public Session(string folder)
        {
            Login = new Login(folder);
        }

        public Login Login { get; }

        internal CfgNode CfgRoot { get; } = new CfgNode();

        /// <summary>No view listens to the stand-in's session.</summary>
        public void InvokeChanged() { }

        public ITransaction Logout(bool editMode) => new Transaction();

        class Transaction : ITransaction
        {
            public void CommitUI() { }
            public void Dispose() { }
        }
    }

    public interface ITransaction : IDisposable
    {
        void CommitUI();
    }

    /// <summary>
    /// Keeps one value per type. A child context (a record form's) stores its own values and still
    /// sees those of the context it was made from.
    /// </summary>
    public class Context
    {
        readonly Dictionary<Type, object> values = new Dictionary<Type, object>();
        readonly Context parent;

        public Context(Session session)
        {
            Session = session;
        }

        Context(Context parent) : this(parent.Session)
        {
            this.parent = parent;
        }

        public Session Session { get; }

        public Context CreateChild() => new Context(this);

        public bool Contains(Type type) => values.ContainsKey(type) || (parent != null && parent.Contains(type));

        public object this[Type type]
        {
            get
            {
                if (values.TryGetValue(type, out object value))
                    return value;
                if (parent == null)
                    throw new KeyNotFoundException("Brak w kontekście: " + type.FullName);
                return parent[type];
            }
        }

        public void Set(object value) => values[value.GetType()] = value;
    }

    public class ContextBase
    {
        public ContextBase(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Session Session => Context.Session;

        /// <summary>No view listens in the stand-in.</summary>
        protected void OnChanged() { }
    }

    public interface ISessionable
    {
        Session Session { get; }
    }

    public interface ICommittable
    {
        object OnCommitting(Context cx);
        object OnCommitted(Context cx);
    }

    public delegate void ContextEventHandler(object sender, ContextEventArgs args);
    public delegate void CreateViewEventHandler(object sender, CreateViewEventArgs args);

    public class ContextEventArgs : EventArgs
    {
        public ContextEventArgs(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
    }

    public class CreateViewEventArgs : ContextEventArgs
    {
        public CreateViewEventArgs(Context context) : base(context) { }

        public object DataSource { get; set; }
    }

    public class ActionEventArgs : ContextEventArgs
    {
        public enum Actions { New, Add, Delete }

        public ActionEventArgs(Context context, Actions action, object focusedData) : base(context)
        {
            Action = action;
            FocusedData = focusedData;
        }

        public Actions Action { get; }

        public object FocusedData { get; set; }
    }

    /// <summary>A row type that a grid can add; the stand-in's host does not read it.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class NewRowAttribute : Attribute
    {
        public NewRowAttribute(string caption, Type rowType) { }
    }

    /// <summary>
    /// A grid's description. The On... methods are what the host does when it opens the grid in a
    /// context, shows it, and runs one of its actions on the focused row.
    /// </summary>
    public class ViewInfo
    {
        public event ContextEventHandler InitContext;
        public event CreateViewEventHandler CreateView;
        public event EventHandler<ActionEventArgs> Action;

        public NewRowAttribute[] NewRows { get; set; }

        public void OnInitContext(Context cx) => InitContext?.Invoke(this, new ContextEventArgs(cx));

        public object OnCreateView(Context cx)
        {
            var args = new CreateViewEventArgs(cx);
            CreateView?.Invoke(this, args);
            return args.DataSource;
        }

        /// <summary>Returns the row focused after the action.</summary>
        public object OnAction(Context cx, ActionEventArgs.Actions action, object focusedData)
        {
            var args = new ActionEventArgs(cx, action, focusedData);
            Action?.Invoke(this, args);
            return args.FocusedData;
        }
    }

    /// <summary>
    /// Asks the host for a parameters object of type ParamsType, made on the page's context; the
    /// host fills it in and hands it to Accept.
    /// </summary>
    public class QueryContextInformation
    {
        readonly Func<object, object> accept;

        QueryContextInformation(Type paramsType, Func<object, object> accept)
        {
            ParamsType = paramsType;
            this.accept = accept;
        }

        public static QueryContextInformation Create<T>(Func<T, object> accept)
            => new QueryContextInformation(typeof(T), prms => accept((T)prms));

        public Type ParamsType { get; }

        public object Accept(object prms) => accept(prms);
    }

    [Flags]
    public enum ActionMode { SingleSession = 1, ConfirmSave = 2, Progress = 4 }
    public enum ActionIcon { Print }
    public enum ActionTarget { Record }

    [AttributeUsage(AttributeTargets.Method)]
    public class ActionAttribute : Attribute
    {
        public ActionAttribute(string caption)
        {
            Caption = caption;
        }

        public string Caption { get; }
        public ActionMode Mode { get; set; }
        public ActionIcon Icon { get; set; }
        public ActionTarget Target { get; set; }
    }

    /// <summary>Registers a worker's actions for the records of a type.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class WorkerAttribute : Attribute
    {
        public WorkerAttribute(Type workerType, Type dataType)
        {
            WorkerType = workerType;
            DataType = dataType;
        }

        public Type WorkerType { get; }
        public Type DataType { get; }
    }
}
