/*
 * Holds a named price entry keyed by a Guid, with no navigation properties.
 */
namespace WelveNo.model
{
    public class Parameter
    {
        public Guid id { get; set; }

        public string name { get; set; }

        public decimal Price { get; set; }

    }
}
