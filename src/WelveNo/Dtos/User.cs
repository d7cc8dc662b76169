/*
 * User DTOs for create, edit and view. The create DTO requires credentials and a role id and may
 * carry the user's branch assignments. The view returns the role name and the same branch
 * assignment type used on create.
 */
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
	public class UserDTOCreate
	{

		[Required]
		public string Name { get; set; }
		[Required]
		public string UserName { get; set; }
		[Required]
		public string LastName { get; set; }
		[Required]
		public string Email { get; set; }
		[Required]
		public string Password { get; set; }
		[Required]
		public Guid fk_idrol { get; set; }

		/// <summary>
		/// Nullable, so a user can be created with no branch assignments.
		/// </summary>
		public virtual ICollection<UserSucursalesDTOCreate>? UserSucursals { get; set; }

	}

	public class UserDTOEditView
	{
		[Required]
		public string Name { get; set; }
		[Required]
		public string LastName { get; set; }
		[Required]
		public string Email { get; set; }
		/// <summary>
		/// The password and status are nullable in the edit DTO, so a request may leave them out.
		/// </summary>
		public string? Password { get; set; }
		public bool? Statu { get; set; }
		public Guid fk_idrol { get; set; }

	}
	public class UserDTOView
	{
		public string Name { get; set; }
		public string UserName { get; set; }
		public string LastName { get; set; }
		public string Email { get; set; }
		public bool Statu { get; set; }
		public string nameRol { get; set; }
		public Guid fk_idrol { get; set; }
		/// <summary>
		/// The same create DTO is reused here, so each entry exposes only a branch id.
		/// </summary>
		public virtual ICollection<UserSucursalesDTOCreate>? UserSucursals { get; set; }

	}

}
