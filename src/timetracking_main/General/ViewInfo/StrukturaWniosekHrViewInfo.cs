/*
 * Lists HR request structures: with no employee in the params it shows all structures of type HR,
 * otherwise only that employee's, and each view creation sets StrukturaWniosekKierownikHr as the
 * default new-row type.
 */
using dorbenor.timetracking.Core;
using dorbenor.timetracking.Enums;
using Soneta.Business;
using System.Collections.Generic;

namespace dorbenor.timetracking.General
{
    public class StrukturaWniosekHrViewInfo : ViewInfo
    {

        public StrukturaWniosekHrViewInfo()
        {
            ResourceName = "StrukturaWniosekHr";
            InitContext += StrukturaWniosekHrViewInfo_InitContext;
            CreateView += StrukturaWniosekHrViewInfo_CreateView;
        }

        void StrukturaWniosekHrViewInfo_InitContext(object sender, ContextEventArgs args)
        {
            // An existing WParams in the context is kept; a new one is made only when missing.
            if (!args.Context.Contains(typeof(WParams)))
                args.Context.Set(new WParams(args.Context));
        }

        void StrukturaWniosekHrViewInfo_CreateView(object sender, CreateViewEventArgs args)
        {
            WParams pars;
            if (!args.Context.Get(out pars))
                return;
            // NewRows is set before the view on every creation.
            NewRows = NewRowAttrs(pars);
            args.View = ViewCreate(pars);
        }

        protected View ViewCreate(WParams pars)
        {
            var mtb = TimeTrackingCoreModule.GetInstance(pars.Session);
            // Both branches build the view straight from an index key, with no copying.
            if (pars.Pracownik == null)
                return mtb.StrukturyWniosek.WgTypStruktury[TypStruktury.HR].CreateView();
            return mtb.StrukturyWniosek.WgPracownikTyp[pars.Pracownik, TypStruktury.HR].CreateView();
        }

        public NewRowAttribute[] NewRowAttrs(WParams pars)
        {
            List<NewRowAttribute> result =
                new List<NewRowAttribute>()
                {
                    new NewRowAttribute(typeof(StrukturaWniosekKierownikHr)),
                };
            // With the single entry above, this always marks StrukturaWniosekKierownikHr as the
            // default.
            if (result.Count > 0)
                result[0].Default = true;
            return result.ToArray();
        }

        #region class WParams
  
        public class WParams : StrukturaParams
        {
            public WParams(Context context) : base(context)
            {
                // Pracownik is null before Load(); it stays null, giving the all-HR branch, unless
                // Load sets it.
                Pracownik = null;
                Load();
            }
        }

        #endregion
    }
}
