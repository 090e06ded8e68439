// Stand-in for the enova365 host (Soneta): employees, their history, calendars and HR definitions, in memory.
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Types;

namespace Soneta.Kadry
{
    public class Pracownik : Row
    {
        public string Kod { get; set; }
        // Kierownik w zapisach samego hosta (czyta go PodwladniKalkulator).
        public Pracownik Kierownik { get; set; }
        public List<PracHistoria> Historie { get; } = new();
        public PracHistoria this[Date data] => Historie.FirstOrDefault(h => h.Aktualnosc.Contains(data));
        public override string ToString() => Kod;
    }

    public class PracHistoria
    {
        public Pracownik Pracownik { get; set; }
        public FromTo Aktualnosc { get; set; } = FromTo.All;
        public Etat Etat { get; } = new();
    }

    public class Etat
    {
        public Kalend.Kalendarz Kalendarz { get; set; }
    }

    public class Wydzial : Row { }

    public class WniosekUrlopowy : Row
    {
        public Pracownik Pracownik { get; set; }
        public Pracownik Kierownik { get; set; }
    }

    public class DefinicjaBadaniaLekarskiego : Row
    {
        public bool Blokada { get; set; }
    }

    public class DefinicjaSzkoleniaBHP : Row
    {
        public bool Blokada { get; set; }
    }

    public class DefTable<T> : Table<T> where T : Row
    {
        public DefTable(Session session) : base(session) { }
        public Key<T> WgNazwy => new(this);
    }

    public class KadryModule
    {
        KadryModule(Session session)
        {
            Pracownicy = new Table<Pracownik>(session);
            WnioskiUrlopowe = new Table<WniosekUrlopowy>(session);
            DefBadanLek = new DefTable<DefinicjaBadaniaLekarskiego>(session);
            DefSzkolenBHP = new DefTable<DefinicjaSzkoleniaBHP>(session);
        }

        public static KadryModule GetInstance(Session session) => session.GetModule(s => new KadryModule(s));
        public Table<Pracownik> Pracownicy { get; }
        public Table<WniosekUrlopowy> WnioskiUrlopowe { get; }
        public DefTable<DefinicjaBadaniaLekarskiego> DefBadanLek { get; }
        public DefTable<DefinicjaSzkoleniaBHP> DefSzkolenBHP { get; }
    }

    public static class KadryExtensions
    {
        public static KadryModule GetKadry(this Session session) => KadryModule.GetInstance(session);
        public static KadryModule GetKadry(this Context context) => KadryModule.GetInstance(context.Session);
    }
}

namespace Soneta.Kalend
{
    public class Kalendarz
    {
        public enum SystemyCzasuPracy { Standardowy, Rownowazny, Ruchomy }

        public SystemyCzasuPracy SystemCzasuPracy { get; set; }
        public Dictionary<string, object> Features { get; } = new();
    }

    public class DefinicjaLimitu : Row
    {
        public bool Blokada { get; set; }
    }

    public class DefinicjaNieobecnosci : Row
    {
        public bool Blokada { get; set; }
    }

    public class DefNieobecnosci : Table<DefinicjaNieobecnosci>
    {
        public DefNieobecnosci(Session session) : base(session) { }

        public static View<DefinicjaNieobecnosci> AktywneDefinicje(Context context) =>
            context.GetKalend().DefNieobecnosci[new FieldCondition.Equal("Blokada", false)].CreateView();
    }

    public class KalendModule
    {
        KalendModule(Session session)
        {
            DefinicjeLimitow = new Kadry.DefTable<DefinicjaLimitu>(session);
            DefNieobecnosci = new DefNieobecnosci(session);
        }

        public static KalendModule GetInstance(Session session) => session.GetModule(s => new KalendModule(s));
        public Kadry.DefTable<DefinicjaLimitu> DefinicjeLimitow { get; }
        public DefNieobecnosci DefNieobecnosci { get; }
    }

    public static class KalendExtensions
    {
        public static KalendModule GetKalend(this Session session) => KalendModule.GetInstance(session);
        public static KalendModule GetKalend(this Context context) => KalendModule.GetInstance(context.Session);
    }
}
