/*
 * Each session gets one module that owns all of the add-on's tables. GetInstance hands
 * construction to Session.GetModule, so every caller in a session shares the same tables and rows.
 * Each table subclass adds keys named by row property strings. The static helpers and
 * StrukturaWniosek reach the tables through this module. The config row is reached through an
 * extender instead.
 */
using Soneta.Business;

namespace dorbenor.timetracking.Core
{
    /// <summary>
    /// Moduł dodatku: tabele i ich klucze w sesji
    /// </summary>
    public class TimeTrackingCoreModule
    {
        /// <summary>
        /// Private, so a module is created only through GetInstance. Every table is bound to the
        /// same session.
        /// </summary>
        private TimeTrackingCoreModule(Session session)
        {
            TimeTracCoreConf = new TimeTracCoreConf(session);
            PoziomStruktury = new Table<PoziomStruktury>(session);
            StrukturyWniosek = new StrukturyWniosek(session);
            AutoTasks = new AutoTasks(session);
            AutoTasksLog = new AutoTasksLog(session);
            DefPrzyczyn = new DefPrzyczyn(session);
            DefWnioski = new Table<DefWniosku>(session);
            DefPracyZdalnej = new TabelaWgDefWniosku<DefPracaZdalna>(session);
            DefWnioskiKal = new TabelaWgDefWniosku<DefWnioskuKal>(session);
            Dzialy = new Table<Dzial>(session);
            DzialPracownicy = new DzialPracownicy(session);
            PracownikZaklady = new PracownikZaklady(session);
            DzialyWydzialu = new DzialyWydzialu(session);
            PracownicyExt = new PracownicyExt(session);
        }

        public static TimeTrackingCoreModule GetInstance(Session session)
        {
            // GetModule caches by the module type, so this lambda runs only on the first call in a
            // session. Later calls return the same instance.
            return session.GetModule(s => new TimeTrackingCoreModule(s));
        }

        /// <summary>
        /// All properties are get-only and set once in the constructor, so the table objects never
        /// change for the module's lifetime.
        /// </summary>
        public TimeTracCoreConf TimeTracCoreConf { get; }
        public Table<PoziomStruktury> PoziomStruktury { get; }
        public StrukturyWniosek StrukturyWniosek { get; }
        public AutoTasks AutoTasks { get; }
        public AutoTasksLog AutoTasksLog { get; }
        public DefPrzyczyn DefPrzyczyn { get; }
        public Table<DefWniosku> DefWnioski { get; }
        public TabelaWgDefWniosku<DefPracaZdalna> DefPracyZdalnej { get; }
        public TabelaWgDefWniosku<DefWnioskuKal> DefWnioskiKal { get; }
        public Table<Dzial> Dzialy { get; }
        public DzialPracownicy DzialPracownicy { get; }
        public PracownikZaklady PracownikZaklady { get; }
        public DzialyWydzialu DzialyWydzialu { get; }
        public PracownicyExt PracownicyExt { get; }
    }

    public class TimeTracCoreConf : Table<TimeTrackingCoreConfig>
    {
        public TimeTracCoreConf(Session session) : base(session) { }

        /// <summary>
        /// Jedyny wiersz konfiguracji, tworzony za pierwszym razem
        /// </summary>
        public static TimeTrackingCoreConfig GetTimeTrackingConfig(Session session)
        {
            // Makes a new extender with only Session set on every call and returns its
            // TimeTrackingConfig. StaticsTimeTrackingCoreModule.TimeTrackingCoreConfig routes
            // here.
            return new Extender.TimeTrackingCoreConfigExtender { Session = session }.TimeTrackingConfig;
        }
    }

    public class StrukturyWniosek : Table<StrukturaWniosek>
    {
        public StrukturyWniosek(Session session) : base(session) { }
        /// <summary>
        /// Each key property builds a new Key on every access. Its field strings must match
        /// StrukturaWniosek property names. KierownicyAkceptacja indexes this key as [pracownik,
        /// typ], and GetPodwładniKier uses WgTypStruktury[typ] plus a Kierownik condition.
        /// </summary>
        public Key<StrukturaWniosek> WgPracownikTyp => new Key<StrukturaWniosek>(this, "Pracownik", "TypStruktury");
        public Key<StrukturaWniosek> WgTypStruktury => new Key<StrukturaWniosek>(this, "TypStruktury");
        /// <summary>
        /// Groups rows by employee across all structure types.
        /// </summary>
        public Key<StrukturaWniosek> WgPracownik => new Key<StrukturaWniosek>(this, "Pracownik");
    }

    public class AutoTasks : Table<AutoTask>
    {
        public AutoTasks(Session session) : base(session) { }
        /// <summary>
        /// A UniqueKey, unlike most keys here, so Symbol identifies a single AutoTask.
        /// </summary>
        public UniqueKey<AutoTask> WgSymbol => new UniqueKey<AutoTask>(this, "Symbol");
    }

    public class AutoTasksLog : Table<AutoTaskLog>
    {
        public AutoTasksLog(Session session) : base(session) { }
        /// <summary>
        /// Groups log entries by the task they belong to.
        /// </summary>
        public Key<AutoTaskLog> WgAutoTask => new Key<AutoTaskLog>(this, "AutoTask");
    }

    public class DefPrzyczyn : Table<DefPrzyczyna>
    {
        public DefPrzyczyn(Session session) : base(session) { }
        public Key<DefPrzyczyna> WgDefinicja => new Key<DefPrzyczyna>(this, "Definicja");
    }

    /// <summary>
    /// One generic table serves both DefPracaZdalna and DefWnioskuKal. Each T used must have a
    /// DefWniosku property for the key to name.
    /// </summary>
    public class TabelaWgDefWniosku<T> : Table<T> where T : Row
    {
        public TabelaWgDefWniosku(Session session) : base(session) { }
        public Key<T> WgDefWniosku => new Key<T>(this, "DefWniosku");
    }

    public class DzialPracownicy : Table<DzialPracownik>
    {
        public DzialPracownicy(Session session) : base(session) { }
        public Key<DzialPracownik> WgDzial => new Key<DzialPracownik>(this, "Dzial");
    }

    public class PracownikZaklady : Table<PracownikZaklad>
    {
        public PracownikZaklady(Session session) : base(session) { }
        /// <summary>
        /// Links a plant row to the department-employee row it hangs from.
        /// </summary>
        public Key<PracownikZaklad> WgDzialPracownik => new Key<PracownikZaklad>(this, "DzialPracownik");
    }

    public class DzialyWydzialu : Table<DzialWydzialu>
    {
        public DzialyWydzialu(Session session) : base(session) { }
        public Key<DzialWydzialu> WgWydzial => new Key<DzialWydzialu>(this, "Wydzial");
    }

    public class PracownicyExt : Table<PracownikExt>
    {
        public PracownicyExt(Session session) : base(session) { }
        /// <summary>
        /// Unique by Host, so one extension row stands for each employee.
        /// </summary>
        public UniqueKey<PracownikExt> WgHost => new UniqueKey<PracownikExt>(this, "Host");
    }
}
