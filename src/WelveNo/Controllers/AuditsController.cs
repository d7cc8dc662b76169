/*
 * Returns every audit record from the injected repository inside an ApiResponse envelope through a
 * single GET endpoint. If the repository call throws, the exception text goes into ErrorMenssages
 * and the envelope is returned as the action value.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.VisualBasic;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Utils;
using System.Net;

namespace WelveNo.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class AuditsController : ControllerBase
    {
        private readonly IAuditRepository _auditRepository;
        /// <summary>
        /// The envelope is created in the constructor and filled in by the action, so whatever it
        /// holds belongs to the request this controller instance serves.
        /// </summary>
        private readonly ApiResponse _response;
        public AuditsController(IAuditRepository auditRepository)
        {
            _response = new ApiResponse();
            _auditRepository = auditRepository;
        }

        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetAudits()
        {
            try
            {
                _response.data = _auditRepository.GetAll();
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception ex)
            {
                // On this path statusCode is left unset, and the envelope falls through to the
                // return below.
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
            }
            return _response;
        }
    }
}
