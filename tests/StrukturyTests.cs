/*
 * xUnit tests for the structure rows: the structure lists and their parameters, the employee tabs
 * of StrukturaExtender, the worker that picks a request's superior, and facts read from an
 * employee's history. Rows are added through Host.Struktura and read back as employee>manager
 * codes, and the tests flip TypStruktury, StrukturaCr and StrukturaDzial between calls to show
 * which structure kind each call reads.
 */
using System;
using System.Linq;
using dorbenor.timetracking.Core;
using dorbenor.timetracking.Enums;
using dorbenor.timetracking.Extender;
using dorbenor.timetracking.General;
using Soneta.Business;
using Soneta.Business.App;
using Soneta.Business.Db;
using Soneta.Business.LookupInfo;
using Soneta.Kadry;
using Soneta.Kalend;
using Soneta.Types;
using static dorbenor.timetracking.Tests.Host;

namespace dorbenor.timetracking.Tests
{
    public class StrukturyTests
    {
        /// <summary>
        /// The main list shows only standard rows, in insertion order, until TypStruktury is SDC,
        /// when it shows only the SDC row; ResourceName and the default new-row type follow the
        /// same switch. Back on the standard setting, WParams.Pracownik set to ANNA leaves only her
        /// row.
        /// </summary>
        [Fact]
        public void ListaStrukturyWgKonfiguracji()
        {
            var h = new Host();
            var (kier, jan, anna) = (h.Pracownik("KIER"), h.Pracownik("JAN"), h.Pracownik("ANNA"));
            h.Struktura(typeof(StrukturaWniosekKierownik), jan, kier);
            h.Struktura(typeof(StrukturaWniosekKierownik), anna, kier);
            h.Struktura(typeof(StrukturaWniosekKierownikSdc), jan, anna);
            var lista = new StrukturaWniosekViewInfo();

            Assert.Equal("JAN>KIER,ANNA>KIER", Kody(lista.Open(h.Context)));
            Assert.Equal(("StrukturaWniosek", typeof(StrukturaWniosekKierownik)), (lista.ResourceName, lista.NewRows.Single(n => n.Default).Type));

            h.Config.TypStruktury = TypStrukturyUI.SDC;
            Assert.Equal("JAN>ANNA", Kody(lista.Open(h.Context)));
            Assert.Equal(("StrukturaWniosekSdc", typeof(StrukturaWniosekKierownikSdc)), (lista.ResourceName, lista.NewRows.Single(n => n.Default).Type));

            h.Config.TypStruktury = TypStrukturyUI.Standardowa;
            h.Context.Get(out StrukturaWniosekViewInfo.WParams pars);
            pars.Pracownik = anna;
            Assert.Equal("ANNA>KIER", Kody(lista.Open(h.Context)));
        }

        /// <summary>
        /// The empty first result shows each list skips the standard row. A row of the list's
        /// default NewRows type and one of typWiersza then both appear, and each list's nested
        /// WParams is a StrukturaParams whose Pracownik narrows the list to ANNA.
        /// </summary>
        [Theory]
        [InlineData(typeof(StrukturaWniosekHrViewInfo), typeof(StrukturaWniosekKierownikHr))]
        [InlineData(typeof(StrukturaWniosekCrViewInfo), typeof(StrukturaWniosekKierownikCr))]
        [InlineData(typeof(StrukturaWniosekDzialViewInfo), typeof(StrukturaWniosekDzial))]
        public void ListyStrukturHrCrDzialow(Type typListy, Type typWiersza)
        {
            var h = new Host();
            var (kier, jan, anna) = (h.Pracownik("KIER"), h.Pracownik("JAN"), h.Pracownik("ANNA"));
            h.Struktura(typeof(StrukturaWniosekKierownik), jan, anna);
            var lista = (ViewInfo)Activator.CreateInstance(typListy);
            Assert.Empty(lista.Open(h.Context));

            // Wiersze z typu NewRows listy, jak tworzy je host.
            h.Struktura(lista.NewRows.Single(n => n.Default).Type, jan, kier);
            h.Struktura(typWiersza, anna, kier);
            Assert.Equal("JAN>KIER,ANNA>KIER", Kody(lista.Open(h.Context)));

            ((StrukturaParams)h.Context[typListy.GetNestedType("WParams")]).Pracownik = anna;
            Assert.Equal("ANNA>KIER", Kody(lista.Open(h.Context)));
        }

        /// <summary>
        /// Every structure kind gets rows for JAN and ANNA, and the Context holds JAN's
        /// PracHistoria. With SDC configured, View, ViewHR, ViewCr and ViewDzial each return JAN's
        /// single row of their own kind, in the order of typy, with that kind as default new row;
        /// the standard rows, last in typy, appear in none of them.
        /// </summary>
        [Fact]
        public void ZakladkiStrukturPracownika()
        {
            var h = new Host();
            var (kier, jan, anna) = (h.Pracownik("KIER"), h.Pracownik("JAN"), h.Pracownik("ANNA"));
            var typy = new[] { typeof(StrukturaWniosekKierownikSdc), typeof(StrukturaWniosekKierownikHr), typeof(StrukturaWniosekKierownikCr), typeof(StrukturaWniosekDzial), typeof(StrukturaWniosekKierownik) };
            foreach (var typ in typy)
            {
                h.Struktura(typ, jan, kier);
                h.Struktura(typ, anna, kier);
            }
            h.Config.TypStruktury = TypStrukturyUI.SDC;
            h.Context.Set(new PracHistoria { Pracownik = jan });
            var ext = h.Context.Create<StrukturaExtender>();

            var zakladki = new[] { ext.View(), ext.ViewHR(), ext.ViewCr(), ext.ViewDzial() };
            for (int i = 0; i < zakladki.Length; i++)
            {
                var wiersz = Assert.Single(zakladki[i].Open(h.Context).Cast<StrukturaWniosek>());
                Assert.Equal((typy[i], jan), (wiersz.GetType(), wiersz.Pracownik));
                Assert.Equal(typy[i], zakladki[i].NewRows.Single(n => n.Default).Type);
            }
            Assert.Throws<ArgumentOutOfRangeException>(() => ext.NewRowAttrs(h.Session, TypStruktury.NadglownaStruktura));

            (bool, bool, bool) Widoczne() => (StrukturaExtender.IsVisibilityHr(h.Context), StrukturaExtender.IsVisibilityCr(h.Context), StrukturaExtender.IsVisibilityDzial(h.Context));
            // With SDC configured the HR tab stays hidden, CR shows once StrukturaCr is on, and
            // the department tab once StrukturaDzial is also on.
            h.Config.StrukturaCr = true;
            Assert.Equal((false, true, false), Widoczne());
            h.Config.StrukturaDzial = true;
            Assert.Equal((false, true, true), Widoczne());
        }

        /// <summary>
        /// JAN has KIER as standard manager and SDC as SDC manager, with SDC configured. The
        /// desktop list still gives KIER, while the web lookup is a combo box with SDC; setting
        /// PrzelozonyNet writes SDC to both the request's Kierownik and Przelozony, and the field
        /// stays editable. With no employee on the request both lists are null, not empty.
        /// </summary>
        [Fact]
        public void PrzelozonyWniosku()
        {
            var h = new Host();
            var (kier, sdc, jan) = (h.Pracownik("KIER"), h.Pracownik("SDC"), h.Pracownik("JAN"));
            h.Struktura(typeof(StrukturaWniosekKierownik), jan, kier);
            h.Struktura(typeof(StrukturaWniosekKierownikSdc), jan, sdc);
            h.Config.TypStruktury = TypStrukturyUI.SDC;
            var wniosek = h.Wniosek(jan);
            var worker = h.Context.Create<PrzelozeniBackupWorker>();

            Assert.Equal(new[] { kier }, worker.GetListPrzelozony());
            var lookup = (EnumerableItem)worker.GetListPrzelozonyNet();
            Assert.True(lookup.ComboBox);
            Assert.Equal("SDC", Kody(lookup.Items));

            worker.PrzelozonyNet = sdc;
            Assert.Equal((sdc, sdc), (wniosek.Kierownik, worker.Przelozony));
            Assert.False(worker.IsReadOnlyPrzelozonyNet());

            wniosek.Pracownik = null;
            Assert.Null(worker.GetListPrzelozony());
            Assert.Null(worker.GetListPrzelozonyNet());
        }

        /// <summary>
        /// A worker made with new() and one on a read-only session holding a request both report
        /// PrzelozonyNet as read-only.
        /// </summary>
        [Fact]
        public void PrzelozonyTylkoDoOdczytu()
        {
            Assert.True(new PrzelozeniBackupWorker().IsReadOnlyPrzelozonyNet());
            var h = new Host(readOnly: true);
            h.Wniosek(h.Pracownik("JAN"));
            Assert.True(h.Context.Create<PrzelozeniBackupWorker>().IsReadOnlyPrzelozonyNet());
        }

        /// <summary>
        /// Only a new web request with no superior chosen takes the employee's manager from the HR
        /// records, here KIER; on the desktop, after Session.Save, or with INNY already set, the
        /// request keeps what it had.
        /// </summary>
        [Fact]
        public void NowyWniosekWebBierzeKierownikaZKadr()
        {
            // Each call builds its own Host, so the four cases share no rows; the result is the
            // Kod of the superior the worker sees, or null.
            string Przelozony(bool web, bool zapisany, string ustawiony)
            {
                var h = new Host();
                var (kier, jan) = (h.Pracownik("KIER"), h.Pracownik("JAN"));
                jan.Kierownik = kier;
                if (web)
                    h.Login.WebUserInstance = new WebUser(jan);
                var wniosek = h.Wniosek(jan);
                wniosek.Kierownik = ustawiony == null ? null : h.Pracownik(ustawiony);
                if (zapisany)
                    h.Session.Save();
                return h.Context.Create<PrzelozeniBackupWorker>().Wniosek.Kierownik?.Kod;
            }

            Assert.Equal("KIER", Przelozony(web: true, zapisany: false, ustawiony: null));
            Assert.Null(Przelozony(web: false, zapisany: false, ustawiony: null));
            Assert.Null(Przelozony(web: true, zapisany: true, ustawiony: null));
            Assert.Equal("INNY", Przelozony(web: true, zapisany: false, ustawiony: "INNY"));
        }

        /// <summary>
        /// Only JAN's 2021 history carries the calendar, so with ActualDate 1 March 2021 it is
        /// found through that history. The working-time system maps to Ruchomy, Równoważny and
        /// Standardowy until a TypKalendarza feature value and a feature definition of that name
        /// both exist, when Zmianowy is returned. DomyslnyKierownik follows TypStruktury: KIER when
        /// standard, SDC when SDC.
        /// </summary>
        [Fact]
        public void FaktyHistoriiPracownika()
        {
            var h = new Host();
            var (kier, sdc, jan) = (h.Pracownik("KIER"), h.Pracownik("SDC"), h.Pracownik("JAN"));
            h.Struktura(typeof(StrukturaWniosekKierownik), jan, kier);
            h.Struktura(typeof(StrukturaWniosekKierownikSdc), jan, sdc);
            var kalendarz = new Kalendarz();
            jan.Historie.Add(new PracHistoria { Pracownik = jan, Aktualnosc = FromTo.Year(2020) });
            jan.Historie.Add(new PracHistoria { Pracownik = jan, Aktualnosc = FromTo.Year(2021) });
            jan.Historie[1].Etat.Kalendarz = kalendarz;
            h.Context.Set(jan);
            h.Context.Set(new ActualDate(new Date(2021, 3, 1)));
            var ext = h.Context.Create<PracHistorieExtender>();

            foreach (var (system, nazwa) in new[] { (Kalendarz.SystemyCzasuPracy.Ruchomy, "Ruchomy"), (Kalendarz.SystemyCzasuPracy.Rownowazny, "Równoważny"), (Kalendarz.SystemyCzasuPracy.Standardowy, "Standardowy") })
            {
                kalendarz.SystemCzasuPracy = system;
                Assert.Equal(nazwa, ext.TypKalendara);
            }
            kalendarz.Features["TypKalendarza"] = "Zmianowy";
            BusinessModule.GetInstance(h.Session).FeatureDefs.AddRow(new FeatureDefinition { Name = "TypKalendarza" });
            Assert.Equal("Zmianowy", ext.TypKalendara);

            Assert.Same(kier, ext.DomyslnyKierownik);
            h.Config.TypStruktury = TypStrukturyUI.SDC;
            Assert.Same(sdc, ext.DomyslnyKierownik);
        }
    }
}
