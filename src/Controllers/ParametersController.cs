/*
 * Exposes create, read, update and delete endpoints for parameter records under api/Parameters to
 * authenticated callers. Each action goes through IParameterRepository, converts between DTOs and
 * the Parameter entity with AutoMapper, and records its outcome in the _response envelope. PUT and
 * POST first pass through AuditFilter, which is resolved from dependency injection. The body's
 * statusCode does not always match the HTTP status sent: an update reports NoContent in the body
 * but goes out as 200 OK.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using WelveNo.Dtos;
using WelveNo.Filters;
using WelveNo.model;
using WelveNo.Repositorys;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Utils;
using System.Net;

namespace WelveNo.Controllers;

[Route("api/[controller]")]
[ApiController]
[Authorize]
public class ParametersController : ControllerBase
{
    private readonly IParameterRepository _parameterRepository;
    private readonly IMapper _mapper;
    /// <summary>
    /// Holds one envelope per controller instance. Actions fill it in place and return it, so any
    /// field an action does not set keeps whatever ApiResponse initialises it to.
    /// </summary>
    public ApiResponse _response;
    public ParametersController(IParameterRepository respository, IMapper mapper)
    {
        _parameterRepository = respository;
        _mapper = mapper;
        _response = new ApiResponse();
    }
    [HttpGet]
    public async Task<ActionResult<ApiResponse>> GetParameters()
    {
        try
        {
            // GetAll is not awaited. Its result is enumerated by Select and ToList inside the try,
            // so a failure while reading lands in the catch below.
            var result = _parameterRepository.GetAll();
       
            _response.data = result.Select(x => _mapper.Map<ParameterDTOView>(x)).ToList();
            _response.statusCode = HttpStatusCode.OK;
            return Ok(_response);
        }
        catch (Exception ex)
        {
            _response.IsExitoso = false;
            _response.ErrorMenssages = new List<string> { ex.ToString() };
        }
        // Reached only after an exception. The envelope is returned as the action's value, which
        // the framework sends with status 200 while IsExitoso is false and ErrorMenssages holds
        // the full exception text.
        return _response;
    }

    [HttpGet("{id}")]
    public async Task<ActionResult<ApiResponse>> GetParameter(Guid id)
    {
        if (id == Guid.Empty)
        {
            _response.IsExitoso = false;
            _response.statusCode = HttpStatusCode.BadRequest;
            return BadRequest(_response);
        }

        try
        {
            var result = await _parameterRepository.GetById(id);
            if (result == null)
            {
                // A missing record goes out as HTTP 404 while the body says NoContent. IsExitoso
                // is left unchanged here, unlike in DeleteParameter.
                _response.msg = "parametro  No Existe";
                _response.statusCode = HttpStatusCode.NoContent;
                return NotFound(_response);
            }
            // Unlike the list endpoint, this returns the repository entity itself rather than
            // mapping it to ParameterDTOView.
            _response.data = result;
            _response.statusCode = HttpStatusCode.OK;
            return Ok(_response);
        }
        catch (Exception ex)
        {
            _response.IsExitoso = false;
            _response.ErrorMenssages = new List<string> { ex.ToString() };
        }
        return _response;
    }

    [HttpPut("{id}")]
    [ServiceFilter(typeof(AuditFilter))]
    public async Task<IActionResult> PutParameter(Guid id, ParameterDTOEdit parameterDTOEdit)
    {

        if (id == Guid.Empty)
        {
            _response.IsExitoso = false;
            _response.statusCode = HttpStatusCode.BadRequest;
            return BadRequest(_response);
        }
        try
        {
            var Result = _mapper.Map<Parameter>(parameterDTOEdit);
            // The id comes from the route and overwrites whatever the mapping set, so the body
            // cannot point the update at another record.
            Result.id = id;
            await _parameterRepository.Update(Result);
            _response.statusCode = HttpStatusCode.NoContent;

            _response.msg = $"parametro {Result.name} Actualizado Con Exito";

            return Ok(_response);
        }
        catch (Exception ex)
        {
            _response.IsExitoso = false;
            _response.ErrorMenssages = new List<string> { ex.ToString() };
            return BadRequest(_response);
        }
    }

    [HttpPost]
    [ServiceFilter(typeof(AuditFilter))]
    public async Task<IActionResult> PostParameter([FromBody] ParameterDTOCreate ParameterDTOCreate)
    {
        try
        {
            var Resutado = _mapper.Map<Parameter>(ParameterDTOCreate);
 
            await _parameterRepository.Add(Resutado);
            _response.statusCode = HttpStatusCode.Created;
            // The body reports Created, but Ok sends HTTP 200, not 201.
            _response.msg = $"parametro  {Resutado.name} Creado Con Exito";
        }
        catch (Exception ex)
        {
            _response.IsExitoso = false;
            _response.ErrorMenssages = new List<string> { ex.ToString() };
            return BadRequest(_response);
        }
        return Ok(_response);
    }
    [HttpDelete("{id}")]
    public async Task<IActionResult> DeleteParameter([FromRoute] Guid id)
    {

        if (id == Guid.Empty)
        {
            _response.IsExitoso = false;
            _response.statusCode = HttpStatusCode.BadRequest;
            return BadRequest(_response);
        }
        try
        {
            // Loads the record first, both to answer 404 when it is absent and to get its name for
            // the message, because Delete takes only the id.
            var data = await _parameterRepository.GetById(id);
            if (data == null)
            {
                _response.IsExitoso = false;
                _response.msg = "parametro  No Existe";
                _response.statusCode = HttpStatusCode.NoContent;
                return NotFound(_response);
            }
            await _parameterRepository.Delete(id);
            _response.statusCode = HttpStatusCode.NoContent;
            _response.msg = $"parametro  {data.name} Eliminado Con Exito";
            return Ok(_response);
        }
        catch (Exception ex)
        {
            _response.IsExitoso = false;
            _response.ErrorMenssages = new List<string> { ex.ToString() };
            return BadRequest(_response);
        }
    }

}
