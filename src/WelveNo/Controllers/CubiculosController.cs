/*
 * Serves create, read, update and delete endpoints for Cubiculo records under api/Cubiculos, and
 * only authorized callers reach them. Each action writes into the controller's one ApiResponse and
 * returns it inside an HTTP result. Success sets statusCode plus either data or msg. Failure sets
 * IsExitoso to false and puts the full exception text in ErrorMenssages. AutoMapper turns incoming
 * DTOs into Cubiculo entities before the repository stores them. The plain list is narrowed to the
 * branch ids that IHttpTokenService returns for the caller, while the CubiculoSucursal route calls
 * SetId on the repository before GetAll.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using WelveNo.Dtos;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Utils;
using WelveNo.Services.Interfaces;

namespace WelveNo.Controllers
{

    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class CubiculosController : ControllerBase
    {
        private readonly ICubiculoRepository _cubiculoRepository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Created in the constructor. ASP.NET Core builds a controller per request by default, so
        /// values set here do not carry into the next request.
        /// </summary>
        public ApiResponse _response;
        private readonly IHttpTokenService _httpTokenService;
        public CubiculosController(ICubiculoRepository respository, IMapper mapper,IHttpTokenService httpTokenService)
        {
            _cubiculoRepository = respository;
            _mapper = mapper;
            _httpTokenService = httpTokenService;
            _response = new ApiResponse();
        }

        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetCubiculos()
        {
            try
            {
                // sucur holds the branch ids taken from the caller's token, and only records whose
                // FK_SucursalId appears in it are returned.
                var sucur = _httpTokenService.ObtenerSucursalesUsuario();
                // Where is deferred, so the filter runs when the result is serialized after the
                // method returns, not inside this try block.
                _response.data = _cubiculoRepository.GetAll().Where(x=>sucur.Contains(x.FK_SucursalId));
                _response.statusCode = System.Net.HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
            }
            // Reached only after the catch. The implicit conversion to ActionResult makes the
            // framework send HTTP 200, with IsExitoso false in the body.
            return _response;
        }


        [Route("CubiculoSucursal")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetCubiculos(Guid idSucursal)
        {
            try
            {
                // SetId is called on the same repository instance just before GetAll. This route
                // applies no token-based branch filter.
                _cubiculoRepository.SetId(idSucursal);
                _response.data = _cubiculoRepository.GetAll();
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
        [HttpGet("{id}")]
        public async Task<ActionResult<ApiResponse>> GetCubiculo(Guid id)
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
                var aaa = await _cubiculoRepository.GetById(id);
                // A missing record gives HTTP 404, while the body's statusCode field says
                // NoContent (204).
                if(aaa == null)
                {
                    _response.msg = "Cubiculo No Existe";
                    _response.statusCode = System.Net.HttpStatusCode.NoContent;
                    return NotFound(_response);
                }
                _response.data = aaa;
                _response.statusCode = System.Net.HttpStatusCode.OK;
                return Ok(_response);
            }
                catch (Exception ex) { 
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
            }
            return _response;
        }
        [HttpPut("{id}")]
        public async Task<IActionResult> PutCubiculo(Guid id, CubiculoDTOEdit cubiculoDTOEdit)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
                var Result = _mapper.Map<Cubiculo>(cubiculoDTOEdit);
                // The route id overwrites whatever id the mapping produced, so the URL decides
                // which record is updated.
                Result.id = id;
                await _cubiculoRepository.Update(Result);
                // The body reports NoContent, but Ok sends HTTP 200.
                _response.statusCode = System.Net.HttpStatusCode.NoContent;
                _response.msg = $"Cubiculo {Result.name} Actualizado Con Exito";
                return Ok(_response);

            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response); ;
            }
        }

        [HttpPost]
        public async Task<IActionResult> PostCubiculo([FromBody] CubiculoDTOCreate cubiculoDTOCreate)
        {
            try
            {
                var Resutado = _mapper.Map<Cubiculo>(cubiculoDTOCreate);
                await _cubiculoRepository.Add(Resutado);
                _response.statusCode = System.Net.HttpStatusCode.Created;
                // The name comes from the mapped entity, so it echoes what the client sent.
                _response.msg = $"Cubiculo {Resutado.name} Creado Con Exito";

            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response); ;
            }
            return Ok(_response);
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteCubiculo([FromRoute] Guid id)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
            // Looking the record up before Delete lets a missing id give 404, and it keeps the
            // name for the message after the row is gone.
            var data = await _cubiculoRepository.GetById(id);
                if (data == null)
                {
                    _response.IsExitoso = false;
                    _response.msg = "Cubiculo No Existe";
                    _response.statusCode = System.Net.HttpStatusCode.NoContent;
                    return NotFound(_response);
                }
                // Deletion goes by id. data is only the object read earlier and is used for its
                // name.
                await _cubiculoRepository.Delete(id);
                _response.statusCode = System.Net.HttpStatusCode.NoContent;
                _response.msg = $"Cubiculo {data.name} Eliminado Con Exito";
                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString()};
                return BadRequest(_response);
            }
        }
    }
}
