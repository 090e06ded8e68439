// Stand-in for the enova365 host (Soneta): the login, its web user, lookups and feature definitions, in memory.
using System;
using System.Collections;
using Soneta.Business;

namespace Soneta.Business.App
{
    public class Login
    {
        // null dla logowania z pulpitu.
        public WebUser WebUserInstance { get; set; }
    }

    public class WebUser
    {
        public WebUser(object host) { Host = host; }
        public object Host { get; }
        public Type HostType => Host.GetType();
    }
}

namespace Soneta.Business.LookupInfo
{
    public class EnumerableItem
    {
        public EnumerableItem(string name, IEnumerable items, params string[] columns)
        {
            Items = items;
            Columns = columns;
        }

        public IEnumerable Items { get; }
        public string[] Columns { get; }
        public bool ComboBox { get; set; }
    }
}

namespace Soneta.Business.Db
{
    public class FeatureDefinition : Row
    {
        public string Name { get; set; }
    }

    public class FeatureDefs : Table<FeatureDefinition>
    {
        public FeatureDefs(Session session) : base(session) { }
        public Key<FeatureDefinition> ByName => new(this, "Name");
    }

    public class BusinessModule
    {
        BusinessModule(Session session) { FeatureDefs = new FeatureDefs(session); }
        public static BusinessModule GetInstance(Session session) => session.GetModule(s => new BusinessModule(s));
        public FeatureDefs FeatureDefs { get; }
    }
}
