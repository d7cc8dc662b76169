/*
 * Builds a signed JWT for a user. GenerateToken reads the "Jwt" configuration section into the Jwt
 * settings class. It adds subject, unique-id, issued-at, role and name claims, plus one
 * "sucursales" claim per entry of lista, then signs the token with HMAC-SHA256 using the
 * configured secret.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Http;
using Microsoft.IdentityModel.Tokens;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Jwt
{
    public class CreateToken
    {
        private readonly IUserSucursalesRepository _sucur;
        private IConfiguration _configuration;

        public CreateToken(IConfiguration configuration, IUserSucursalesRepository sucur)
        {
            _configuration = configuration;
            _sucur = sucur;
        }
        public static JwtSecurityToken GenerateToken(string user, string rol, List<Dtos.UserSucursalesDTOView> lista, IConfiguration con)
        {
            Jwt ModelJwt = con.GetSection("Jwt").Get<Jwt>();
            // Role and name each appear twice: under the standard ClaimTypes URIs and as the short
            // types "Rol" and "Usuario". ValidaToken and EjemploMiddelware read "Usuario";
            // AuditFilter reads the name URI.
            var claims = new List<Claim>
                {   
                    new Claim("sub", user),
                    new Claim("jti", Guid.NewGuid().ToString()),
                    new Claim("iat", EpochTime.GetIntDate(DateTime.UtcNow).ToString(), ClaimValueTypes.Integer64),
                    new Claim("http://schemas.microsoft.com/ws/2008/06/identity/claims/role",  rol),
                    new Claim("Rol",  rol),
                    new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", user),
                    new Claim("Usuario", user),

                };

                // An empty lista yields no sucursales claims; each entry adds one claim holding
                // its FK_SucursalId as text.
                foreach(var item in lista)
                {
                    claims.Add(new Claim("sucursales", string.Join(",",item.FK_SucursalId)));
                }
            
            // The signing key is the UTF-8 bytes of JWT_SECRET_KEY; validating the token takes the
            // same bytes.
            var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(ModelJwt.JWT_SECRET_KEY)); 
            var creds = new SigningCredentials(key, SecurityAlgorithms.HmacSha256);
            // JWT_EXPIRE_MINUTES must parse as an integer, or Int32.Parse throws; for example,
            // "60" makes the token expire one hour after it is created.
            var token = new JwtSecurityToken(
                ModelJwt.JWT_ISSUER_TOKEN,
                ModelJwt.JWT_AUDIENCE_TOKEN,
                claims,
                expires: DateTime.Now.AddMinutes(Int32.Parse(ModelJwt.JWT_EXPIRE_MINUTES)),
                signingCredentials: creds);
            return token;
        }

    }

}
