/*
 * Request and response shapes for a role; the view can also carry its role-permission links.
 */
namespace WelveNo.Dtos.Rol
{ 
public class RolDTOCreate
{
	public string name { get; set; }
}

public class RolDTOEdit
{
	public Guid id { get; set; }
	public string name { get; set; }

}

public class RolDTOView
{
	public Guid id { get; set; }
	public string name { get; set; }
		/// <summary>
		/// Nullable, so a view may omit the links entirely.
		/// </summary>
		public virtual ICollection<RolPermissionDTOView>? RolesPermissions { get; set; }

	}
}
