/*
 * Shows request-structure rows of type CR, either all of them or only those of the employee chosen
 * in the parameters. InitContext puts one WParams into the context. CreateView reads it, sets the
 * allowed new-row types, and builds the view from the same parameters.
 */
using dorbenor.timetracking.Core;
using Soneta.Business;
using Soneta.Kadry;
using Soneta.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace dorbenor.timetracking.General
{
    public class StrukturaWniosekCrViewInfo : ViewInfo
    {
        #region CONTEXT
        public class WParams : StrukturaParams
        {
            #region Constructor/Destructor
            /// <summary>
            /// The StrukturaParams constructor has already set defaults and loaded stored values.
            /// This constructor clears the employee and then loads the stored settings again.
            /// </summary>
            public WParams(Context context) : base(context)
            {
                this.Pracownik = null;

                Load();
            }

            #endregion

        }
        #endregion

        #region Constructor

        public StrukturaWniosekCrViewInfo()
        {
            base.ResourceName = "StrukturaWniosekCr";
            base.InitContext += this.StrukturaWniosekCrViewInfo_InitContext;
            base.CreateView += this.StrukturaWniosekCrViewInfo_CreateView;
        }

        #endregion

        #region Private methods

        private void StrukturaWniosekCrViewInfo_InitContext(object sender, ContextEventArgs args)
        {
            // An existing WParams is kept, so an employee already chosen survives a repeated
            // initialisation.
            if (!args.Context.Contains(typeof(WParams)))
            {
                args.Context.Set(new WParams(args.Context));
            }
        }

        // Tworzenie widoku
        private void StrukturaWniosekCrViewInfo_CreateView(object sender, CreateViewEventArgs args)
        {
            WParams pars;
            if (!args.Context.Get(out pars))
            {
                return;
            }
            // New-row types are set before the view is built, and both use the same parameters.
            base.NewRows = NewRowAttrs(pars);
            args.View = this.ViewCreate(pars);
        }

        #endregion

        #region Protectedmethod
        protected View ViewCreate(WParams pars)
        {
            TimeTrackingCoreModule mtb = TimeTrackingCoreModule.GetInstance(pars.Session);

            // With no employee selected, every CR structure is listed. Otherwise the key on
            // employee and type narrows the list to that employee's CR rows.
            if (pars.Pracownik == null)
            {
                return mtb.StrukturyWniosek.WgTypStruktury[Enums.TypStruktury.CR].CreateView();
            }
            else
            {
                return mtb.StrukturyWniosek.WgPracownikTyp[pars.Pracownik, Enums.TypStruktury.CR].CreateView();
            }
        }

        // tworzenie nowych obiektów
        public NewRowAttribute[] NewRowAttrs(WParams pars)
        {
            // Only one row type is offered, StrukturaWniosekKierownikCr. The check below makes
            // that first entry the default when a new row is added.
            List<NewRowAttribute> r = new List<NewRowAttribute>();

            r.Add(new NewRowAttribute(typeof(StrukturaWniosekKierownikCr)));

            if (r.Count > 0)
            {
                r[0].Default = true;
            }

            return r.ToArray();
        }

        #endregion

    }

}
