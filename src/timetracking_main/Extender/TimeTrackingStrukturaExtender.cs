/*
 * Backs a structure settings page. It returns the configuration row, creating it if absent,
 * reports the page as always visible, and lazily provides a grid view of PoziomStruktury rows.
 */
using System.Linq;
using Soneta.Business;
using dorbenor.timetracking.Core;

namespace dorbenor.timetracking.Extender;

public class TimeTrackingStrukturaExtender
{
    [Context]
    public Session Session { get; set; }

    public bool PageVisible => true;

    public TimeTrackingCoreConfig TimeTrackingConfig
    {
        get
        {
            using (var t = Session.Logout(true))
            {
                // The logic is the same as in the config extender: the first row is used, or a new
                // one is added and committed.
                var result = TimeTrackingCoreModule.GetInstance(Session).TimeTracCoreConf.Cast<TimeTrackingCoreConfig>().FirstOrDefault();
                if (result == null)
                {
                    result = new TimeTrackingCoreConfig();
                    TimeTrackingCoreModule.GetInstance(Session).TimeTracCoreConf.AddRow(result);
                }
                t.Commit();

                return result;
            }
        }
    }

    private ViewInfo _poziomy;

    /// <summary>
    /// Built once on first access and cached in _poziomy, so later reads reuse the same ViewInfo.
    /// </summary>
    public ViewInfo Poziomy => _poziomy ?? (_poziomy = PoziomyView());

    public ViewInfo PoziomyView()
    {
        ViewInfo info = new ViewInfo();
        
        void CreateView(object _, CreateViewEventArgs args)
        {
            // The view is created on demand from the module instance bound to the current Session.
            args.View = TimeTrackingCoreModule.GetInstance(Session).PoziomStruktury.CreateView();
        }

        info.CreateView += CreateView;

        return info;
    }
}
