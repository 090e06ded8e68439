// Stand-in for the enova365 host (Soneta): dates, periods and the translator, in memory.
using System;

namespace Soneta.Types
{
    /// <summary>
    /// Dates and periods in memory: Date wraps a DateTime, YearMonth converts to its whole month,
    /// and FromTo is an inclusive range.
    /// </summary>
    public readonly record struct Date(DateTime Value)
    {
        public Date(int year, int month, int day) : this(new DateTime(year, month, day)) { }

        public static readonly Date MinValue = new(DateTime.MinValue);
        public static readonly Date MaxValue = new(DateTime.MaxValue.Date);
        public static Date Today => new(DateTime.Today);
        public int Year => Value.Year;
        public YearMonth ToYearMonth() => new(Value.Year, Value.Month);
        public override string ToString() => Value.ToString("yyyy-MM-dd");
    }

    public readonly record struct YearMonth(int Year, int Month)
    {
        public static explicit operator FromTo(YearMonth ym)
        {
            var from = new Date(ym.Year, ym.Month, 1);
            return new FromTo(from, new Date(from.Value.AddMonths(1).AddDays(-1)));
        }
    }

    public readonly record struct FromTo(Date From, Date To)
    {
        public static readonly FromTo Empty = default;
        public static readonly FromTo All = new(Date.MinValue, Date.MaxValue);
        public static FromTo Year(int year) => new(new Date(year, 1, 1), new Date(year, 12, 31));
        public static FromTo Month(Date date) => (FromTo)date.ToYearMonth();
        public bool Contains(Date date) => From.Value <= date.Value && date.Value <= To.Value;
        public override string ToString() => From + ".." + To;
    }
}

namespace Soneta.Tools
{
    public static class CoreTools
    {
        public static string Translate(string text) => text;
    }
}
