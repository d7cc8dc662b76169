/*
 * Reads the authenticated user of the current HTTP request through the context accessor and
 * returns data from its claims: every "sucursales" claim value parsed as a Guid, or the value of
 * the first Name claim.
 */
using System.Security.Claims;
using WelveNo.Services.Interfaces;

namespace WelveNo.Services
{
    public class HttpTokenService : IHttpTokenService
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public HttpTokenService(IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor;
        }
        public List<Guid> ObtenerSucursalesUsuario()
        {
            var user = (ClaimsIdentity)_httpContextAccessor.HttpContext.User.Identity;
            // Each matching claim becomes one Guid, so zero claims give an empty list, and a value
            // that is not Guid text makes the Guid constructor throw.
            return user.Claims
                   .Where(x => x.Type == "sucursales")
                   .Select(s => new Guid(s.Value)).ToList();

        }

        public string ObtenerUsuario()
        {
            var user = (ClaimsIdentity)_httpContextAccessor.HttpContext.User.Identity;
               return user.FindFirst(ClaimTypes.Name).Value;

        }
    }
}
