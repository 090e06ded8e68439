#if NET6_0
using dorbenor.timetracking.Reports;
#else
using Soneta.Core;
using Soneta.Reports;
using Soneta.Reports.Extensions;
#endif

using Soneta.Business;
using dorbenor.timetracking.Core;

namespace dorbenor.timetracking.Extender
{
    public class DefPrzyczynExtender
    {
        [Context]
        public Session Session { get; set; }
        [Context]
        public Soneta.Business.App.Login Login { get; set; }
        [Context]
        public DefWniosku DefWniosku { get; set; }

        public ViewInfo PrzyczynyView()
        {
            ViewInfo result = new ViewInfo();

            result.CreateView += delegate (object _, CreateViewEventArgs args)
            {
                TimeTrackingCoreModule mtb = TimeTrackingCoreModule.GetInstance(Session);
                args.View = mtb.DefPrzyczyn.WgDefinicja[DefWniosku].CreateView();
            };

            return result;
        }
    }
}
