/*
 * Serves create, read, update and delete endpoints for payment methods under api/PaymentMethods to
 * authenticated callers. Each action goes through IPaymentMethodRepository, maps DTOs to and from
 * the PaymentMethod entity with AutoMapper, and writes its result into the per-instance _response
 * envelope. No action here carries an audit filter. The body's statusCode and the HTTP status can
 * differ: not-found is sent as 404 with NoContent in the body, and create is sent as 200 with
 * Created in the body.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using WelveNo.Dtos;
using WelveNo.model;
using WelveNo.Repositorys;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Utils;
using System.Net;

namespace WelveNo.Controllers;

[Route("api/[controller]")]
[ApiController]
[Authorize]
public class PaymentMethodsController : ControllerBase
{
    /// <summary>
    /// These fields are public but readonly, so they are visible outside the controller but can
    /// only be assigned in the constructor.
    /// </summary>
    public readonly IPaymentMethodRepository _PaymentMethodRepository;
    public readonly IMapper _mapper;
    public ApiResponse _response;
    public PaymentMethodsController(IPaymentMethodRepository respository, IMapper mapper)
    {
        _PaymentMethodRepository = respository;
        _mapper = mapper;
        _response = new ApiResponse();
    }
    [HttpGet]
    public async Task<ActionResult<ApiResponse>> GetPaymentMethods()
    {
        try
        {
            // GetAll is not awaited. Its result is enumerated by Select and ToList inside the try,
            // so a read failure is caught below, and an empty set yields an empty list with status
            // OK.
            var result = _PaymentMethodRepository.GetAll();
            _response.data = result.Select(x => _mapper.Map<PaymentMethodDTOView>(x)).ToList();
            _response.statusCode = HttpStatusCode.OK;
            return Ok(_response);
        }
        catch (Exception ex)
        {
            _response.IsExitoso = false;
            _response.ErrorMenssages = new List<string> { ex.ToString() };
        }
        // Reached only after an exception. The envelope becomes the action's value and is sent
        // with status 200, while IsExitoso is false and ErrorMenssages carries the exception text.
        return _response;
    }

    [HttpGet("{id}")]
    public async Task<ActionResult<ApiResponse>> GetPaymentMethod(Guid id)
    {
        if (id == Guid.Empty)
        {
            _response.IsExitoso = false;
            _response.statusCode = HttpStatusCode.BadRequest;
            return BadRequest(_response);
        }

        try
        {
            var result = await _PaymentMethodRepository.GetById(id);
            if (result == null)
            {
                // IsExitoso stays unchanged on this not-found path, whereas DeletePaymentMethod
                // sets it to false for the same case.
                _response.msg = "Metodo de pago No Existe";
                _response.statusCode = HttpStatusCode.NoContent;
                return NotFound(_response);
            }
            // Returns the entity as loaded, without mapping it to PaymentMethodDTOView as the list
            // endpoint does.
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
    public async Task<IActionResult> PutPaymentMethod(Guid id, PaymentMethodDTOEdit paymentMethodDTOEdit)
    {

        if (id == Guid.Empty)
        {
            _response.IsExitoso = false;
            _response.statusCode = HttpStatusCode.BadRequest;
            return BadRequest(_response);
        }
        try
        {
            var Result = _mapper.Map<PaymentMethod>(paymentMethodDTOEdit);
            // The route id replaces any id from the mapped DTO, so the update always targets the
            // record named in the URL.
            Result.id = id;
            await _PaymentMethodRepository.Update(Result);
            _response.statusCode = HttpStatusCode.NoContent;

            _response.msg = $"Metodo de pago {Result.name} Actualizado Con Exito";

            return Ok(_response);
        }
        catch (Exception ex)
        {
            _response.IsExitoso = false;
            _response.ErrorMenssages = new List<string> { ex.ToString() };
            // A mapping or update failure returns 400 with the full exception text.
            return BadRequest(_response);
        }
    }

    [HttpPost]
    public async Task<ActionResult> PostPaymentMethod([FromBody] PaymentMethodDTOCreate paymentMethodDTOCreate)
    {
        try
        {
            var Resutado = _mapper.Map<PaymentMethod>(paymentMethodDTOCreate);
            await _PaymentMethodRepository.Add(Resutado);
            // The body says Created, but the response is sent as 200 OK.
            _response.statusCode = HttpStatusCode.Created;
            _response.msg = $"Metodo de pago {Resutado.name} Creado Con Exito";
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
    public async Task<IActionResult> DeletePaymentMethod(Guid id)
    {

        if (id == Guid.Empty)
        {
            _response.IsExitoso = false;
            _response.statusCode = HttpStatusCode.BadRequest;
            return BadRequest(_response);
        }
        try
        {
            // Loading first lets the action answer 404 for an unknown id and gives it the name for
            // the success message, since Delete receives only the id.
            var data = await _PaymentMethodRepository.GetById(id);
            if (data == null)
            {
                _response.IsExitoso = false;
                _response.msg = "Metodo de pago No Existe";
                _response.statusCode = HttpStatusCode.NoContent;
                return NotFound(_response);
            }
            await _PaymentMethodRepository.Delete(id);
            _response.statusCode = HttpStatusCode.NoContent;
            _response.msg = $"Metodo de pago {data.name} Eliminada Con Exito";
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
