/*
 * Groups a start date, an end date and a placa string into one object.
 */
using System;

namespace WelveNo.Dtos
{
    public class ReportDateDTO
    {
        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }
        public string placa { get; set; }
    }
}
