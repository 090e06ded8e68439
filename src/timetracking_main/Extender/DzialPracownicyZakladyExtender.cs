#if NET6_0
using dorbenor.timetracking.Reports;
#else
using Soneta.Core;
using Soneta.Reports;
using Soneta.Reports.Extensions;
#endif

using Soneta.Business;
using dorbenor.timetracking.Core;

namespace dorbenor.timetracking.Extender
{
    public class DzialPracownicyZakladyExtender
    {
        [Context]
        public Session Session { get; set; }
        [Context]
        public DzialPracownik DzialPracownik { get; set; }

        public bool IsVisibilityDzialPracownikZaklad
        {
            get
            {
                return DzialPracownik.Pracownik != null && DzialPracownik.Dzial.PodzialZaklady;
            }
        }

        public ViewInfo DzialPracownikZakladView()
        {
            ViewInfo result = new ViewInfo();

            result.CreateView += delegate (object _, CreateViewEventArgs args)
            {
                TimeTrackingCoreModule mtb = TimeTrackingCoreModule.GetInstance(Session);
                args.View = mtb.PracownikZaklady.WgDzialPracownik[DzialPracownik].CreateView();
            };

            return result;
        }
    }
}
