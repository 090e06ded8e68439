/*
 * xUnit tests for the add-on's list parameters, dictionary lists and list bases, each run on a
 * fresh Host. Most tests add rows, put a filter object into the Context, open a view or call a
 * lookup, and compare codes via Host.Kody or identity via Assert.Same. Several change the
 * configuration, the web user or a parameter object between calls to show that the next call reads
 * the current value.
 */
using System.Collections;
using System.Linq;
using dorbenor.timetracking.Core;
using dorbenor.timetracking.Enums;
using dorbenor.timetracking.Extender;
using dorbenor.timetracking.ExtensionsUI;
using dorbenor.timetracking.General;
using dorbenor.timetracking.Model;
using Soneta.Business;
using Soneta.Business.App;
using Soneta.Business.LookupInfo;
using Soneta.Kadry;
using Soneta.Kalend;
using Soneta.Types;
using static dorbenor.timetracking.Tests.Host;

namespace dorbenor.timetracking.Tests
{
    public class ListyTests
    {
        /// <summary>
        /// KIER manages JAN in the standard structure, ANNA in SDC and OLA in CR, while OLA's
        /// standard manager is ANNA, so each expected code shows which structure a call read.
        /// GetListPracownikCr gives the standard JAN until StrukturaCr is on, then OLA, and
        /// switching TypStruktury to SDC moves GetListPracownik to ANNA. A web user with no host
        /// gives empty lists for both.
        /// </summary>
        [Fact]
        public void PodwladniZalogowanegoKierownikaWeb()
        {
            var h = new Host();
            var (kier, jan, anna, ola) = (h.Pracownik("KIER"), h.Pracownik("JAN"), h.Pracownik("ANNA"), h.Pracownik("OLA"));
            h.Login.WebUserInstance = new WebUser(kier);
            h.Struktura(typeof(StrukturaWniosekKierownik), jan, kier);
            h.Struktura(typeof(StrukturaWniosekKierownikSdc), anna, kier);
            h.Struktura(typeof(StrukturaWniosekKierownikCr), ola, kier);
            h.Struktura(typeof(StrukturaWniosekKierownik), ola, anna);
            var pars = new WnioskiNetParams(h.Context);
            // Fails unless the lookup is an EnumerableItem; a combo box would yield the word
            // combo, so each expected code list also shows the lookup is not a combo box.
            string Lista(object lookup) => Assert.IsType<EnumerableItem>(lookup).ComboBox ? "combo" : Kody(((EnumerableItem)lookup).Items);

            Assert.Equal("JAN", Lista(pars.GetListPracownik()));
            Assert.Equal("JAN", Lista(pars.GetListPracownikCr()));
            h.Config.StrukturaCr = true;
            Assert.Equal("OLA", Lista(pars.GetListPracownikCr()));
            h.Config.TypStruktury = TypStrukturyUI.SDC;
            Assert.Equal("ANNA", Lista(pars.GetListPracownik()));
            h.Login.WebUserInstance = new WebUser(null);
            Assert.Equal(("", ""), (Lista(pars.GetListPracownik()), Lista(pars.GetListPracownikCr())));
        }

        /// <summary>
        /// Each of the four definition lists must drop the blocked row of its pair and keep only
        /// the one with Blokada false.
        /// </summary>
        [Fact]
        public void DefinicjeTylkoNiezablokowane()
        {
            var h = new Host();
            // dynamic is needed because Blokada is declared separately on each row type, not on
            // Row.
            void Dodaj<T>(Table<T> tabela) where T : Row, new()
            {
                foreach (var blokada in new[] { true, false })
                {
                    dynamic definicja = new T();
                    definicja.Blokada = blokada;
                    tabela.AddRow(definicja);
                }
            }
            Dodaj(h.Session.GetKadry().DefBadanLek);
            Dodaj(h.Session.GetKadry().DefSzkolenBHP);
            Dodaj(h.Session.GetKalend().DefinicjeLimitow);
            Dodaj(h.Session.GetKalend().DefNieobecnosci);
            var pars = new WnioskiNetParams(h.Context);

            foreach (var lista in new[] { pars.GetListDefinicjaBadaniaLekarskiego(), pars.GetListDefinicjaLimitu(), pars.GetListDefinicjaNieobecnosci(), pars.GetListDefinicjaSzkoleniaBHP() })
                Assert.False(((dynamic)Assert.Single((IEnumerable)lista)).Blokada);
        }

        /// <summary>
        /// Okres defaults to the whole year of the context's date: the current year for the host's
        /// Context, and 2020 for a separate Context dated 5 May 2020 before the parameters are
        /// built. The two read-only flags swap with Ostatni, false and true by default, true and
        /// false once it is set.
        /// </summary>
        [Fact]
        public void OkresFiltrowWeb()
        {
            var h = new Host();
            Assert.Equal(FromTo.Year(Date.Today.Year), new WnioskiNetParams(h.Context).Okres);
            var context = new Context(h.Session);
            context.Set(new ActualDate(new Date(2020, 5, 5)));
            var pars = new WnioskiNetParams(context);
            Assert.Equal(FromTo.Year(2020), pars.Okres);
            Assert.Equal((false, true), (pars.IsReadOnlyOkres(), pars.IsReadOnlyDzien()));
            pars.Ostatni = true;
            Assert.Equal((true, false), (pars.IsReadOnlyOkres(), pars.IsReadOnlyDzien()));
        }

        /// <summary>
        /// WnioskiParams, WnioskiHrParams and the generator's WParams start at the current month,
        /// and StrukturaParams at no employee and NadglownaStruktura, the enum's first value.
        /// Setters write through to the Context the object was built on: the employee lands under
        /// typeof(Pracownik) in h.Context, the structure kind under typeof(TypStruktury) in
        /// struktura's own Context.
        /// </summary>
        [Fact]
        public void ParametryListDomyslneIUstawione()
        {
            var h = new Host();
            var miesiac = (FromTo)Date.Today.ToYearMonth();
            var wnioski = new WnioskiParams(h.Context);
            Assert.Equal((miesiac, null), (wnioski.Okres, wnioski.Pracownik));
            Assert.Equal(miesiac, new WnioskiHrParams(new Context(h.Session)).Okres);
            Assert.Equal(miesiac, new AutoTaskLogGenViewInfo.WParams(new Context(h.Session)).Okres);
            var struktura = new StrukturaParams(new Context(h.Session));
            Assert.Equal((null, TypStruktury.NadglownaStruktura), (struktura.Pracownik, struktura.TypStruktury));

            var jan = h.Pracownik("JAN");
            wnioski.Pracownik = jan;
            struktura.TypStruktury = TypStruktury.HR;
            Assert.Equal((jan, TypStruktury.HR), (h.Context[typeof(Pracownik)], struktura.Context[typeof(TypStruktury)]));
        }

        /// <summary>
        /// Two extenders built from one Context share one configuration object, and
        /// TimeTracCoreConf then holds a single row. A PoziomStruktury row shows in the Poziomy
        /// list, and the structure page is visible.
        /// </summary>
        [Fact]
        public void KonfiguracjaDodatku()
        {
            var h = new Host();
            var konfiguracja = h.Context.Create<TimeTrackingCoreConfigExtender>().TimeTrackingConfig;
            var struktura = h.Context.Create<TimeTrackingStrukturaExtender>();
            Assert.Same(konfiguracja, struktura.TimeTrackingConfig);
            Assert.Single(h.Core.TimeTracCoreConf);
            h.Core.PoziomStruktury.AddRow(new PoziomStruktury());
            Assert.Single(struktura.Poziomy.Open(h.Context));
            Assert.True(struktura.PageVisible);
        }

        /// <summary>
        /// Two definitions each get one DefPrzyczyna, DefPracaZdalna and DefWnioskuKal row; with
        /// definicja in the Context those three lists keep only its row, while the definition list
        /// and the auto-task list are not narrowed and show 2 and 1 rows.
        /// </summary>
        [Fact]
        public void ListySlownikoweDefinicjiWniosku()
        {
            var h = new Host();
            var core = h.Core;
            var (inna, definicja) = (new DefWniosku(), new DefWniosku());
            core.AutoTasks.AddRow(new AutoTask { Symbol = "SHC" });
            foreach (var d in new[] { inna, definicja })
            {
                core.DefWnioski.AddRow(d);
                core.DefPrzyczyn.AddRow(new DefPrzyczyna { Definicja = d });
                core.DefPracyZdalnej.AddRow(new DefPracaZdalna { DefWniosku = d });
                core.DefWnioskiKal.AddRow(new DefWnioskuKal { DefWniosku = d });
            }
            h.Context.Set(definicja);

            Assert.Single(h.Context.Create<AutoTaksExtender>().AutoTasksView().Open(h.Context));
            Assert.Equal(2, h.Context.Create<DefWnioskuExtender>().DefinicjeView().Open(h.Context).Cast<object>().Count());
            Assert.Same(definicja, Assert.IsType<DefPrzyczyna>(Assert.Single(h.Context.Create<DefPrzyczynExtender>().PrzyczynyView().Open(h.Context))).Definicja);
            Assert.Same(definicja, Assert.IsType<DefPracaZdalna>(Assert.Single(h.Context.Create<DefsPracaZdalnaExtender>().DefPracaZdalna.Open(h.Context))).DefWniosku);
            Assert.Same(definicja, Assert.IsType<DefWnioskuKal>(Assert.Single(h.Context.Create<KalendarzFiltrExtender>().KalendarzFiltr.Open(h.Context))).DefWniosku);
        }

        /// <summary>
        /// zaklady has PodzialZaklady set and holds JAN, dzial holds ANNA, and only zaklady is
        /// linked to the Wydzial placed in the Context. With zaklady, JAN's DzialPracownik and that
        /// Wydzial in the Context, the department list still shows both departments, while the
        /// employee, PracownikZaklad and DzialWydzialu lists each narrow to the single row tied to
        /// them.
        /// </summary>
        [Fact]
        public void ListyDzialow()
        {
            var h = new Host();
            var core = h.Core;
            var (zaklady, dzial) = (new Dzial { PodzialZaklady = true }, new Dzial());
            var (jan, anna) = (new DzialPracownik { Dzial = zaklady, Pracownik = h.Pracownik("JAN") }, new DzialPracownik { Dzial = dzial, Pracownik = h.Pracownik("ANNA") });
            var wydzial = new Wydzial();
            foreach (var d in new[] { zaklady, dzial })
                core.Dzialy.AddRow(d);
            foreach (var dp in new[] { jan, anna })
            {
                core.DzialPracownicy.AddRow(dp);
                core.PracownikZaklady.AddRow(new PracownikZaklad { DzialPracownik = dp });
                core.DzialyWydzialu.AddRow(new DzialWydzialu { Wydzial = dp == jan ? wydzial : new Wydzial(), Dzial = dp.Dzial });
            }
            h.Context.Set(zaklady);
            h.Context.Set(jan);
            h.Context.Set(wydzial);

            Assert.Equal(2, h.Context.Create<DzialExtender>().DzialView().Open(h.Context).Cast<object>().Count());
            Assert.Same(jan, Assert.Single(h.Context.Create<DzialPracownicyExExtender>().DzialPracownikView().Open(h.Context)));
            Assert.Same(jan, Assert.IsType<PracownikZaklad>(Assert.Single(h.Context.Create<DzialPracownicyZakladyExtender>().DzialPracownikZakladView().Open(h.Context))).DzialPracownik);
            Assert.Same(zaklady, Assert.IsType<DzialWydzialu>(Assert.Single(h.Context.Create<DzialWydzialExtender>().DzialWydzialView().Open(h.Context))).Dzial);

            // True for JAN from the Context, false for ANNA in a department without
            // PodzialZaklady, and false for an unsaved DzialPracownik in zaklady with no employee,
            // so the department flag alone does not decide it.
            Assert.True(h.Context.Create<DzialPracownicyZakladyExtender>().IsVisibilityDzialPracownikZaklad);
            Assert.False(new DzialPracownicyZakladyExtender { DzialPracownik = anna }.IsVisibilityDzialPracownikZaklad);
            Assert.False(new DzialPracownicyZakladyExtender { DzialPracownik = new DzialPracownik { Dzial = zaklady } }.IsVisibilityDzialPracownikZaklad);

            // Both employees show until the Params object held in the Context gets a department;
            // setting it to dzial leaves only ANNA on the next Open.
            var pracownicy = h.Context.Create<DzialPracownikExtender>();
            Assert.Equal(2, pracownicy.DzialPracownikView.Open(h.Context).Cast<object>().Count());
            ((DzialPracownikExtender.Params)h.Context[typeof(DzialPracownikExtender.Params)]).Dzial = dzial;
            Assert.Same(anna, Assert.Single(pracownicy.DzialPracownikView.Open(h.Context)));
        }

        /// <summary>
        /// The extension's Host is the Context's employee, repeated reads return the same object,
        /// and PracownicyExt ends with one row, so it is created and stored once.
        /// </summary>
        [Fact]
        public void RozszerzeniePracownikaTworzoneRaz()
        {
            var h = new Host();
            h.Context.Set(h.Pracownik("JAN"));
            var ext = h.Context.Create<PracownikExtExtender>();
            Assert.Same(ext.Pracownik, ext.PracownikExt.Host);
            Assert.Same(ext.PracownikExt, ext.PracownikExt);
            Assert.Single(h.Core.PracownicyExt);
        }

        /// <summary>
        /// Only SHC is in the task table at first; logs exist for SHC on 10 January and 10 February
        /// 2024 and for SHG on 15 January 2024. The closing list is empty with its default period,
        /// returns only SHC's 10 January log for January 2024 although SHG's log also falls in that
        /// month, and returns two rows with FromTo.Empty.
        /// </summary>
        [Fact]
        public void LogiZadanAutomatycznych()
        {
            var h = new Host();
            var (shc, shg) = (new AutoTask { Symbol = "SHC" }, new AutoTask { Symbol = "SHG" });
            h.Core.AutoTasks.AddRow(shc);
            foreach (var (zadanie, data) in new[] { (shc, new Date(2024, 1, 10)), (shc, new Date(2024, 2, 10)), (shg, new Date(2024, 1, 15)) })
                h.Core.AutoTasksLog.AddRow(new AutoTaskLog { AutoTask = zadanie, Data = data });
            var zamkniecia = new AutoTaskLogCloseViewInfo();

            Assert.Empty(zamkniecia.Open(h.Context));
            // WParams is read back from the Context after the first Open, and changing its Okres
            // changes what the next Open returns.
            h.Context.Get(out AutoTaskLogCloseViewInfo.WParams pars);
            pars.Okres = (FromTo)new YearMonth(2024, 1);
            Assert.Equal(new Date(2024, 1, 10), Assert.IsType<AutoTaskLog>(Assert.Single(zamkniecia.Open(h.Context))).Data);
            pars.Okres = FromTo.Empty;
            Assert.Equal(2, zamkniecia.Open(h.Context).Cast<object>().Count());

            // On its own Context the generating list is empty at first; once SHG joins the task
            // table and the period is FromTo.Empty, its single row is an AutoTaskLog for SHG.
            var generowanie = new AutoTaskLogGenViewInfo();
            var context = new Context(h.Session);
            Assert.Empty(generowanie.Open(context));
            h.Core.AutoTasks.AddRow(shg);
            context.Get(out AutoTaskLogGenViewInfo.WParams parsGen);
            parsGen.Okres = FromTo.Empty;
            Assert.Same(shg, Assert.IsType<AutoTaskLog>(Assert.Single(generowanie.Open(context))).AutoTask);
        }

        /// <summary>
        /// Minimal subclasses that return every employee, so the tests see what the list bases add:
        /// visibility, stored parameters and edit permissions.
        /// </summary>
        class ListaKierownika : KierownikNetBaseViewInfo<Pracownik>
        {
            protected override View ViewCreate(WnioskiNetParams pars) => pars.Session.GetKadry().Pracownicy.CreateView();
        }

        class ListaPracownika : PracownikNetBaseViewInfo<Pracownik>
        {
            protected override View ViewCreate(WnioskiNetParams pars) => pars.Session.GetKadry().Pracownicy.CreateView();
        }

        class ListaStandardowa : StandardBaseViewInfo<Pracownik>
        {
            protected override View ViewCreate(WnioskiParams pars) => pars.Session.GetKadry().Pracownicy.CreateView();
        }

        /// <summary>
        /// With a web user hosted by JAN, the only employee, both web bases are visible; each,
        /// opened on a fresh Context, shows JAN, stores WnioskiNetParams there and forbids adding,
        /// editing and removing. The standard base allows adding and stores WnioskiParams. A web
        /// user hosted by a Wydzial hides both web bases.
        /// </summary>
        [Fact]
        public void BazyListWeb()
        {
            var h = new Host();
            h.Login.WebUserInstance = new WebUser(h.Pracownik("JAN"));
            Assert.True(KierownikNetBaseViewInfo<Pracownik>.IsVisible(h.Context) && PracownikNetBaseViewInfo<Pracownik>.IsVisible(h.Context));

            foreach (var lista in new ViewInfo[] { new ListaKierownika(), new ListaPracownika() })
            {
                var context = new Context(h.Session);
                var view = lista.Open(context);
                Assert.Equal("JAN", Kody(view));
                Assert.True(context.Contains(typeof(WnioskiNetParams)));
                Assert.False(view.AllowNew || view.AllowUpdate || view.AllowRemove);
            }
            var standard = new ListaStandardowa().Open(h.Context);
            Assert.Equal("JAN", Kody(standard));
            Assert.True(standard.AllowNew && h.Context.Contains(typeof(WnioskiParams)));

            h.Login.WebUserInstance = new WebUser(new Wydzial());
            Assert.False(KierownikNetBaseViewInfo<Pracownik>.IsVisible(h.Context) || PracownikNetBaseViewInfo<Pracownik>.IsVisible(h.Context));
        }

        /// <summary>
        /// Empty subclass so the test can call GetTrescPL on an instance.
        /// </summary>
        class Rozszerzenie : GenercExt<IWniosek> { }

        /// <summary>
        /// RaportyStrukturaExtender takes Kierownik from the Context's employee, and GetTrescPL
        /// returns Urlop unchanged.
        /// </summary>
        [Fact]
        public void DrobnePomocnicze()
        {
            var h = new Host();
            var jan = h.Pracownik("JAN");
            h.Context.Set(jan);
            Assert.Same(jan, h.Context.Create<RaportyStrukturaExtender>().Kierownik);
            Assert.Equal("Urlop", new Rozszerzenie().GetTrescPL("Urlop"));
        }
    }
}
