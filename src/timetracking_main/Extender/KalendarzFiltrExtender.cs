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
    public class KalendarzFiltrExtender
    {
        [Context]
        public Session Session { get; set; }
        [Context]
        public DefWniosku Definicja { get; set; }

        public ViewInfo KalendarzFiltrView()
        {
            ViewInfo result = new ViewInfo();

            result.CreateView += delegate (object _, CreateViewEventArgs args)
            {
                TimeTrackingCoreModule mtb = TimeTrackingCoreModule.GetInstance(Session);
                args.View = mtb.DefWnioskiKal.WgDefWniosku[Definicja].CreateView();
            };

            return result;
        }

        public ViewInfo KalendarzFiltr
        {
            get
            {
                return KalendarzFiltrView();
            }
        }
    }
}
