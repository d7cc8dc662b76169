/*
 * Names a state used by orders, entrances and departures, with a display color string. The
 * collections and DateCreation are left out of JSON.
 */
using System.Text.Json.Serialization;

namespace WelveNo.model
{
    public class States
    {

        public Guid id { get; set; }

        public string name { get; set; }

        
        public string color { get; set; }

        /// <summary>
        /// No constructor sets this, so a new instance holds DateTime.MinValue until it is
        /// assigned.
        /// </summary>
        [JsonIgnore]
        public DateTime DateCreation { get; set; }


        [JsonIgnore]
        public virtual ICollection<Order> Orders { get; set; }
        [JsonIgnore]
        public virtual ICollection<Entrances> Entrances { get; set; }

        [JsonIgnore]
        public virtual ICollection<Departures> Departures { get; set; }
    }
}
