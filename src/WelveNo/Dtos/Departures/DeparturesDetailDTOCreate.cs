/*
 * Defines the line-item shapes of a departure: a product and quantity on create, plus price,
 * product name and line total on view.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos.Departures
{
	public class DeparturesDetailDTOCreate
	{

		[Required]
		public Guid FK_ProductId { get; set; }

        /// <summary>
        /// The Range attribute rejects zero and negative amounts; for example, an amount of 0 fails
        /// validation with the message below.
        /// </summary>
        [Required]
        [Range(1, int.MaxValue, ErrorMessage = $"El campo amount debe ser mayor que cero")]
        public int amount { get; set; }

	}
	public class DeparturesDetailDTOView
	{
		public Guid Id { get; set; }
		public int amount { get; set; }

		public decimal Price { get; set; }
		public Guid FK_ProductId { get; set; }
		public string NameProduct { get; set; }
		public decimal Total { get; set; }

	}
}
