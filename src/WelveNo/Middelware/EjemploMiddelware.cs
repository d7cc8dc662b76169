/*
 * Middleware that copies the current user's "Usuario" claim into HttpContext.Items["UserId"],
 * where later components in the same request can read it. It then always calls the next delegate.
 * When the claim is missing or empty, nothing is stored. The claims are present only if
 * authentication has run earlier in the pipeline.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace WelveNo.Middelwares
{
    public class EjemploMiddelware
    {

        private readonly RequestDelegate _next;

        private readonly IHttpContextAccessor _httpContextAccessor;


        public EjemploMiddelware(RequestDelegate next,
                                    IHttpContextAccessor httpContextAccessor)
        {

            _httpContextAccessor = httpContextAccessor;
            _next = next;
        }

        public async Task Invoke(HttpContext context)
        {

            string user_id = context.User.Claims.FirstOrDefault(x=> x.Type == "Usuario")?.Value;

            if (!string.IsNullOrEmpty(user_id))

            {

                context.Items["UserId"] = user_id;

            }



            await _next(context);
        }

    }
}
