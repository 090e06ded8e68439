// Stand-in for the enova365 host (Soneta): sessions, rows, contexts and lists, in memory.
using System;
using System.Collections.Generic;
using System.Reflection;
using Soneta.Business.App;
using Soneta.Types;

namespace Soneta.Business
{
    /// <summary>
    /// Keeps the host in memory. Session caches one module per type. Context maps types to values
    /// and, in Create, fills properties marked [Context] by reflection. ViewInfo.Open raises
    /// InitContext, then CreateView, and returns whatever view a handler set.
    /// </summary>
    public interface IRow { }

    public enum RowState { Detached, Added, Unchanged }

    public class Row : IRow
    {
        public int ID { get; internal set; }
        public Session Session { get; internal set; }
        public RowState State { get; internal set; }
        public bool IsReadOnly() => Session?.ReadOnly ?? false;
    }

    public interface ITransaction : IDisposable
    {
        void Commit();
    }

    public class Session
    {
        readonly Dictionary<Type, object> modules = new();
        internal readonly List<Row> Rows = new();

        public Session(Login login, bool readOnly = false)
        {
            Login = login;
            ReadOnly = readOnly;
        }

        public Login Login { get; }
        public bool ReadOnly { get; }

        public T GetModule<T>(Func<Session, T> create)
        {
            if (!modules.TryGetValue(typeof(T), out var module))
                modules[typeof(T)] = module = create(this);
            return (T)module;
        }

        public ITransaction Logout(bool editMode) => new Transaction();

        // Zapis sesji: dodane wiersze stają się zapisane.
        public void Save() => Rows.ForEach(r => r.State = RowState.Unchanged);

        class Transaction : ITransaction
        {
            public void Commit() { }
            public void Dispose() { }
        }
    }

    public class ActualDate
    {
        public ActualDate(Date actual) { Actual = actual; }
        public Date Actual { get; }
    }

    public class Context
    {
        readonly Dictionary<Type, object> values = new();
        readonly Dictionary<string, object> saved = new();

        public Context(Session session)
        {
            Session = session;
            values[typeof(Session)] = session;
            values[typeof(Login)] = session.Login;
            values[typeof(Context)] = this;
        }

        public Session Session { get; }
        public Login Login => Session.Login;

        public object this[Type type]
        {
            get => values.GetValueOrDefault(type);
            set => values[type] = value;
        }

        public bool Contains(Type type) => values.ContainsKey(type);
        public void Set(object value) => this[value.GetType()] = value;
        public void TryAdd<T>(Func<T> create)
        {
            if (!Contains(typeof(T)))
                this[typeof(T)] = create();
        }

        public bool Get<T>(out T value)
        {
            var found = values.TryGetValue(typeof(T), out var v) && v is T;
            value = found ? (T)v : default;
            return found;
        }

        public object LoadProperty(object owner, string name, string key) =>
            saved.TryGetValue(key + "." + name, out var v) ? v : owner.GetType().GetProperty(name).GetValue(owner);
        public T LoadProperty<T>(object owner, string name, string key, T value) =>
            saved.TryGetValue(key + "." + name, out var v) ? (T)v : value;
        public void SaveProperty(object owner, string name, string key) =>
            saved[key + "." + name] = owner.GetType().GetProperty(name).GetValue(owner);

        // Część hosta: tworzy obiekt dodatku i wypełnia jego właściwości [Context] z kontekstu.
        public T Create<T>() where T : new()
        {
            var target = new T();
            foreach (var p in typeof(T).GetProperties())
            {
                var attr = p.GetCustomAttribute<ContextAttribute>();
                var value = attr == null ? null : this[attr.Type ?? p.PropertyType];
                if (value != null && attr.Property != null)
                    value = value.GetType().GetProperty(attr.Property).GetValue(value);
                if (value != null)
                    p.SetValue(target, value);
            }
            return target;
        }
    }

    public class ContextBase
    {
        public ContextBase(Context context) { Context = context; }
        public Context Context { get; }
        public Session Session => Context.Session;
        protected void SetContext(Type type, object value) => Context[type] = value;
        protected void OnChanged(EventArgs args) { }
    }

    public class CaptionAttribute : Attribute
    {
        public CaptionAttribute(string caption) { }
    }

    public class ContextAttribute : Attribute
    {
        public ContextAttribute() { }
        public ContextAttribute(Type type, string property = null)
        {
            Type = type;
            Property = property;
        }
        public Type Type { get; }
        public string Property { get; }
        public bool Required { get; set; }
    }

    public class NewRowAttribute : Attribute
    {
        public NewRowAttribute(Type type) { Type = type; }
        public Type Type { get; }
        public bool Default { get; set; }
    }

    public delegate void ContextEventHandler(object sender, ContextEventArgs args);
    public delegate void CreateViewEventHandler(object sender, CreateViewEventArgs args);

    public class ContextEventArgs : EventArgs
    {
        public ContextEventArgs(Context context) { Context = context; }
        public Context Context { get; }
    }

    public class CreateViewEventArgs : ContextEventArgs
    {
        public CreateViewEventArgs(Context context) : base(context) { }
        public View View { get; set; }
    }

    public class ViewInfo
    {
        public string ResourceName { get; set; }
        public NewRowAttribute[] NewRows { get; set; }
        public event ContextEventHandler InitContext;
        public event CreateViewEventHandler CreateView;

        // Część hosta: otwarcie listy w kontekście.
        public View Open(Context context)
        {
            InitContext?.Invoke(this, new ContextEventArgs(context));
            var args = new CreateViewEventArgs(context);
            CreateView?.Invoke(this, args);
            return args.View;
        }
    }
}
