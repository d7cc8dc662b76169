/*
 * Provides authenticated CRUD endpoints for barbers, each built on the same pattern: call the
 * repository, fill the shared ApiResponse envelope and wrap it in an HTTP result. AutoMapper turns
 * the edit and create DTOs into Barber entities before they reach the repository. Reads return
 * BarberDTOView data. The parameterless list is narrowed to the caller's branches, which come from
 * the token service. Exceptions are caught per action, and their full text goes into
 * ErrorMenssages.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using WelveNo.Dtos;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Services.Interfaces;
using WelveNo.Utils;
using System.Net;

namespace WelveNo.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class BarbersController : ControllerBase
    {
        private readonly IBarberRepository _barberRepository;
        private readonly IMapper _mapper;
        /// <summary>
        /// This single envelope is created per controller instance and mutated by whichever action
        /// runs; each action sets only the fields it needs.
        /// </summary>
        public ApiResponse _response;
        private readonly IHttpTokenService _httpTokenService;

        public BarbersController(IBarberRepository respository, IMapper mapper, IHttpTokenService httpTokenService)
        {
            _barberRepository = respository;
            _mapper = mapper;
            _httpTokenService = httpTokenService;
            _response = new ApiResponse();
        }


        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetBarbers()
        {
            try
            {
                // The branch ids of the current user decide which barbers are visible. For
                // example, if the user has branch A and the barbers belong to A and B, only the A
                // barbers are returned. An empty id list yields no barbers.
                List<Guid> sucur = _httpTokenService.ObtenerSucursalesUsuario();
                _response.data = (_barberRepository.GetAll()).Where(x=> sucur.Contains(x.FK_SucursalId));
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
            }
            return _response;
        }

        /// <summary>
        /// The branch id is not in the route, so it binds from the query string, as in
        /// api/Barbers/Barbersucursal?idSucursal=....
        /// </summary>
        [HttpGet("Barbersucursal")]
        public async Task<ActionResult<ApiResponse>> GetBarbers(Guid idSucursal)
        {
            try
            {
                // SetId is called on the same repository instance before GetAll, and the result is
                // not filtered by the user's branches.
                _barberRepository.SetId(idSucursal);
                _response.data = _barberRepository.GetAll();
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
            }
            return _response;
        }

        [HttpGet("{id}")]
        public async Task<ActionResult<ApiResponse>> GetBarber(Guid id)
        {
            // An empty Guid is rejected with 400 before the repository is touched.
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
                BarberDTOView result = await _barberRepository.GetById(id);
                // A missing barber produces an HTTP 404 through NotFound, while the envelope's
                // statusCode field carries NoContent.
                if (result == null)
                {
                    _response.msg = "Barbero No Existe";
                    _response.statusCode = System.Net.HttpStatusCode.NoContent;
                    return NotFound(_response);
                }
                _response.data = result;
                _response.statusCode = System.Net.HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
            }
            return _response;

        }

        [HttpPut("{id}")]
        public async Task<IActionResult> PutBarber(Guid id, BarberDTOEdit barberDTOEdit)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
                // The id is assigned from the route after mapping, so the route decides which
                // barber is updated.
                var Result = _mapper.Map<Barber>(barberDTOEdit);
                Result.id = id;
                await _barberRepository.Update(Result);
                // Success is sent as HTTP 200; the NoContent value lives only in the envelope
                // body.
                _response.statusCode = System.Net.HttpStatusCode.NoContent;
                _response.msg = $"Barbero {Result.name} Actualizado Con Exito";
                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                // Unlike the GET actions, a failure here returns HTTP 400 explicitly.
                return BadRequest(_response);

            }
        }

        [HttpPost]
        public async Task<IActionResult> PostBarber([FromBody] BarberDTOCreate barberDTOCreate)
        {
            try
            {
                var Resutado = _mapper.Map<Barber>(barberDTOCreate);
                await _barberRepository.Add(Resutado);
                // Creation reports Created in the envelope, but the HTTP result is Ok(200) from
                // the return below.
                _response.statusCode = System.Net.HttpStatusCode.Created;
                _response.msg = $"Barbero {Resutado.name} Creado Con Exito";
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response);
            }
            return Ok(_response);
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteBarber([FromRoute] Guid id)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
                // The barber is fetched before deletion so that a missing id yields NotFound and
                // its name is still available for the message.
                BarberDTOView data = await _barberRepository.GetById(id);
                if (data == null)
                {
                    _response.IsExitoso = false;
                    _response.msg = "Barbero No Existe";
                    _response.statusCode = System.Net.HttpStatusCode.NoContent;

                    return NotFound(_response);
                }
                await _barberRepository.Delete(id);
                _response.statusCode = HttpStatusCode.NoContent;
                _response.msg = $"Barbero {data.name} Eliminado Con Exito";
                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response);
            }
        }
    }
}
