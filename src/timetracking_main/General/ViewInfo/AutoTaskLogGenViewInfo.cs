/*
 * Builds the list view of log rows for the automatic task with symbol "SHG", limited to a chosen
 * date period. The constructor hooks InitContext, which adds one WParams to the context, and
 * CreateView, which reads that WParams back and hands it to ViewCreate. ViewCreate finds the task
 * by symbol and filters its log rows by the period. WParams keeps the period in the context slot
 * for FromTo and persists it on every change.
 */
using dorbenor.timetracking.Core;
using Soneta.Business;
using Soneta.Kadry;
using Soneta.Tools;
using Soneta.Types;
using System;

namespace dorbenor.timetracking.General
{
    public class AutoTaskLogGenViewInfo : ViewInfo
    {
        #region CONTEXT
        /// <summary>
        /// The period filter shares the context slot for FromTo with anything else in the same
        /// context that is stored under that type.
        /// </summary>
        public class WParams : ContextBase
        {
            #region Constructor/Destructor
            public WParams(Context context) : base(context)
            {
                // The current month is set first, which saves immediately. Load then sets the slot
                // from the value LoadProperty returns.
                this.Okres = (FromTo)Date.Today.ToYearMonth();

                Load();
            }

            #endregion

            #region Properties
            [Caption("Okres")]
            public FromTo Okres
            {
                get
                {
                    // An empty slot reads as FromTo.Empty, and ViewCreate widens that to all
                    // dates.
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

            #endregion

            #region Private fields
            /// <summary>
            /// This key string matches the one used by WnioskiParams and the Close log view.
            /// </summary>
            private const string Key = "WnioskiParams";

            #endregion

            #region Private Methods
            /// <summary>
            /// Wczytanie ustawień
            /// </summary>
            protected void Load()
            {
                base.SetContext(typeof(FromTo), this.Context.LoadProperty(this, "Okres", Key));

            }

            /// <summary>
            /// Zapis ustawień
            /// </summary>
            protected void Save()
            {
                this.Context.SaveProperty(this, "Okres", Key);
            }

            #endregion

        }
        #endregion

        #region Constructor

        public AutoTaskLogGenViewInfo()
        {
            base.ResourceName = "AutoTaskLogGen";
            base.InitContext += AutoTaskSHGenViewInfo_InitContext;
            base.CreateView += this.AutoTaskSHGenViewInfo_CreateView;
        }

        #endregion

        #region Private static methods
        private static void AutoTaskSHGenViewInfo_InitContext(object sender, ContextEventArgs args)
        {
            // Creating WParams only when absent keeps a period already placed in the context.
            if (!args.Context.Contains(typeof(WParams)))
            {
                args.Context.Set(new WParams(args.Context));
            }
        }

        #endregion

        #region Private methods
        private void AutoTaskSHGenViewInfo_CreateView(object sender, CreateViewEventArgs args)
        {
            WParams pars;
            if (!args.Context.Get(out pars))
            {
                // When the context holds no WParams, the view is left unset.
                return;
            }
            args.View = this.ViewCreate(pars);
        }

        #endregion

        #region Protectedmethod
        protected View ViewCreate(WParams pars)
        {
            var mtb = TimeTrackingCoreModule.GetInstance(pars.Session);
            var atask = mtb.AutoTasks.WgSymbol["SHG"];

            RowCondition rc = RowCondition.Empty;

            // FromTo.Empty is replaced by FromTo.All, so no rows are cut by date. Any other period
            // keeps only rows whose Data lies inside it.
            if (pars.Okres == FromTo.Empty)
            {
                rc &= new Soneta.Business.FieldCondition.Contain("Data", FromTo.All);
            }
            else
            {
                rc &= new Soneta.Business.FieldCondition.Contain("Data", pars.Okres);
            }

            // Selects the log rows under the "SHG" task, then applies the date condition.
            return mtb.AutoTasksLog.WgAutoTask[atask][rc].CreateView();

        }

        #endregion

    }

}
