/*
 * Extension methods give a session its add-on module and its config row, and they map the
 * structure type chosen in the config to the type used by structure rows.
 */
using dorbenor.timetracking.Enums;
using Soneta.Business;

namespace dorbenor.timetracking.Core
{
    public static class StaticsTimeTrackingCoreModule
    {
        public static TimeTrackingCoreModule GetTimeTrackingCore(this Session session)
        {
            return TimeTrackingCoreModule.GetInstance(session);
        }

        public static TimeTrackingCoreConfig TimeTrackingCoreConfig(this Session session)
        {
            return TimeTracCoreConf.GetTimeTrackingConfig(session);
        }

        /// <summary>
        /// Typ struktury z konfiguracji: Standardowa to struktura kierowników
        /// </summary>
        public static TypStruktury ToTypStruktury(this TypStrukturyUI typ)
        {
            // Only SDC maps to SDC; Standardowa and every other value fall to Kierownik.
            return typ == TypStrukturyUI.SDC ? TypStruktury.SDC : TypStruktury.Kierownik;
        }
    }
}
