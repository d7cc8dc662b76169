/*
 * Names one role. The users holding it and its links to permissions are both hidden from JSON, so
 * serializing a role yields only its id and name.
 */
using System;
using System.Collections.Generic;

using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class Rol
    {
        public Guid id { get; set; }

        public string name { get; set; }

        [JsonIgnore]
        public virtual ICollection<User> Users { get; set; }

        [JsonIgnore]
        public virtual ICollection<RolesPermissions> RolesPermissions { get; set; }
    }
}
