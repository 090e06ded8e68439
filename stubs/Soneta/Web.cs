// Stand-in for the enova365 host (Soneta): the web lists' base, the worker base and the host's own manager lookup,
// plus one placeholder type for each namespace that the add-on only imports.
using Soneta.Business;
using Soneta.Kadry;

namespace Soneta.Kadry.UI.KadryNet.ViewInfo
{
    public class KadryNetViewInfo : global::Soneta.Business.ViewInfo
    {
        protected void KadryNetViewInfo_InitContext(object sender, ContextEventArgs args) { }
        protected void KadryNetViewInfo_CreateView(object sender, CreateViewEventArgs args) { }
    }
}

namespace Soneta.Web.Business.Workers
{
    public class BaseWorker { }
}

namespace Soneta.Web.Business.Kadry
{
    public class PodwladniKalkulator
    {
        public PodwladniKalkulator(Session session, Pracownik pracownik) { Kierownik = pracownik?.Kierownik; }
        public Pracownik Kierownik { get; }
    }
}

namespace Soneta.Core { internal class Placeholder { } }
namespace Soneta.Reports { internal class Placeholder { } }
namespace Soneta.Reports.Extensions { internal class Placeholder { } }
namespace Soneta.KadryPlace { internal class Placeholder { } }
namespace Soneta.Web.Business { internal class Placeholder { } }
