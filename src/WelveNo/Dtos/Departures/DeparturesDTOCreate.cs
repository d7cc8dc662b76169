/*
 * Carries the request and response shapes for a departure. The create DTO takes a state, a branch,
 * an observation and line items. The view adds server-filled fields: serial number, display names,
 * total and creation date.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos.Departures
{
	public class DeparturesDTOCreate
	{
		[Required]
		public Guid FK_StatesId { get; set; }
		[Required]
		public Guid FK_SucursalId { get; set; }
		public string Observation { get; set; }
		/// <summary>
		/// [Required] rejects a null list but lets an empty list through.
		/// </summary>
		[Required]
		public List<DeparturesDetailDTOCreate> DeparturesDetails { get; set; }
	}
	public class DeparturesDTOView
	{
		public Guid Id { get; set; }
		public int SerialNumber { get; set; }
		public Guid FK_DepartureId { get; set; }
		public string nameSurcursal { get; set; }
		public string nameUser { get; set; }
		public string nameStatu { get; set; }
		public string Observation { get; set; }
		public decimal Total { get; set; }
		public DateTime DateCreation { get; set; }
		public Guid FK_SucursalId { get; set; }
		public virtual List<DeparturesDetailDTOView> DeparturesDetails { get; set; }

	}
}
