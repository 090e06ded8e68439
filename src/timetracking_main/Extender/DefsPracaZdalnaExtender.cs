#if NET6_0
using dorbenor.timetracking.Reports;
#else
using Soneta.Core;
using Soneta.Reports;
using Soneta.Reports.Extensions;
#endif

using Soneta.Business;
using dorbenor.timetracking.Core;
using Soneta.Kadry;
using dorbenor.timetracking.Model;
using Soneta.Tools;

namespace dorbenor.timetracking.Extender
{
    public class DefsPracaZdalnaExtender
    {
        [Context]
        public Session Session { get; set; }
        [Context]
        public DefWniosku Definicja { get; set; }

        ViewInfo _defPracaZdalna;
        public ViewInfo DefPracaZdalna
        {
            get
            {
                if (_defPracaZdalna == null)
                    _defPracaZdalna = DefPracaZdalnaView();
                return _defPracaZdalna;
            }
        }

        public ViewInfo DefPracaZdalnaView()
        {
            ViewInfo result = new ViewInfo();

            result.CreateView += delegate (object _, CreateViewEventArgs args)
            {
                TimeTrackingCoreModule mtb = TimeTrackingCoreModule.GetInstance(Session);
                args.View = mtb.DefPracyZdalnej.WgDefWniosku[Definicja].CreateView();
            };

            return result;
        }
    }
}
