/*
 * Lists permissions under api/Permissions: it loads them through IPermissionRepository, maps each
 * one to PermissionDTOView and returns them in an ApiResponse envelope.
 */
using AutoMapper;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using WelveNo.Dtos.Rol;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Utils;
using System.Net;
namespace WelveNo.Controllers;
[Route("api/[controller]")]
[ApiController]
public class PermissionsController : ControllerBase
{
    private readonly IPermissionRepository _PermissionRepository;
    public readonly IMapper _mapper;
    public ApiResponse _response;
    public PermissionsController(IPermissionRepository respository, IMapper mapper)
    {
        _PermissionRepository = respository;
        _mapper = mapper;
        _response = new ApiResponse();
    }
    [HttpGet]
    public async Task<ActionResult<ApiResponse>> GetRoles()
    {
        try
        {
            // ToList enumerates GetAll inside the try, so a read failure lands in the catch.
            var result = _PermissionRepository.GetAll();
            _response.data = result.Select(x => _mapper.Map<PermissionDTOView>(x)).ToList();
            _response.statusCode = HttpStatusCode.OK;
            return Ok(_response);
        }
        catch (Exception ex)
        {
            _response.IsExitoso = false;
            _response.ErrorMenssages = new List<string> { ex.ToString() };
            // Unlike the list actions in the other controllers, a failure here is sent as HTTP 400
            // with the exception text, not as a bare envelope.
            return BadRequest(_response);
        }
    }
}
