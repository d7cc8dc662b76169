/*
 * Shapes for linking a role to a permission; the view adds the permission name and an active flag.
 */
namespace WelveNo.Dtos.Rol
{
	public class RolPermissionDTOCreate
	{
		public Guid FK_RoleId { get; set; }

		public Guid FK_PermissionId { get; set; }

	}

	public class RolPermissionDTOView
	{
		/// <summary>
		/// The id is nullable, so a view can stand for a link that has no stored id.
		/// </summary>
		public Guid? id { get; set; }

		public Guid FK_RoleId { get; set; }

		public Guid FK_PermissionId { get; set; }

		public string namePermission { get; set; }
		public bool active { get; set; }
	}
}
