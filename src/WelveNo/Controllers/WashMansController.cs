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
    public class WashMansController : ControllerBase
    {
        private readonly IWashManRepository _washManRepository;
        private readonly IMapper _mapper;
        public ApiResponse _response;
        private readonly IHttpTokenService _httpTokenService;

        public WashMansController(IWashManRepository respository, IMapper mapper, IHttpTokenService httpTokenService)
        {
            _washManRepository = respository;
            _mapper = mapper;
            _httpTokenService = httpTokenService;
            _response = new ApiResponse();
        }


        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetWashMans()
        {
            try
            {
                List<Guid> sucur = _httpTokenService.ObtenerSucursalesUsuario();
                _response.data = (_washManRepository.GetAll()).Where(x=> sucur.Contains(x.FK_SucursalId));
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

        [HttpGet("WashMansucursal")]
        public async Task<ActionResult<ApiResponse>> GetWashMans(Guid idSucursal)
        {
            try
            {
                _washManRepository.SetId(idSucursal);
                _response.data = _washManRepository.GetAll();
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
        public async Task<ActionResult<ApiResponse>> GetWashMan(Guid id)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
                WashManDTOView result = await _washManRepository.GetById(id);
                if (result == null)
                {
                    _response.msg = "Lavador No Existe";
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
        public async Task<IActionResult> PutWashMan(Guid id, WashManDTOEdit washManDTOEdit)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
                var Result = _mapper.Map<WashMan>(washManDTOEdit);
                Result.id = id;
                await _washManRepository.Update(Result);
                _response.statusCode = System.Net.HttpStatusCode.NoContent;
                _response.msg = $"Lavador {Result.name} Actualizado Con Exito";
                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response);

            }
        }

        [HttpPost]
        public async Task<IActionResult> PostWashMan([FromBody] WashManDTOCreate washManDTOCreate)
        {
            try
            {
                var Resutado = _mapper.Map<WashMan>(washManDTOCreate);
                await _washManRepository.Add(Resutado);
                _response.statusCode = System.Net.HttpStatusCode.Created;
                _response.msg = $"Lavador {Resutado.name} Creado Con Exito";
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
        public async Task<IActionResult> DeleteWashMan([FromRoute] Guid id)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
                WashManDTOView data = await _washManRepository.GetById(id);
                if (data == null)
                {
                    _response.IsExitoso = false;
                    _response.msg = "Lavador No Existe";
                    _response.statusCode = System.Net.HttpStatusCode.NoContent;

                    return NotFound(_response);
                }
                await _washManRepository.Delete(id);
                _response.statusCode = HttpStatusCode.NoContent;
                _response.msg = $"Lavador {data.name} Eliminado Con Exito";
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
