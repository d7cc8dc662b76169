/*
 * Branch DTOs: create and edit take only a required name, and the view adds id, status flag and
 * creation date.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
	public class SucursalDTOCreate
	{
		[Required]
		public string name { get; set; }

	}

	public class SucursalDTOEdit
	{
		[Required]
		public string name { get; set; }

	}

	public class SucursalDTOView
	{
		public Guid id { get; set; }
		public string name { get; set; }
		public bool statu { get; set; }
		public DateTime DateCreation { get; set; }
	}
}
