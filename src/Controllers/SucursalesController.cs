/*
 * Serves authenticated create, read, update and delete endpoints for Sucursal records under
 * api/Sucursales. It converts between DTOs and the Sucursal entity with AutoMapper and leaves
 * storage to ISucursalRepository. Each action fills the controller's ApiResponse with data, a
 * status code and a message. On failure it sets IsExitoso to false and stores the exception text,
 * then returns the response inside an HTTP result. The default list first hands the caller's
 * username from IHttpTokenService to the repository, while SucursalesALL reads without it, and
 * routes taking an id reject Guid.Empty with 400 before the repository is touched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using WelveNo.Dtos;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Services.Interfaces;
using WelveNo.Utils;
namespace WelveNo.Controllers
{
    /// <summary>
    /// The class-level Authorize makes every action in this controller require an authenticated
    /// caller.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class SucursalesController : ControllerBase
    {
        public readonly ISucursalRepository _sucursalRepository;
        public readonly IMapper _mapper;
        /// <summary>
        /// Created in the constructor; ASP.NET Core builds a controller per request, so each
        /// request starts with a new ApiResponse.
        /// </summary>
        public ApiResponse _response;
        private readonly IHttpTokenService _httpTokenService;

        public SucursalesController(ISucursalRepository respository, IMapper mapper , IHttpTokenService httpTokenService)
        {
            _sucursalRepository = respository;
            _mapper = mapper;
            _httpTokenService = httpTokenService;
            this._response = new ApiResponse();
        }
        [HttpGet]
        // get all
        public async Task<ActionResult<ApiResponse>> GetSucursales()
        {
            try
            {
                var username = _httpTokenService.ObtenerUsuario();
                // setUser runs before GetAll2 so the repository already holds the caller's
                // username when the list is read.
                _sucursalRepository.setUser(username);
                var datos = _sucursalRepository.GetAll2();
                // ToList forces the mapping to run here, inside the try, so a query or mapping
                // failure reaches the catch instead of surfacing during serialization.
                _response.data = datos.Select(x => _mapper.Map<SucursalDTOView>(x)).ToList();
                _response.statusCode = System.Net.HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string> { ex.ToString() };
            }
            // Reached only after an exception; the response goes out through the implicit
            // conversion to ActionResult<ApiResponse>, and the catch sets no HTTP status, so
            // clients read IsExitoso and ErrorMenssages.
            return _response;
        }
        [Route("SucursalesALL")]
        [HttpGet]
        // get all
        public async Task<ActionResult<ApiResponse>> GetSucursale()
        {
            try
            {
                // Same mapping as GetSucursales, but GetAll is called without setUser, so no
                // username is given to the repository first.
                var datos = _sucursalRepository.GetAll();
                 _response.data = datos.Select(x => _mapper.Map<SucursalDTOView>(x)).ToList();
                _response.statusCode = System.Net.HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string> { ex.ToString() };
            }
            return _response;
        }
        // GET: api/Sucursales/5
        [HttpGet("{id}")]
        public async Task<ActionResult<ApiResponse>> GetSucursal(Guid id)
        {
            if(id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }

            try
            {
                var Result = await _sucursalRepository.GetById(id);
                if(Result == null)
                {
                    _response.msg = "Sucursal No Existe";
                    _response.statusCode = HttpStatusCode.NoContent;
                    // The body carries NoContent while the HTTP result itself is 404.
                    return NotFound(_response);
                }
                // Returns the entity exactly as the repository gave it, not mapped to
                // SucursalDTOView as the list endpoints do.
                _response.data = Result;
                _response.statusCode = System.Net.HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string> { ex.ToString() };
            }
            return _response;
        }

        // PUT: api/Sucursales/5
        [HttpPut("{id}")]
        public async Task<IActionResult> PutSucursal([FromRoute] Guid id,[FromBody] SucursalDTOEdit sucursalDTOEdit)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }

            try
            {
                var Result = _mapper.Map<Sucursal>(sucursalDTOEdit);
                // The route id overwrites whatever id the mapping produced, so the URL alone
                // decides which record Update targets.
                Result.id = id;
                await _sucursalRepository.Update(Result);
                // The body reports NoContent while the HTTP result is 200 with this body.
                _response.statusCode = HttpStatusCode.NoContent;
               _response.msg = $"Sucursal {Result.name} Actualizada Con Exito";
                return Ok( _response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string> { ex.ToString() };
                return BadRequest(_response);
            }
         
        }

        // POST: api/Sucursales
        [HttpPost]
        public async Task<IActionResult> PostSucursal([FromBody] SucursalDTOCreate SucursalDTOCreate)
        {
          
            try
            {
                Sucursal Resutado = _mapper.Map<Sucursal>(SucursalDTOCreate);

                await _sucursalRepository.Add(Resutado);
                _response.statusCode = HttpStatusCode.Created;
                // The name comes from the mapped entity, i.e. what the client sent in the create
                // DTO.
                _response.msg = $"Sucursal {Resutado.name} Creada Con Exito";
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string> { ex.ToString() };
                return BadRequest(_response);
            }
            return Ok(_response);
        }

        // DELETE: api/Sucursales/5
        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteSucursal([FromRoute] Guid id)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
                // Looking the record up first lets a missing id answer 404 and keeps the name for
                // the success message after it is deleted.
                var data = await _sucursalRepository.GetById(id);
                if (data == null)
                {
                    _response.IsExitoso = false;
                    _response.msg = "Sucursal No Existe";
                    _response.statusCode = HttpStatusCode.NoContent;
                    return NotFound(_response);
                }
                await _sucursalRepository.Delete(id);
                _response.statusCode = HttpStatusCode.NoContent;
                _response.msg = $"Sucursal {data.name} Eliminada Con Exito";
                return Ok(_response);
            }
            catch (Exception ex)
            {
                // MySQL error 1451 is the foreign-key failure raised when the row is still
                // referenced. It is answered with HTTP 200, IsExitoso true, a BadRequest status in
                // the body and a message asking to mark the sucursal inactive instead.
                if(ex.InnerException is MySqlConnector.MySqlException mySqlEx)
                {
                    if(mySqlEx.Number == 1451)
                    {
                        _response.IsExitoso = true;
                        _response.msg = "No se puede eliminar la sucursal porque hay elementos asociados a ella, Cambie de estado a inactivo.";
                        _response.statusCode = HttpStatusCode.BadRequest;
                        return Ok(_response);
                    }
                }

                // Any other failure, including a MySQL error with a different number, returns 400
                // with the full exception text.
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string> { ex.ToString() };
                return BadRequest(_response);
            }

        }

    }
}
