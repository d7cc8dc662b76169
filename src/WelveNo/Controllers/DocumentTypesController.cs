/*
 * Serves create, read, update and delete endpoints for DocumentType records under
 * api/DocumentTypes, and only authorized callers reach them. The list is mapped item by item to
 * DocumentTypeDTOView, while the single-item GET returns the repository entity as it comes. Update
 * and create map DTOs to DocumentType through AutoMapper. Delete looks the record up first so a
 * missing id gives 404. Each outcome is written into the controller's one ApiResponse: data or msg
 * with a statusCode on success, and IsExitoso false with the exception text on failure.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.OpenApi.Extensions;
using System.Net.Http.Headers;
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
    public class DocumentTypesController : ControllerBase
    {
        private readonly IDocumentTypeRepository _documentTypeRepository;
        private readonly IMapper _mapper;
        public ApiResponse _response;
        public DocumentTypesController(IDocumentTypeRepository respository, IMapper mapper)
        {
            _documentTypeRepository = respository;
            _mapper = mapper;
            _response = new ApiResponse();
        }

        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetDocumentTypes()
        {
            try
            {
                var data = _documentTypeRepository.GetAll();
                // Each stored entity is projected to DocumentTypeDTOView, and ToList runs the
                // projection inside the try.
                _response.data = data.Select(x => _mapper.Map<DocumentTypeDTOView>(x)).ToList();
                _response.statusCode = System.Net.HttpStatusCode.OK;
                return Ok(_response);
            }
            catch(Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
            }
            // Reached only after the catch. The implicit conversion sends HTTP 200 carrying
            // IsExitoso false.
            return _response;
        }


        [HttpGet("{id}")]
        public async Task<ActionResult<ApiResponse>> GetDocumentType(Guid id)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
                {
                // aaa is the raw entity, not mapped to a view DTO like the list is.
                var aaa = await _documentTypeRepository.GetById(id);
                if(aaa == null)
                {
                    _response.msg = "tipo de documento No Existe";
                    // The body says NoContent, while NotFound sends HTTP 404.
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
            // Reached only when the catch ran, and like the list it goes out as HTTP 200.
            return _response;
        }



        [HttpPut("{id}")]
        public async Task<IActionResult> PutDocumentType(Guid id, DocumentTypeDTOEdit documentTypeDTOEdit)
        {
            // An empty Guid gives 400 before any mapping or repository call.
            if(id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
                var Result = _mapper.Map<DocumentType>(documentTypeDTOEdit);
                // The route id replaces any id from the mapped DTO, so the URL picks the record to
                // update.
                Result.id=id;
                await _documentTypeRepository.Update(Result);
                // The body statusCode is NoContent, while Ok makes the HTTP status 200.
                _response.statusCode=System.Net.HttpStatusCode.NoContent;
                _response.msg = $"tipo de documento {Result.name} Actualizado Con Exito";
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
        public async Task<IActionResult> PostDocumentType([FromBody] DocumentTypeDTOCreate documentTypeDTOCreate)
        {
            try
            {
                // Resutado.name in the message is the name from the incoming DTO after mapping.
                var Resutado = _mapper.Map<DocumentType>(documentTypeDTOCreate);
                await _documentTypeRepository.Add(Resutado);
                _response.statusCode = System.Net.HttpStatusCode.Created;
                _response.msg = $"tipo de documento {Resutado.name} Creado Con Exito";

            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response); ;
            }
            // Reached only when Add succeeded. The body says Created, but the HTTP status is 200.
            return Ok(_response);
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteDocumentType([FromRoute] Guid id)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
            // The lookup comes first, so an unknown id returns 404 without calling Delete and the
            // name is kept for the message.
            var data = await _documentTypeRepository.GetById(id);
                if (data == null)
                {
                    _response.IsExitoso = false;
                    _response.msg = "tipo de documento No Existe";
                    _response.statusCode = System.Net.HttpStatusCode.NoContent;
                    return NotFound(_response);
                }
                // Deletion goes by id alone. data was read before it and is used only for its
                // name.
                await _documentTypeRepository.Delete(id);
                _response.statusCode = System.Net.HttpStatusCode.NoContent;
                _response.msg = $"tipo de documento {data.name} Eliminado Con Exito";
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
