/*
 * Row classes for the module's tables. References between rows form the links the keys follow:
 * DzialPracownik ties a Dzial to a Pracownik, PracownikZaklad hangs off a DzialPracownik, and
 * DzialWydzialu ties a Wydzial to a Dzial. The definition rows point to a DefWniosku. Renaming a
 * property breaks the key that names it by string.
 */
using dorbenor.timetracking.Enums;
using Soneta.Business;
using Soneta.Kadry;
using Soneta.Types;

namespace dorbenor.timetracking.Core
{
    public class TimeTrackingCoreConfig : Row
    {
        /// <summary>
        /// ToTypStruktury turns this into the structure type that DomyslnyKierownik looks up. The
        /// three flags below are separate switches, and Program sets StrukturaCr.
        /// </summary>
        public TypStrukturyUI TypStruktury { get; set; }
        public bool StrukturaHr { get; set; }
        public bool StrukturaCr { get; set; }
        public bool StrukturaDzial { get; set; }
    }

    public class PoziomStruktury : Row
    {
    }

    public class AutoTask : Row
    {
        public string Symbol { get; set; }
    }

    public class AutoTaskLog : Row
    {
        public AutoTask AutoTask { get; set; }
        /// <summary>
        /// Date is the host's date type, printed as yyyy-MM-dd.
        /// </summary>
        public Date Data { get; set; }
    }

    public class DefWniosku : Row
    {
    }

    public class DefPrzyczyna : Row
    {
        public DefWniosku Definicja { get; set; }
    }

    public class DefPracaZdalna : Row
    {
        public DefWniosku DefWniosku { get; set; }
    }

    public class DefWnioskuKal : Row
    {
        public DefWniosku DefWniosku { get; set; }
    }

    public class Dzial : Row
    {
        /// <summary>
        /// A flag on the department, with no logic attached in these rows.
        /// </summary>
        public bool PodzialZaklady { get; set; }
    }

    public class DzialPracownik : Row
    {
        public Dzial Dzial { get; set; }
        public Pracownik Pracownik { get; set; }
    }

    public class PracownikZaklad : Row
    {
        public DzialPracownik DzialPracownik { get; set; }
    }

    public class DzialWydzialu : Row
    {
        public Wydzial Wydzial { get; set; }
        public Dzial Dzial { get; set; }
    }

    public class PracownikExt : Row
    {
        /// <summary>
        /// Host is set only here and is get-only, so an extension row cannot be moved to another
        /// employee.
        /// </summary>
        public PracownikExt(Pracownik host)
        {
            Host = host;
        }

        public Pracownik Host { get; }
    }
}
