/*
 * Date field orders: year-month-day or month-day-year, YearMonthDay being the default.
 */
namespace SolmeTor.Core.Enums
{
    public enum DateFormat
    {
        YearMonthDay,
        MonthDayYear
    }
}
