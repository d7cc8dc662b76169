/*
 * Response envelope with the same members as ApiResponse plus a token string; the success flag
 * starts true until a caller sets it false.
 */
using System.Net;

namespace WelveNo.Utils
{
    public class ApiResponseLogin
    {
        public HttpStatusCode statusCode { get; set; } 
        
        public string msg { get; set; }
        
        public List<string> ErrorMenssages { get; set; }
        
        public bool IsExitoso { get; set; } = true;
        
        public Object data { get; set; }
        
        public string token { get; set; }
    }
}
