/*
 * Serves the role list to authorized callers: every role from the repository is mapped to
 * RolDTOView and returned inside an ApiResponse with statusCode OK. A failure marks the response
 * unsuccessful, records the exception text and sends it as a 400.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using WelveNo.Dtos.Rol;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Utils;
using System.Net;

namespace WelveNo.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class RolesController : ControllerBase
    {
        private readonly IRolRepository _RolRepository;
        public readonly IMapper _mapper;

        public ApiResponse _response;

        public RolesController(IRolRepository respository, IMapper mapper)
        {
            _RolRepository = respository;
            _mapper = mapper;
            this._response = new();
        }


        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetRoles()
        {
            try
            {
                // ToList runs the mapping inside the try, so mapping errors are caught here rather
                // than during serialization.
                _response.data = _RolRepository.GetAll().Select(x => _mapper.Map<RolDTOView>(x)).ToList();
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception e)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };
            }
            return BadRequest(_response);
        }




    }
}
