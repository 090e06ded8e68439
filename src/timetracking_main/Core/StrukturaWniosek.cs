/*
 * An abstract row links an employee to the employee who accepts their requests. Each subclass
 * fixes a structure type, so the class created decides the structure. The static helpers query the
 * session module's StrukturyWniosek table through its keys. DomyslnyKierownik first turns the
 * config's structure type into a TypStruktury.
 */
using System.Collections.Generic;
using System.Linq;
using dorbenor.timetracking.Enums;
using Soneta.Business;
using Soneta.Kadry;

namespace dorbenor.timetracking.Core
{
    /// <summary>
    /// Kto (Kierownik) akceptuje wnioski pracownika (Pracownik) w danej strukturze
    /// </summary>
    public abstract class StrukturaWniosek : Row
    {
        public Pracownik Pracownik { get; set; }
        public Pracownik Kierownik { get; set; }
        /// <summary>
        /// Get-only, with no setter, so a row cannot change structure after it is created.
        /// </summary>
        public abstract TypStruktury TypStruktury { get; }

        /// <summary>
        /// Kierownicy akceptujący wnioski pracownika w strukturze
        /// </summary>
        public static IEnumerable<Pracownik> KierownicyAkceptacja(Pracownik pracownik, TypStruktury typ)
        {
            // Looks rows up by the composite key (Pracownik, TypStruktury) and projects their
            // Kierownik. If the employee has no row of that type, the result is empty.
            return TimeTrackingCoreModule.GetInstance(pracownik.Session).StrukturyWniosek
                .WgPracownikTyp[pracownik, typ].Select(s => s.Kierownik);
        }

        /// <summary>
        /// Pracownicy, których wnioski kierownik akceptuje w strukturze
        /// </summary>
        public static IEnumerable<Pracownik> GetPodwładniKier(Pracownik kierownik, TypStruktury typ)
        {
            // Takes all rows of one type, then filters by the "Kierownik" field name, which must
            // match the property name. For example, KOWALSKI with type CR yields each Pracownik of
            // a CR row whose Kierownik is KOWALSKI.
            return TimeTrackingCoreModule.GetInstance(kierownik.Session).StrukturyWniosek
                .WgTypStruktury[typ][new FieldCondition.Equal("Kierownik", kierownik)].Select(s => s.Pracownik);
        }

        /// <summary>
        /// Pierwszy kierownik akceptujący w strukturze z konfiguracji
        /// </summary>
        public static Pracownik DomyslnyKierownik(Pracownik pracownik)
        {
            // With the config at Standardowa, the type becomes Kierownik, so CR, HR, SDC and
            // Dzialy rows are ignored. The method returns null when no row matches.
            var typ = pracownik.Session.TimeTrackingCoreConfig().TypStruktury.ToTypStruktury();
            return KierownicyAkceptacja(pracownik, typ).FirstOrDefault();
        }
    }

    public class StrukturaWniosekKierownik : StrukturaWniosek
    {
        public override TypStruktury TypStruktury => TypStruktury.Kierownik;
    }

    public class StrukturaWniosekKierownikSdc : StrukturaWniosek
    {
        public override TypStruktury TypStruktury => TypStruktury.SDC;
    }

    public class StrukturaWniosekKierownikHr : StrukturaWniosek
    {
        public override TypStruktury TypStruktury => TypStruktury.HR;
    }

    public class StrukturaWniosekKierownikCr : StrukturaWniosek
    {
        public override TypStruktury TypStruktury => TypStruktury.CR;
    }

    public class StrukturaWniosekDzial : StrukturaWniosek
    {
        public override TypStruktury TypStruktury => TypStruktury.Dzialy;
    }
}
