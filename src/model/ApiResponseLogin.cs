using System.Collections.Generic;
using System.Net;

namespace WelveNo.model
{
     public class ApiResponseLogin
    {
        public HttpStatusCode statusCode { get; set; }
        public bool IsExitoso { get; set; } = true;
        public string msg { get; set; }
        public List<string> ErrorMenssages { get; set; }
        public object data { get; set; }
        public string token { get; set; }
    }
}
