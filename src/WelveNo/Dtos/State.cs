/*
 * Defines the state DTOs (name and color on create and edit, id and creation date on view) and a
 * set of small request bodies that tie an order to a state or a client. StateDTO pairs a state's
 * name and color with a count for aggregate results.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using static WelveNo.Dtos.SucursalDTOView;

namespace WelveNo.Dtos
{
	public class StateDTO
	{
		public string name { get; set; }
        public int count { get; set; }
        public string color { get; set; }
	}

    public class StateDTOCreate
    {
        [Required]
        public string name { get; set; }
		[Required]
		public string color { get; set; }
	}

    public class StateDTOEdit
    { 
        [Required]
        public string name { get; set; }
        [Required]
        public string color { get; set; }
    }

    public class StateDTOView 
    { 
        public Guid id { get; set; }
        public string name { get; set; }
        public string color { get; set; }
        public DateTime DateCreation { get; set; }
    }

    /// <summary>
    /// StateOrder, WashmanOrder, BarberOrder, ClienteOrder and CubiculoOrder share the same two
    /// required Guids: an order id and a status id.
    /// </summary>
    public class StateOrder
    {
        [Required] 
        public Guid IdOrder { get; set; }
        [Required]
        public Guid IdStatus { get; set; }
    }

    /// <summary>
    /// The NIT and nombre fields are required, while placa carries no validation attribute.
    /// </summary>
    public class ClientOrder
    {
        [Required]
        public Guid IdOrder { get; set; }
        [Required]
        public string NIT { get; set; }
        [Required]
        public string nombre { get; set; }
        public string placa { get; set; }
    }
    public class WashmanOrder
    {
        [Required]
        public Guid IdOrder { get; set; }
        [Required]
        public Guid IdStatus { get; set; }
    }
    public class BarberOrder
    {
        [Required]
		public Guid IdOrder { get; set; }
		[Required]
		public Guid IdStatus { get; set; }
    }
	public class ClienteOrder
	{
		[Required]
		public Guid IdOrder { get; set; }
		[Required]
		public Guid IdStatus { get; set; }
	}
	public class CubiculoOrder
	{
		[Required]
		public Guid IdOrder { get; set; }
		[Required]
		public Guid IdStatus { get; set; }
	}
}
