/*
 * Holds one audit record: the event, the audited type, old and new values as strings, and request
 * details such as URL, IP address and user agent. The constructor stamps local time.
 */
using System;

namespace WelveNo.model
{
    public class Audit
    {
        public Guid Id { get; set; }
        public string? UserType { get; set; }
        public string? Event { get; set; }
        public string? AuditableType { get; set; }
        public string? OldValues { get; set; }
        public string? NewValues { get; set; }
        public string? Url { get; set; }
        public string? Ubication { get; set; }
        public string? IpAddress { get; set; }
        public string? UserAgent { get; set; }
        public DateTime DateCreation { get; set; }

        public Audit()
        {
            // DateTime.Now is the server's local time, not UTC.
            DateCreation = DateTime.Now;
        }
    }
}
