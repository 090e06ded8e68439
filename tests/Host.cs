/*
 * Builds a test host: one Session over its own Login, one Context on that session, and helpers
 * that add employees, structure rows and leave requests through the tables' AddRow. Wniosek also
 * stores the request in the Context, where objects created later from that Context find it. Kody
 * renders rows as one comma-joined string for assertions.
 */
using System;
using System.Collections;
using System.Linq;
using dorbenor.timetracking.Core;
using Soneta.Business;
using Soneta.Business.App;
using Soneta.Kadry;

namespace dorbenor.timetracking.Tests
{
    // Część hosta dla testów: sesja z pracownikami, konfiguracja dodatku i wiersze struktur.
    public class Host
    {
        public readonly Login Login = new Login();
        public readonly Session Session;
        public readonly Context Context;

        public Host(bool readOnly = false)
        {
            Session = new Session(Login, readOnly);
            Context = new Context(Session);
        }

        public TimeTrackingCoreModule Core => Session.GetTimeTrackingCore();
        public TimeTrackingCoreConfig Config => Session.TimeTrackingCoreConfig();

        public Pracownik Pracownik(string kod)
        {
            var pracownik = new Pracownik { Kod = kod };
            Session.GetKadry().Pracownicy.AddRow(pracownik);
            return pracownik;
        }

        public void Struktura(Type typ, Pracownik pracownik, Pracownik kierownik)
        {
            // Any structure kind can be passed, but it needs a parameterless constructor and must
            // derive from StrukturaWniosek, or this cast throws.
            var wiersz = (StrukturaWniosek)Activator.CreateInstance(typ);
            wiersz.Pracownik = pracownik;
            wiersz.Kierownik = kierownik;
            Core.StrukturyWniosek.AddRow(wiersz);
        }

        public WniosekUrlopowy Wniosek(Pracownik pracownik)
        {
            var wniosek = new WniosekUrlopowy { Pracownik = pracownik };
            Session.GetKadry().WnioskiUrlopowe.AddRow(wniosek);
            Context.Set(wniosek);
            return wniosek;
        }

        /// <summary>
        /// Structure rows print as employee&gt;manager, e.g. JAN&gt;KIER, other rows through
        /// ToString, and an empty sequence gives an empty string.
        /// </summary>
        public static string Kody(IEnumerable wiersze) => string.Join(",", wiersze.Cast<object>()
            .Select(r => r is StrukturaWniosek s ? s.Pracownik + ">" + s.Kierownik : r.ToString()));
    }
}
