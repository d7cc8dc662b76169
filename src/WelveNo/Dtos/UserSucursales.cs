/*
 * Branch assignment shapes for a user: create carries only a branch id, and the view adds the link
 * id, username and branch status.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
	public class UserSucursalesDTOCreate
	{
		[Required]
		public Guid FK_SucursalId { get; set; }


	}
	public class UserSucursalesDTOView
	{
		public Guid id { get; set; }
		public string FK_Username { get; set; }
		public Guid FK_SucursalId { get; set; }
		public bool statuSucursal { get; set; }

	}
}
