/*
 * Joins one Rol to one Permissions record through the two foreign keys, forming the many-to-many
 * link between them. Both navigations are hidden from JSON.
 */
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class RolesPermissions
    {
        public Guid id { get; set; }
        public Guid FK_RoleId { get; set; }

        public Guid FK_PermissionId { get; set; }

        [JsonIgnore]
        public virtual  Rol Roles { get; set; }

        [JsonIgnore]
        public virtual Permissions Permissions { get; set; }

    }
}
