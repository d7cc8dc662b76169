/*
 * Turns the claims of a ClaimsIdentity into a tokenResponse. With no claims it returns only the
 * msg "Token modificado". Otherwise it sets Usuario from the first "Usuario" claim, or null if
 * there is none, and sets Sucursales to every "sucursales" claim. These are the claim types
 * CreateToken writes. Rol is never set here.
 */
using System.Linq;
using System.Security.Claims;

namespace WelveNo.Jwt
{
    public class ValidaToken
    {

        public static tokenResponse ValidaToke(ClaimsIdentity identity)
        {


            if (identity.Claims.Count() == 0)
            {
                var Response = new tokenResponse
                {
                    msg = "Token modificado"
                };
                return Response;


            }
            else
            {    
                var Response = new tokenResponse
                {   
                    Usuario = identity.Claims.FirstOrDefault(x => x.Type == "Usuario")?.Value,
                    Sucursales = identity.Claims.Where(x => x.Type == "sucursales").ToList(),

                };
                return Response;
            }


        }
    }
}
