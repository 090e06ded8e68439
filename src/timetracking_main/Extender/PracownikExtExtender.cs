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

namespace dorbenor.timetracking.Extender
{
    public class PracownikExtExtender
    {
        [Context]
        public Session Session { get; set; }
        [Context]
        public Soneta.Kadry.Pracownik Pracownik { get; set; }

        public PracownikExt PracownikExt
        {
            get
            {
                using (ITransaction trans = Session.Logout(true))
                {
                    PracownikExt ext = StaticsTimeTrackingCoreModule.GetTimeTrackingCore(Session).PracownicyExt.WgHost[Pracownik];
                    if (ext == null)
                    {
                        ext = new PracownikExt(Pracownik);
                        StaticsTimeTrackingCoreModule.GetTimeTrackingCore(Session).PracownicyExt.AddRow(ext);
                    }
                    trans.Commit();
                    return ext;
                }
            }
        }
    }
}
