/*
 * Report queries outside the generic repository: dashboard indicators, washer counts, an order
 * total, plates within a date range, and barber reports.
 */
using WelveNo.Dtos;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IReportRepository
    {
        Task<object> GetIndicador();
        Task<object> GetCountWashMans();
        Task<decimal> GetOrderTotal();
        Task<object> GetOrderPlacasAll(ReportDateDTO date);
        List<ReportBarber> ReportBarberos(ReportDateDTO r);
    }
}
