/*
 * Lists request structures of the type chosen in the time-tracking config, for one employee or for
 * all when none is set, and on each view creation picks both the resource name and the new-row
 * type from that same setting.
 */
using dorbenor.timetracking.Core;
using dorbenor.timetracking.Enums;
using Soneta.Business;
using System.Collections.Generic;

namespace dorbenor.timetracking.General
{
    public class StrukturaWniosekViewInfo : ViewInfo
    {

        public StrukturaWniosekViewInfo()
        {
            // No ResourceName is set here; NewRowAttrs sets it when the view is created.
            InitContext += StrukturaWniosekViewInfo_InitContext;
            CreateView += StrukturaWniosekViewInfo_CreateView;
        }

        void StrukturaWniosekViewInfo_InitContext(object sender, ContextEventArgs args)
        {
            if (!args.Context.Contains(typeof(WParams)))
                args.Context.Set(new WParams(args.Context));
        }

        void StrukturaWniosekViewInfo_CreateView(object sender, CreateViewEventArgs args)
        {
            WParams pars;
            if (!args.Context.Get(out pars))
                return;
            // NewRowAttrs runs first, so ResourceName and NewRows match the current config before
            // the view is built.
            NewRows = NewRowAttrs(pars);
            args.View = ViewCreate(pars);
        }

        protected View ViewCreate(WParams pars)
        {
            var config = pars.Session.TimeTrackingCoreConfig();
            var mtb = TimeTrackingCoreModule.GetInstance(pars.Session);
            if (pars.Pracownik == null)
                return mtb.StrukturyWniosek.WgTypStruktury[config.TypStruktury.ToTypStruktury()].CreateView();
            return mtb.StrukturyWniosek.WgPracownikTyp[pars.Pracownik, config.TypStruktury.ToTypStruktury()].CreateView();
        }

        public NewRowAttribute[] NewRowAttrs(WParams pars)
        {
            List<NewRowAttribute> result = new List<NewRowAttribute>();
            // Standardowa gives resource StrukturaWniosek and row StrukturaWniosekKierownik; SDC
            // gives StrukturaWniosekSdc and StrukturaWniosekKierownikSdc.
            switch (pars.Session.TimeTrackingCoreConfig().TypStruktury)
            {
                case TypStrukturyUI.Standardowa:
                    ResourceName = "StrukturaWniosek";
                    result.Add(new NewRowAttribute(typeof(StrukturaWniosekKierownik)));
                    break;
                case TypStrukturyUI.SDC:
                    ResourceName = "StrukturaWniosekSdc";
                    result.Add(new NewRowAttribute(typeof(StrukturaWniosekKierownikSdc)));
                    break;
            }
            // Any other config value leaves the list empty, ResourceName unchanged and no default
            // row.
            if (result.Count > 0)
                result[0].Default = true;
            return result.ToArray();
        }

        #region class WParams
  
        public class WParams : StrukturaParams
        {
            public WParams(Context context) : base(context)
            {
                Pracownik = null;
                Load();
            }
        }

        #endregion
    }
}
