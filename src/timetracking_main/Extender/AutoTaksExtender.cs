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
    public class AutoTaksExtender
    {
        [Context]
        public Session Session { get; set; }
        [Context]
        public Soneta.Business.App.Login Login { get; set; }

        public ViewInfo AutoTasksView()
        {
            ViewInfo result = new ViewInfo();

            result.CreateView += delegate (object _, CreateViewEventArgs args)
            {
                TimeTrackingCoreModule mtb = TimeTrackingCoreModule.GetInstance(Session);
                args.View = mtb.AutoTasks.CreateView();
            };

            return result;
        }
    }
}
