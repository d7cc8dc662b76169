/*
 * Holds the fields of an IP geolocation result. It lives in the WelveNo.Dtos.City namespace, so
 * callers import that namespace. Its snake_case property names match keys such as country_code and
 * time_zone.
 */
namespace WelveNo.Dtos.City
{
    public class DatosIPDTO
    {
            public string ip { get; set; }
            public string country { get; set; }
            public string country_code { get; set; }
            public string city { get; set; }
            public string continent { get; set; }
            public double latitude { get; set; }
            public double longitude { get; set; }
            public string time_zone { get; set; }
            public string postal_code { get; set; }
            public string org { get; set; }
            public string asn { get; set; }
            public string subdivision { get; set; }
            /// <summary>
            /// Being typed object, this property accepts any value shape.
            /// </summary>
            public object subdivision2 { get; set; }
    }
}
