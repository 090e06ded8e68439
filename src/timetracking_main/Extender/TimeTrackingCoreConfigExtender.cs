/*
 * Gives a settings page the time-tracking core configuration row, creating that row on first
 * access.
 */
using System.Linq;
using Soneta.Business;
using dorbenor.timetracking.Core;

namespace dorbenor.timetracking.Extender;

public class TimeTrackingCoreConfigExtender
{
    [Context]
    public Session Session { get; set; }

    [Context]
    public Context Context { get; set; }

    public TimeTrackingCoreConfig TimeTrackingConfig
    {
        get
        {
            using (var t = Session.Logout(true))
            {
                // The first configuration row is taken; if none exists, a new one is added, and
                // the Commit inside the Logout(true) transaction keeps it, so later reads find the
                // same row.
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
}
