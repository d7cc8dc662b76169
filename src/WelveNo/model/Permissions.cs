/*
 * Names one permission, and its role links are kept out of JSON output.
 */
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class Permissions
    {

        public Guid id { get; set; }

        public string name { get; set; }

        [JsonIgnore]
        public virtual ICollection<RolesPermissions> RolesPermissions { get; set; }
    }
}
