#if NET6_0
using dorbenor.timetracking.Reports;
#else
using Soneta.Core;
using Soneta.Reports;
using Soneta.Reports.Extensions;
#endif

using Soneta.Business;
using dorbenor.timetracking.Core;
using Soneta.Kadry;
using dorbenor.timetracking.Model;
using Soneta.Tools;
using Soneta.Types;

namespace dorbenor.timetracking.Extender
{
    public class DzialPracownikExtender
    {
        [Context]
        public Session Session { get; set; }

        public ViewInfo DzialPracownikView
        {
            get
            {
                ViewInfo result = new ViewInfo();

                result.InitContext += delegate (object _, ContextEventArgs args)
                {
                    args.Context.TryAdd<Params>(() => new Params(args.Context));
                };

                result.CreateView += delegate (object _, CreateViewEventArgs args)
                {
                    Params p = (Params)args.Context[typeof(Params)];

                    View<DzialPracownik> dp = TimeTrackingCoreModule.GetInstance(Session).DzialPracownicy.WgDzial.CreateView();

                    if (p.Dzial != null)
                    {
                        dp.Condition &= new FieldCondition.Equal("Dzial", p.Dzial);
                    }

                    args.View = dp;
                };

                return result;
            }
        }

        public class Params : ContextBase
        {

            private Dzial _dzial;

            public Params(Context context) : base(context) { }

            [Caption("Okres")]
            public Dzial Dzial
            {
                get
                {
                    return _dzial;
                }
                set
                {
                    _dzial = value;
                    this.OnChanged(new System.EventArgs());
                }
            }
        }
    }
}
