/*
 * Exposes HTTP endpoints under api/Placas to list, fetch, create, update and delete plate records,
 * passing work to an IPlacaRepository and using AutoMapper to convert between DTOs and the Placa
 * model. Every action fills the shared _response envelope with data, statusCode, msg, IsExitoso
 * and ErrorMenssages before returning it. Most actions require the framework's [Authorize] check,
 * but PostPlaca instead reads a Basic Authorization header itself and validates it through
 * IUserRepository.Login before writing. Create also calls UpdatePlaca with the normalized plate
 * after adding the record.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.IdentityModel.Tokens;
using WelveNo.Dtos;
using WelveNo.Jwt;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Utils;
using System.Text;

namespace WelveNo.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class PlacasController : ControllerBase
    {
        private readonly IPlacaRepository _placasRepository;
        private readonly IMapper _mapper;
        /// <summary>
        /// One envelope per controller instance, and ASP.NET Core builds a new controller for each
        /// request by default, so values set here do not carry over between requests.
        /// </summary>
        public ApiResponse _response;
        private readonly IUserRepository _context;

        public PlacasController(IPlacaRepository respository, IMapper mapper, IUserRepository context)
        {
            _placasRepository = respository;
            _mapper = mapper;
            _context = context;  
            _response = new ApiResponse(); 
        }

        [Authorize]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetPlaca()
        {
            try
            {
                var placas = _placasRepository.GetAll();
                // Each entity is projected to PlacaDTOView, so the list holds the view shape
                // rather than raw Placa objects.
                _response.data = placas.Select(x => _mapper.Map<PlacaDTOView>(x)).ToList();
                _response.statusCode = System.Net.HttpStatusCode.OK;
                return Ok(_response);

            }catch(Exception e)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };
            }

            // Reached only after an exception. Returning the envelope directly converts it to an
            // ActionResult with the default success status, not an error status.
            return _response;
            
        }

        /// <summary>
        /// Unlike the other read endpoints, this one has no [Authorize] attribute. It returns the
        /// repository's GetPlaca result as-is, without mapping to a DTO.
        /// </summary>
        [Route("earrings")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetPlacas()
        {
            try
            {
                var placas = _placasRepository.GetPlaca();
                _response.data = placas;
                _response.statusCode = System.Net.HttpStatusCode.OK;
                return Ok(_response);

            }
            catch (Exception e)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };
            }
            return _response;
        }

        [Authorize]
        [HttpGet("{id}")]
        public async Task<ActionResult<ApiResponse>> GetPlaca(Guid id)
        {
            


            // An empty Guid, or a route value that binds to the default, is rejected before the
            // repository is queried.
            if(id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }

            
            try
            {
                var Placa = await _placasRepository.GetById(id);

                if(Placa == null)
                {
                    _response.msg = "Placa No Existe";
                    // The body reports NoContent, while NotFound below sends HTTP 404, so the
                    // status in the envelope and the response status differ.
                    _response.statusCode = System.Net.HttpStatusCode.NoContent;
                    return NotFound(_response);
                }

                _response.data = Placa;
                _response.statusCode = System.Net.HttpStatusCode.OK;

                return Ok(_response);

            }
            catch (Exception e)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };
            }

            return _response;
        }

       
        [Authorize]
        [HttpPut("{id}")]
        public async Task<IActionResult> PutPlaca(Guid id, PlacaDTOEdit placaDTOEdit)
        {
            

            if (id == Guid.Empty) 
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            
            try
            {
                var Result = _mapper.Map<Placa>(placaDTOEdit);
                // The route id always overrides any id the mapper copied from the DTO, so the
                // update targets the record named in the URL. No existence check runs first.
                Result.id = id;



                await _placasRepository.Update(Result);



                // The HTTP response is 200 from Ok, and the envelope carries NoContent.
                _response.statusCode = System.Net.HttpStatusCode.NoContent;
                _response.msg = $"Placa {Result.placa} Actualizada Con Exito";

                return Ok(_response);

            }
            catch (Exception e)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };
                return BadRequest(_response);
            }


        }

        
        [HttpPost]
        public async Task<IActionResult> PostPlaca([FromBody] PlacaDTOCreate placaDTOCreate)
        {

            try
            {

                // This action does its own authentication instead of using [Authorize]. A missing
                // or empty header returns 401 before any parsing.
                String authorizationHeader = Request.Headers["Authorization"];

                if (string.IsNullOrEmpty(authorizationHeader))
                {
                    _response.IsExitoso = false;
                    _response.statusCode = System.Net.HttpStatusCode.Unauthorized;
                    return Unauthorized(_response);
                }

                // Assumes a "Basic " prefix and skips its six characters without checking them. A
                // header shorter than that makes Substring throw, and the catch turns this into a
                // 400.
                String encodedCredentials = authorizationHeader.Substring("Basic ".Length).Trim();
                byte[] credentialBytes = Convert.FromBase64String(encodedCredentials);
                // Decoded text "ana:secret" splits to ["ana", "secret"]. With no colon,
                // credentials[1] throws and ends in 400. With extra colons, only the part between
                // the first and second colon is used as the password.
                string[] credentials = Encoding.UTF8.GetString(credentialBytes).Split(':');
                String username = credentials[0];
                String password = credentials[1];

                var user = new User();
                // The password is hashed before Login, so the repository compares SHA-256 output
                // rather than plain text.
                user.Password = Encrypt.GetSHA256(password);
                user.UserName = username;


                bool IsUser = _context.Login(user);

                if (!IsUser)
                {
                    _response.IsExitoso = false;
                    _response.statusCode = System.Net.HttpStatusCode.Unauthorized;
                    _response.msg = "usuario o contraseña no son validos";
                    return Unauthorized(_response);
                }



                var data = _mapper.Map<Placa>(placaDTOCreate);
                await _placasRepository.Add(data);

                // Runs after Add, using the plate trimmed and upper-cased, for example " ab12c "
                // becomes "AB12C". If Add throws, this step is skipped.
                await _placasRepository.UpdatePlaca(placaDTOCreate.placa.Trim().ToUpper());

                _response.statusCode = System.Net.HttpStatusCode.Created;
                _response.msg = $"Placa {data.placa} Creada Con Exito";

            }
            catch (Exception e)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };

                return BadRequest(_response);

            }

            return Ok(_response);
        }


        [Authorize]
        [HttpDelete("{id}")]
        public async Task<IActionResult> DeletePlaca([FromRoute] Guid id)
        {
            

            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            
            try
            {

                // The record is loaded first so a missing id can return 404 and the success
                // message can include the plate text.
                var data = await _placasRepository.GetById(id);


                if (data == null)
                {
                    _response.IsExitoso = false;
                    _response.msg = "Placa No Existe";
                    _response.statusCode = System.Net.HttpStatusCode.NoContent;
                    return NotFound(_response);
                }

                await _placasRepository.Delete(id);

                _response.statusCode = System.Net.HttpStatusCode.NoContent;
                _response.msg = $"Placa {data.placa} Eliminada Con Exito";

                return Ok(_response);

            }
            catch (Exception e)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };
                return BadRequest(_response);
            }


        }


    }
}
