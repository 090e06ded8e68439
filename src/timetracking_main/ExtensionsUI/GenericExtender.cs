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

namespace dorbenor.timetracking.ExtensionsUI
{
    public abstract class GenercExt<T> where T : IWniosek
    {
        public KonfiguracjaUI Konfiguracja
        {
            get;
            set;
        }

        public T Wniosek
        {
            get;
            set;
        }

        public string GetTrescPL(string nazwa)
        {
            return CoreTools.Translate(nazwa);
        }

    }
}
