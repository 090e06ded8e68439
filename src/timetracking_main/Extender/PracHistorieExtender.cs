#if NET6_0
using dorbenor.timetracking.Reports;
#else
using Soneta.Core;
using Soneta.Reports;
using Soneta.Reports.Extensions;
#endif

using System.ComponentModel;
using Soneta.Business;
using dorbenor.timetracking.Core;
using System.Linq;
using Soneta.Kadry;
using dorbenor.timetracking.Model;
using Soneta.Tools;

namespace dorbenor.timetracking.Extender
{
    public class PracHistorieExtender
    {
        [Context]
        public Soneta.Kadry.Pracownik Pracownik { get; set; }
        [Context(typeof(ActualDate), "Actual", Required = true), Browsable(false)]
        public Soneta.Types.Date Dzien { get; set; }
        public Soneta.Kadry.PracHistoria Historia { get {
                return Pracownik[Dzien];
            } }
        public string TypKalendara
        {
            get
            {
                string str;
                if (Soneta.Business.Db.BusinessModule.GetInstance(Pracownik.Session).FeatureDefs.ByName[new FieldCondition.Equal("Name", "TypKalendarza")].FirstOrDefault() == null)
                {
                    switch (Historia.Etat.Kalendarz.SystemCzasuPracy)
                    {
                        case Soneta.Kalend.Kalendarz.SystemyCzasuPracy.Ruchomy:
                            str = "Ruchomy";
                            break;
                        case Soneta.Kalend.Kalendarz.SystemyCzasuPracy.Rownowazny:
                            str = "Równoważny";
                            break;
                        case Soneta.Kalend.Kalendarz.SystemyCzasuPracy.Standardowy:
                            str = "Standardowy";
                            break;
                        default:
                            str = "";
                            break;
                    }
                }
                else
                {
                    str = Historia.Etat.Kalendarz.Features["TypKalendarza"].ToString();
                }
                return CoreTools.Translate(str);
            }
        }
        
        public Soneta.Kadry.Pracownik DomyslnyKierownik
        {
            get
            {
                return StrukturaWniosek.DomyslnyKierownik(Pracownik);
            }
        }
    }
}
