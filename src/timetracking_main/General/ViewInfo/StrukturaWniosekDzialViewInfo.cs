/*
 * Lists department request structures: with no employee in the params it shows every structure of
 * type Dzialy, otherwise only that employee's, and each view creation also sets
 * StrukturaWniosekDzial as the default new-row type.
 */
using dorbenor.timetracking.Core;
using Soneta.Business;
using System.Collections.Generic;
using System.Linq;

namespace dorbenor.timetracking.General
{
    public class StrukturaWniosekDzialViewInfo : ViewInfo
    {

        public StrukturaWniosekDzialViewInfo()
        {
            ResourceName = "StrukturaWniosekDzial";
            InitContext += StrukturaWniosekDzialViewInfo_InitContext;
            CreateView += StrukturaWniosekDzialViewInfo_CreateView;
        }

        void StrukturaWniosekDzialViewInfo_InitContext(object sender, ContextEventArgs args)
        {
            if (!args.Context.Contains(typeof(WParams)))
                args.Context.Set(new WParams(args.Context));
        }

        void StrukturaWniosekDzialViewInfo_CreateView(object sender, CreateViewEventArgs args)
        {
            WParams pars;
            if (!args.Context.Get(out pars))
                return;
            // NewRows is reassigned on every view creation, before the view is built.
            NewRows = NewRowAttrs(pars);
            args.View = ViewCreate(pars);
        }

        protected View ViewCreate(WParams pars)
        {
            var mtb = TimeTrackingCoreModule.GetInstance(pars.Session);
            if (pars.Pracownik == null)
                return mtb.StrukturyWniosek.WgTypStruktury[Enums.TypStruktury.Dzialy].CreateView();

            // Rows are cast to StrukturaWniosekDzial and copied into a list; Cast throws if any
            // row is of another class.
            var buforIq = mtb.StrukturyWniosek.WgPracownikTyp[pars.Pracownik, Enums.TypStruktury.Dzialy]
                .Cast<StrukturaWniosekDzial>();

            // The copied list is wrapped in a View over the WgPracownik key.
            return new View(mtb.StrukturyWniosek.WgPracownik, buforIq.ToList());
        }

        public NewRowAttribute[] NewRowAttrs(WParams pars)
        {
            List<NewRowAttribute> result =
                new List<NewRowAttribute>()
                {
                    new NewRowAttribute(typeof(StrukturaWniosekDzial)),
                };
            // The list always holds one entry here, so this check always passes.
            if (result.Count > 0)
                result[0].Default = true;
            return result.ToArray();
        }

        #region class WParams
  
        public class WParams : StrukturaParams
        {
            public WParams(Context context) : base(context)
            {
                // Pracownik is null before Load() runs, so unless Load sets one the view covers
                // all employees.
                Pracownik = null;
                Load();
            }
        }

        #endregion
    }
}
