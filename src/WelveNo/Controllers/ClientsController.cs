using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using WelveNo.Dtos;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Utils;
using Microsoft.AspNetCore.Authorization;

namespace WelveNo.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class ClientsController : ControllerBase
    {
        private readonly IClientRepository _clientRepository;
        private readonly IMapper _mapper;
        public ApiResponse _response;
        public ClientsController(IClientRepository respository, IMapper mapper)
        {
            _clientRepository = respository;
            _mapper = mapper;
            _response = new ApiResponse();
        }

        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetClients()
        {
            try
            {
                var data = _clientRepository.GetAll();
                _response.data = data.Select(x => _mapper.Map<ClientDTOView>(x)).ToList();
                _response.statusCode = System.Net.HttpStatusCode.OK;
                return Ok(_response);
            }
            catch(Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
            }
            return _response;
        }


        [HttpGet("{id}")]
        public async Task<ActionResult<ApiResponse>> GetClient(Guid id)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
                {
                var aaa = await _clientRepository.GetById(id);
                if(aaa == null)
                {
                    _response.msg = "Cliente No Existe";
                    _response.statusCode = System.Net.HttpStatusCode.NoContent;
                    return NotFound(_response);
                }
                _response.data = _mapper.Map<ClientDTOView>(aaa);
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
        public async Task<IActionResult> PutClient(Guid id, ClientDTOEdit clientDTOEdit)
        {
            if(id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
                var Result = _mapper.Map<Client>(clientDTOEdit);
                Result.id=id;
                await _clientRepository.Update(Result);
                _response.statusCode=System.Net.HttpStatusCode.NoContent;
                _response.msg = $"Cliente {Result.name} Actualizado Con Exito";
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
        public async Task<IActionResult> PostClient([FromBody] ClientDTOCreate clientDTOCreate)
        {
            try
            {
                var Resutado = _mapper.Map<Client>(clientDTOCreate);
                await _clientRepository.Add(Resutado);
                _response.statusCode = System.Net.HttpStatusCode.Created;
                _response.msg = $"Cliente {Resutado.name} Creado Con Exito";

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
        public async Task<IActionResult> DeleteClient([FromRoute] Guid id)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
            var data = await _clientRepository.GetById(id);
                if (data == null)
                {
                    _response.IsExitoso = false;
                    _response.msg = "Cliente No Existe";
                    _response.statusCode = System.Net.HttpStatusCode.NoContent;
                    return NotFound(_response);
                }
                await _clientRepository.Delete(id);
                _response.statusCode = System.Net.HttpStatusCode.NoContent;
                _response.msg = $"Cliente {data.name} Eliminado Con Exito";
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
