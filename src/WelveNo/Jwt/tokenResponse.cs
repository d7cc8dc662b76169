/*
 * Result of ValidaToken: the user name and the sucursales claims, or only a msg when the identity
 * has no claims.
 */
using System.Collections.Generic;
using System.Security.Claims;

namespace WelveNo.Jwt
{
    public class tokenResponse
    {

        public string Usuario { get; set; }

        public string Rol { get; set; }

        public List<Claim> Sucursales { get; set; }
        public string msg { get; set; }
    }
}
