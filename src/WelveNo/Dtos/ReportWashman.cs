/*
 * Report rows that pair a worker entity, a washman or a barber, with their orders and summed
 * totals. OrderReport is the per-order line inside each row.
 */
using WelveNo.model;
using System.Collections.Generic;

namespace WelveNo.Dtos
{
	public class ReportWashman
	{
		public virtual int id { get; set; }
		public virtual WashMan WashMan { get; set; }
		public virtual List<OrderReport> orders { get; set; }
		/// <summary>
		/// total_servicios is non-nullable, while the earned and profit totals are nullable and may
		/// be absent.
		/// </summary>
		public virtual decimal total_servicios { get; set; }
		public virtual decimal? total_ganado { get; set; }
		public virtual decimal? total_ganancia { get; set; }
	}

	public class ReportBarber
	{
		public virtual int id { get; set; }
		public virtual Barber Barber { get; set; }
		public virtual List<OrderReport> orders { get; set; }
		public virtual decimal total_servicios { get; set; }
		public virtual decimal? total_ganado { get; set; }
		public virtual decimal? total_ganancia { get; set; }
	}



	/// <summary>
	/// One order inside a report row, with its number, plate, payment method, order total and the
	/// worker's earned and profit share.
	/// </summary>
	public class OrderReport
	{
		public int numberOrder { get; set; }
		public string observation { get; set; }
		public string placa { get; set; }
		public string paymentMethod { get; set; }
		public decimal? totalOrden { get; set; }
		public decimal? total_ganado { get; set; }
        public decimal? total_ganancia { get; set; }
        public DateTime DateCreation { get; set; }
    }
}
