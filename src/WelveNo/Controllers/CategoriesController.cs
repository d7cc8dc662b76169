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
    public class CategoriesController : ControllerBase
    {
        private readonly ICategorysRepository _categorysRepository;
        private readonly IMapper _mapper;
        public ApiResponse _response;
        private readonly IHttpTokenService _httpTokenService;
        public CategoriesController(ICategorysRepository respository, IMapper mapper,IHttpTokenService httpTokenService)
        {
            _categorysRepository = respository;
            _mapper = mapper;
            _httpTokenService = httpTokenService;
            _response = new ApiResponse();
        }

        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetCategories()
        {
            try
            {
                var sucur = _httpTokenService.ObtenerSucursalesUsuario();
                _response.data = _categorysRepository.GetAll().Where(x=>sucur.Contains(x.FK_SucursalId));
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


        [Route("CategorySucursal")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetCategories(Guid idSucursal)
        {
            try
            {
                _response.data = _categorysRepository.GetAll(idSucursal);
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
        public async Task<ActionResult<ApiResponse>> GetCategory(Guid id)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
                try
                {
                var aaa = await _categorysRepository.GetById(id);
                if(aaa == null)
                {
                    _response.msg = "Categoria No Existe";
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
        public async Task<IActionResult> PutCategory(Guid id, CategoryDTO categoryDTO)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
                var Result = _mapper.Map<Categorys>(categoryDTO);
                Result.id = id;
                await _categorysRepository.Update(Result);
                _response.statusCode = System.Net.HttpStatusCode.NoContent;
                _response.msg = $"Categoria {Result.name} Actualizada Con Exito";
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
        public async Task<IActionResult> PostCategory([FromBody] CategoryDTO categoryDTO)
        {
            try
            {
                var Resutado = _mapper.Map<Categorys>(categoryDTO);
                await _categorysRepository.Add(Resutado);
                _response.statusCode = System.Net.HttpStatusCode.Created;
                _response.msg = $"Categoria {Resutado.name} Creada Con Exito";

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
        public async Task<IActionResult> DeleteCategory([FromRoute] Guid id)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
            var data = await _categorysRepository.GetById(id);
                if (data == null)
                {
                    _response.IsExitoso = false;
                    _response.msg = "Categoria No Existe";
                    _response.statusCode = System.Net.HttpStatusCode.NoContent;
                    return NotFound(_response);
                }
                await _categorysRepository.Delete(id);
                _response.statusCode = System.Net.HttpStatusCode.NoContent;
                _response.msg = $"Categoria {data.name} Eliminada Con Exito";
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
