/*
 * Serves endpoints under api/Departures that list, read one and create Departures records, and
 * this class carries no Authorize attribute. The listing keeps only records whose FK_SucursalId is
 * among the branch ids that IHttpTokenService gives for the caller. The listing is materialized
 * with ToList inside the try, so query errors reach the catch. Creation first passes the token's
 * user to the repository through setUser, then maps the DTO and calls Add, whose returned id goes
 * into the message. Every catch answers HTTP 400 with the exception text.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.OpenApi.Extensions;
using System.Net.Http.Headers;
using WelveNo.model;
using WelveNo.Dtos.Departures;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Utils;
using Microsoft.AspNetCore.Authorization;
using WelveNo.Services.Interfaces;
using Newtonsoft.Json;

namespace WelveNo.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class DeparturesController : ControllerBase
    {
        public readonly IDepartureRepository _departureRepository;
        public readonly IMapper _mapper;
        public ApiResponse _response;
        private readonly IHttpTokenService _httpTokenService;
        public DeparturesController(IDepartureRepository respository, IMapper mapper,IHttpTokenService httpTokenService)
        {
            _departureRepository = respository;
            _mapper = mapper;
            _httpTokenService = httpTokenService;
            _response = new ApiResponse();
        }

        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetEntrances()
        {
            try
            {
                var sucur = _httpTokenService.ObtenerSucursalesUsuario();
                // ToList runs the query here rather than during serialization, so failures become
                // the 400 below.
                _response.data = _departureRepository.GetAll().Where(x=>sucur.Contains(x.FK_SucursalId)).ToList();
            
                _response.statusCode = System.Net.HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response);
            }

        }

        [HttpGet("{id}")]
        public async Task<ActionResult<ApiResponse>> GetDeparture(Guid id)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = System.Net.HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
                var Result = await _departureRepository.GetById(id);
                if(Result == null)
                {
                    // A missing record gives HTTP 404, while the body's statusCode field says
                    // NoContent.
                    _response.msg = "salida No Existe";
                    _response.statusCode = System.Net.HttpStatusCode.NoContent;
                    return NotFound(_response);
                }
                _response.data = Result;
                _response.statusCode = System.Net.HttpStatusCode.OK;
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
        public async Task<ActionResult> PostDeparture(DeparturesDTOCreate departuresDTOCreate)
        {
            try
            {
                // setUser must come before Add, because it hands the current user to the same
                // repository instance that performs the insert.
                var user = _httpTokenService.ObtenerUsuario();
                _departureRepository.setUser(user);
                var mapeo  = _mapper.Map<model.Departures>(departuresDTOCreate);
                // Add returns an id, and the message shows that id instead of a name.
                var id = await _departureRepository.Add(mapeo);

                // The body reports Created (201), but Ok sends HTTP 200.
                _response.statusCode = System.Net.HttpStatusCode.Created;
                _response.msg = $"Salida  {id} Creada Con Exito";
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
