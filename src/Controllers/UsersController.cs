/*
 * Manages user accounts: listing, login with JWT issuance, registration and editing, backed by
 * IUserRepository and IUserSucursalesRepository. Passwords pass through Encrypt.GetSHA256 before
 * Registrar stores them, before PutUser replaces them and before Login checks them, so login
 * compares hash with hash. Login is the one action without Authorize; every other action carries
 * it individually. Login answers with an ApiResponseLogin holding the user's sucursales and a
 * token string, while the other actions return DTOs, plain exception messages or a ResponseString.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using WelveNo.Dtos;
using WelveNo.Filters;
using WelveNo.Jwt;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Utils;

namespace WelveNo.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class UsersController : ControllerBase
    {
        private IConfiguration _configuration;
        private readonly IUserRepository _context;
        IEnumerable<User> datos;
        public readonly IMapper _mapper;
        private readonly IUserSucursalesRepository _sucur;
        /// <summary>
        /// Only Login writes to this response object.
        /// </summary>
        public ApiResponseLogin _response;
        
        public UsersController(IUserRepository context, IUserSucursalesRepository sucur , IMapper mapper ,IConfiguration configuration)
        {
            _context = context;
            _sucur = sucur;
            _mapper = mapper;
            _configuration = configuration;
           _response = new ApiResponseLogin(); 
        }

        [Authorize]
        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(500)]
        public ActionResult<UserDTOView> Get()
        {
            var datos = _context.GetAll();
            var resul = datos.Select(x => _mapper.Map<UserDTOView>(x)).ToList();
            return Ok(resul);
        }

        [HttpPost]
        [Route("Login")]
        public async Task<ActionResult<ApiResponseLogin>> Login(UserLoginDTO userLoginDto)
        {
            try
            {
                var login = _mapper.Map<User>(userLoginDto);
                // Hashed with the same function Registrar uses, so the repository check compares
                // against the stored hash.
                login.Password = Encrypt.GetSHA256(login.Password);
                var validacion = _context.Login(login);

                if (!validacion)
                {

                    _response.IsExitoso = false;
                    _response.statusCode = HttpStatusCode.BadRequest;
                    return BadRequest(_response);
                }
                
                // The user's sucursal list is both returned in data and passed into the token
                // below.
                var datos = _sucur.GetAll2(login.UserName);
                // Supplies the role name embedded in the token.
                var userRole = await _context.GetUser2(userLoginDto.UserName);
                
                _response.data = datos;
                var encriptar = CreateToken.GenerateToken(login.UserName, userRole.nameRol, datos, _configuration);
               // GenerateToken builds the token object; WriteToken serializes it to the compact
               // string returned to the client.
               _response.token = new JwtSecurityTokenHandler().WriteToken(encriptar);
               // The body reports Created while the HTTP result is 200.
               _response.statusCode = HttpStatusCode.Created;
                return Ok(_response);


            }
            catch (Exception ex)
            {
                 _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string> { ex.ToString() };
                return BadRequest(_response);
            }
        }


        [Authorize]
        [HttpPost]
        [Route("Registro")]
        [ServiceFilter(typeof(AuditFilter))]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(500)]
        public async Task<ActionResult> Registrar(UserDTOCreate userDTOCreate)
        {

            try
            {

                // Hashing before mapping means the mapped User already carries the hash, never the
                // plain password.
                userDTOCreate.Password = Encrypt.GetSHA256(userDTOCreate.Password);
                var user = _mapper.Map<User>(userDTOCreate);
                // New accounts always start active, whatever the DTO contains.
                user.Statu = true;
                await _context.Add(user);

            }
            catch (Exception ex)
            {
                // Only the exception message is returned, unlike Login, which returns the full
                // exception text.
                return BadRequest(ex.Message);
            }
            var response = new ResponseString<string>("creado con exito");
            return Ok(response);

        }
        [Authorize]
        [HttpGet("{username}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(500)]
        public async Task<ActionResult<UserDTOView>> GetUser([FromRoute] string username)
        {
            try
            {
                    var user = await _context.GetUserName(username);
                    return Ok(user);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [Authorize]

        [HttpPut("{username}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(500)]
        public async Task<ActionResult<UserDTOView>> PutUser([FromRoute] string username, UserDTOEditView userDTOEditView)
        {

            try
            {


                // If GetUser1 yields null, the first property access throws and the catch answers
                // 400 with that message.
                var user = await _context.GetUser1(username);

                // A null password keeps the stored hash; any other value, even an empty string, is
                // hashed and replaces it.
                if (userDTOEditView.Password == null)
                {
                    user.Password = user.Password;
                }
                else
                {
                    user.Password = Encrypt.GetSHA256(userDTOEditView.Password);
                }
                // The username from the route is written back, so the body cannot rename the user.
                user.UserName = username;
                // Statu is nullable; omitting it makes Value throw InvalidOperationException,
                // which the catch turns into 400.
                user.Statu = userDTOEditView.Statu.Value;
                user.LastName = userDTOEditView.LastName;
                user.Name = userDTOEditView.Name;
                user.fk_idrol = userDTOEditView.fk_idrol;
                user.Email = userDTOEditView.Email;
                await _context.Update1(user);
                return Ok();
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }


        }


    }
}
