/*
 * Request and response shapes for a permission; only the edit and view DTOs carry the id.
 */
namespace WelveNo.Dtos.Rol
{
	public class PermissionDTOCreate
	{
		public string name { get; set; }
	}

	public class PermissionDTOEdit
	{
		public Guid id { get; set; }
		public string name { get; set; }

	}

	public class PermissionDTOView
	{
		public Guid id { get; set; }
		public string name { get; set; }
	}
}
