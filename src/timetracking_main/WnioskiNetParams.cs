/*
 * Holds the filter settings of a list: a period, an employee, four kinds of definition, a "latest
 * only" switch and a reference day. Each value lives in the context slot for its type, and every
 * setter persists all nine properties under one key. The GetList methods return lookups or views:
 * the logged-in web user's subordinates for the employee properties, and unblocked or active
 * definitions for the others. The IsReadOnly methods read a private copy of the switch, so that
 * the period and the reference day are never both editable.
 */
using dorbenor.timetracking.Core;
using Soneta.Business;
using Soneta.Kadry;
using Soneta.Kalend;
using Soneta.Types;
using System;
using System.Collections.Generic;

namespace dorbenor.timetracking
{
    public class WnioskiNetParams : ContextBase
    {
        #region Constructor/Destructor

        public WnioskiNetParams(Context context)
            : base(context)
        {
            // The base date is the context's ActualDate when one is present, otherwise today. The
            // period starts as the whole year of that date.
            Date dateTime = (base.Context.Contains(typeof(ActualDate)) ? ((ActualDate)base.Context[typeof(ActualDate)]).Actual : Date.Today);
            this.Okres = FromTo.Year(dateTime.Year);
            // Ostatni starts off. Its setter also sets _ostatni to false, leaving Okres editable
            // and Dzien read-only until Load reads the stored switch.
            this.Ostatni = false;

            Load();
        }

        #endregion

        #region Properties

        [Caption("Okres")]
        public FromTo Okres
        {
            get
            {
                if (!base.Context.Contains(typeof(FromTo)))
                {
                    return FromTo.Empty;
                }
                return (FromTo)this.Context[typeof(FromTo)];
            }
            set
            {
                base.Context[typeof(FromTo)] = value;
                this.Save();
            }
        }

        /// <summary>
        /// Pracownik and PracownikCr both read and write the single Pracownik slot. Both therefore
        /// always return the same employee, and setting one replaces the other.
        /// </summary>
        [Caption("Pracownik")]
        public Pracownik Pracownik
        {
            get
            {
                if (!base.Context.Contains(typeof(Pracownik)))
                {
                    return null;
                }
                return (Pracownik)this.Context[typeof(Pracownik)];
            }
            set
            {
                this.Context[typeof(Pracownik)] = value;
                this.Save();
            }
        }

        [Caption("Pracownik")]
        public Pracownik PracownikCr
        {
            get
            {
                if (!base.Context.Contains(typeof(Pracownik)))
                {
                    return null;
                }
                return (Pracownik)this.Context[typeof(Pracownik)];
            }
            set
            {
                this.Context[typeof(Pracownik)] = value;
                this.Save();
            }
        }

        [Caption("Definicja")]
        public DefinicjaBadaniaLekarskiego DefinicjaBadaniaLekarskiego
        {
            get
            {
                if (!base.Context.Contains(typeof(DefinicjaBadaniaLekarskiego)))
                {
                    return null;
                }
                return (DefinicjaBadaniaLekarskiego)this.Context[typeof(DefinicjaBadaniaLekarskiego)];
            }
            set
            {
                this.Context[typeof(DefinicjaBadaniaLekarskiego)] = value;
                this.Save();
            }
        }

        [Caption("Definicja")]
        public Soneta.Kalend.DefinicjaLimitu DefinicjaLimitu
        {
            get
            {
                if (!base.Context.Contains(typeof(Soneta.Kalend.DefinicjaLimitu)))
                {
                    return null;
                }
                return (Soneta.Kalend.DefinicjaLimitu)this.Context[typeof(Soneta.Kalend.DefinicjaLimitu)];
            }
            set
            {
                this.Context[typeof(Soneta.Kalend.DefinicjaLimitu)] = value;
                this.Save();
            }
        }

        /// <summary>
        /// The switch is stored in the context slot for bool, so any other bool kept in this
        /// context shares it. The setter also copies the value into _ostatni for the read-only
        /// checks.
        /// </summary>
        [Caption("Tylko ostatni")]
        public bool Ostatni
        {
            get
            {
                if (!base.Context.Contains(typeof(bool)))
                {
                    return false;
                }
                return (bool)this.Context[typeof(bool)];
            }
            set
            {
                _ostatni = value;
                this.Context[typeof(bool)] = value;
                this.Save();
            }
        }

        [Caption("Stan na dzień")]
        public Date Dzien
        {
            get
            {
                // Without a Date in the context, the reference day defaults to today.
                if (!base.Context.Contains(typeof(Date)))
                {
                    return Date.Today;
                }
                return (Date)this.Context[typeof(Date)];
            }
            set
            {
                this.Context[typeof(Date)] = value;
                this.Save();
            }
        }

        [Caption("Definicja")]
        public Soneta.Kalend.DefinicjaNieobecnosci DefinicjaNieobecnosci
        {
            get
            {
                if (!base.Context.Contains(typeof(Soneta.Kalend.DefinicjaNieobecnosci)))
                {
                    return null;
                }
                return (Soneta.Kalend.DefinicjaNieobecnosci)this.Context[typeof(Soneta.Kalend.DefinicjaNieobecnosci)];
            }
            set
            {
                this.Context[typeof(Soneta.Kalend.DefinicjaNieobecnosci)] = value;
                this.Save();
            }
        }

        [Caption("Definicja")]
        public DefinicjaSzkoleniaBHP DefinicjaSzkoleniaBHP
        {
            get
            {
                if (!base.Context.Contains(typeof(DefinicjaSzkoleniaBHP)))
                {
                    return null;
                }
                return (DefinicjaSzkoleniaBHP)this.Context[typeof(DefinicjaSzkoleniaBHP)];
            }
            set
            {
                this.Context[typeof(DefinicjaSzkoleniaBHP)] = value;
                this.Save();
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Starts from the logged-in web user's host record. That employee is looked up again by ID
        /// in this session's employee table. Subordinates are then collected for the structure type
        /// taken from the module configuration. With a null host, the list stays empty.
        /// </summary>
        public object GetListPracownik()
        {
            List<Pracownik> queryList = new List<Pracownik>();

            var user = base.Session.Login.WebUserInstance;


            // A host of any type other than Pracownik makes this cast throw. A null host passes
            // through as null.
            Pracownik pracownikUser = (Pracownik)user.Host;

            Pracownik pracownik = pracownikUser == null ? null : base.Session.GetKadry().Pracownicy[pracownikUser.ID];


            if (pracownik != null)
            {
                var typStruktury = base.Session.TimeTrackingCoreConfig().TypStruktury.ToTypStruktury();

                queryList.AddRange(StrukturaWniosek.GetPodwładniKier(pracownik,typStruktury));
            }

            var lup = new Soneta.Business.LookupInfo.EnumerableItem("T", queryList, "Kod");
            lup.ComboBox = false;

            return lup;
        }

        public object GetListPracownikCr()
        {
            List<Pracownik> queryList = new List<Pracownik>();

            var user = base.Session.Login.WebUserInstance;


            Pracownik pracownikUser = (Pracownik)user.Host;

            Pracownik pracownik = pracownikUser == null ? null : base.Session.GetKadry().Pracownicy[pracownikUser.ID];

            if (pracownik != null)
            {
                // When the configuration's StrukturaCr flag is set, subordinates come from the CR
                // structure. Otherwise they come from the configured type, as in GetListPracownik.
                var typStruktury = base.Session.TimeTrackingCoreConfig().StrukturaCr ? 
                    Enums.TypStruktury.CR : base.Session.TimeTrackingCoreConfig().TypStruktury.ToTypStruktury() ;

                queryList.AddRange(StrukturaWniosek.GetPodwładniKier(pracownik, typStruktury));
            }

            var lup = new Soneta.Business.LookupInfo.EnumerableItem("T", queryList, "Kod");
            lup.ComboBox = false;

            return lup;
        }

        public object GetListDefinicjaBadaniaLekarskiego()
        {

            // Only definitions with Blokada false are listed, read through the name key.
            RowCondition rc = new Soneta.Business.FieldCondition.Equal("Blokada", false);

            return base.Context.GetKadry().DefBadanLek.WgNazwy[rc].CreateView();
        }

        public object GetListDefinicjaLimitu()
        {

            // The same unblocked-only filter is applied to limit definitions, read through their
            // name key.
            RowCondition rc = new Soneta.Business.FieldCondition.Equal("Blokada", false);

            return base.Context.GetKalend().DefinicjeLimitow.WgNazwy[rc].CreateView();
        }

        public object GetListDefinicjaNieobecnosci()
        {
            // Absence definitions come from DefNieobecnosci.AktywneDefinicje rather than from a
            // Blokada filter.
            return Soneta.Kalend.DefNieobecnosci.AktywneDefinicje(base.Context);
        }

        public object GetListDefinicjaSzkoleniaBHP()
        {

            // Health and safety training definitions use the same unblocked-only filter and name
            // key.
            RowCondition rc = new Soneta.Business.FieldCondition.Equal("Blokada", false);

            return base.Context.GetKadry().DefSzkolenBHP.WgNazwy[rc].CreateView();
        }

        /// <summary>
        /// Example: with Ostatni on, IsReadOnlyOkres is true and IsReadOnlyDzien is false, so only
        /// the reference day can be edited. With Ostatni off, only the period can be edited.
        /// </summary>
        public bool IsReadOnlyOkres()
        {
            return _ostatni;
        }

        public bool IsReadOnlyDzien()
        {
            return !_ostatni;
        }

        #endregion

        #region Private fields

        private const string Key = "KierownikNetInfoPracownicyParams";
        /// <summary>
        /// Mirrors Ostatni for the read-only checks. It starts true, but the constructor's
        /// assignment of Ostatni sets it to false before Load copies the stored switch into it.
        /// </summary>
        private bool _ostatni = true;

        #endregion

        #region Private Methods
        /// <summary>
        /// Wczytanie ustawień
        /// </summary>
        protected void Load()
        {
            // The current month is passed as the extra argument for Okres, not the whole year set
            // in the constructor.
            base.SetContext(typeof(FromTo), this.Context.LoadProperty<FromTo>(this, "Okres", Key, FromTo.Month(Date.Today)));
            base.SetContext(typeof(Pracownik), this.Context.LoadProperty(this, "Pracownik", Key));
            // Both employee properties load into the one Pracownik slot, so the value read for
            // PracownikCr is the one that remains.
            base.SetContext(typeof(Pracownik), this.Context.LoadProperty(this, "PracownikCr", Key));
            base.SetContext(typeof(DefinicjaBadaniaLekarskiego), this.Context.LoadProperty(this, "DefinicjaBadaniaLekarskiego", Key));
            base.SetContext(typeof(Soneta.Kalend.DefinicjaLimitu), this.Context.LoadProperty(this, "DefinicjaLimitu", Key));
            base.SetContext(typeof(bool), this.Context.LoadProperty(this, "Ostatni", Key));
            // This copy is refreshed here because SetContext writes the bool slot directly and
            // does not pass through the Ostatni setter.
            _ostatni = this.Ostatni;
            base.SetContext(typeof(Date), this.Context.LoadProperty(this, "Dzien", Key));
            base.SetContext(typeof(Soneta.Kalend.DefinicjaNieobecnosci), this.Context.LoadProperty(this, "DefinicjaNieobecnosci", Key));
            base.SetContext(typeof(DefinicjaSzkoleniaBHP), this.Context.LoadProperty(this, "DefinicjaSzkoleniaBHP", Key));
        }

        /// <summary>
        /// Zapis ustawień
        /// </summary>
        protected void Save()
        {
            // Every setter calls Save, so all nine properties are written whenever any one of them
            // changes.
            this.Context.SaveProperty(this, "Okres", Key);
            this.Context.SaveProperty(this, "Pracownik", Key);
            this.Context.SaveProperty(this, "PracownikCr", Key);
            this.Context.SaveProperty(this, "DefinicjaBadaniaLekarskiego", Key);
            this.Context.SaveProperty(this, "DefinicjaLimitu", Key);
            this.Context.SaveProperty(this, "Ostatni", Key);
            this.Context.SaveProperty(this, "Dzien", Key);
            this.Context.SaveProperty(this, "DefinicjaNieobecnosci", Key);
            this.Context.SaveProperty(this, "DefinicjaSzkoleniaBHP", Key);
        }

        #endregion
    }
}
