// Stand-in for the enova365 host (Soneta): one generic mechanism for every table, key, condition and view,
// in memory; fields are read by name for keys and conditions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Soneta.Types;

namespace Soneta.Business
{
    public class RowCondition
    {
        readonly Func<object, bool> match;

        protected RowCondition(Func<object, bool> match) { this.match = match; }

        public static readonly RowCondition Empty = new(_ => true);
        public bool Match(object row) => match(row);
        public static RowCondition operator &(RowCondition a, RowCondition b) => new(r => a.Match(r) && b.Match(r));
    }

    public static class FieldCondition
    {
        static object Field(object row, string name) => row.GetType().GetProperty(name).GetValue(row);

        public class Equal : RowCondition
        {
            public Equal(string field, object value) : base(r => Equals(Field(r, field), value)) { }
        }

        public class Contain : RowCondition
        {
            public Contain(string field, FromTo okres) : base(r => okres.Contains((Date)Field(r, field))) { }
        }
    }

    public class SubTable<T> : IEnumerable<T> where T : Row
    {
        readonly IEnumerable<T> rows;

        public SubTable(IEnumerable<T> rows) { this.rows = rows; }

        public SubTable<T> this[RowCondition condition] => new(rows.Where(condition.Match));
        public View<T> CreateView() => new(this);
        public IEnumerator<T> GetEnumerator() => rows.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Table<T> : SubTable<T> where T : Row
    {
        readonly List<T> rows;

        public Table(Session session) : this(session, new List<T>()) { }
        Table(Session session, List<T> rows) : base(rows)
        {
            Session = session;
            this.rows = rows;
        }

        public Session Session { get; }
        public T this[int id] => rows.FirstOrDefault(r => r.ID == id);

        public void AddRow(T row)
        {
            row.ID = rows.Count + 1;
            row.Session = Session;
            row.State = RowState.Added;
            rows.Add(row);
            Session.Rows.Add(row);
        }
    }

    public class Key<T> : SubTable<T> where T : Row
    {
        readonly string[] fields;

        public Key(IEnumerable<T> rows, params string[] fields) : base(rows) { this.fields = fields; }

        public new SubTable<T> this[RowCondition condition] => base[condition];
        public SubTable<T> this[params object[] values] =>
            base[values.Select((v, i) => (RowCondition)new FieldCondition.Equal(fields[i], v)).Aggregate((a, b) => a & b)];
    }

    public class UniqueKey<T> : Key<T> where T : Row
    {
        public UniqueKey(IEnumerable<T> rows, params string[] fields) : base(rows, fields) { }

        // Klucz unikalny daje sam wiersz.
        public new T this[params object[] values] => base[values].FirstOrDefault();
    }

    public class View : IEnumerable
    {
        readonly IEnumerable rows;

        public View(object source, IEnumerable rows) { this.rows = rows; }

        public RowCondition Condition { get; set; } = RowCondition.Empty;
        public bool AllowNew { get; set; } = true;
        public bool AllowUpdate { get; set; } = true;
        public bool AllowRemove { get; set; } = true;
        public IEnumerator GetEnumerator() => rows.Cast<object>().Where(Condition.Match).GetEnumerator();
    }

    public class View<T> : View where T : Row
    {
        public View(SubTable<T> source) : base(source, source) { }
    }
}
