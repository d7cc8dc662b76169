/*
 * Exposes an authorized REST endpoint for entrance records: a list limited to the caller's
 * branches, a single lookup by id, and creation from a DTO. Each action fills the ApiResponse
 * envelope built in the constructor and returns it through Ok, NotFound or BadRequest. Any
 * exception is caught and its text is placed in ErrorMenssages. The token service supplies the
 * caller's branch list for listing, and the current user for creation, which is handed to the
 * repository before Add.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using WelveNo.Datas;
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
    public class EntrancesController : ControllerBase
    {
        public readonly IEntranceRepository _EntranceRepository;
        public readonly IMapper _mapper;
        /// <summary>
        /// Response envelope shared by whichever action runs; actions set only the fields they need
        /// and never set IsExitoso on success paths.
        /// </summary>
        public ApiResponse _response;
        private readonly IHttpTokenService _httpTokenService;
        public EntrancesController(IEntranceRepository respository, IMapper mapper, IHttpTokenService httpTokenService)
        {
            _EntranceRepository = respository;
            _mapper = mapper;
            _httpTokenService = httpTokenService;
            _response = new ApiResponse();
        }


        // GET: api/Entrances
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetEntrances()
        {
            try {
                var sucur = _httpTokenService.ObtenerSucursalesUsuario();
                // Only entrances whose FK_SucursalId appears in the caller's branch list are kept,
                // so an empty list gives an empty result.
                _response.data = _EntranceRepository.GetAll().Where(x => sucur.Contains(x.FK_SucursalId));
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception es) {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string> { es.ToString() };
                return BadRequest(_response);
            }   
        }

        // GET: api/Entrances/5
        [HttpGet("{id}")]
        public async Task<ActionResult<ApiResponse>> GetEntrance(Guid id)
        {
            // An empty Guid is rejected before the repository is queried, and no message is set.
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }
            try
            {
                var entranceDtoView = await _EntranceRepository.GetById(id);
                // A null from GetById means no such entrance, and the client gets a 404 whose body
                // carries the message.
                if (entranceDtoView == null)
                {
                    _response.msg = "Entrada No Existe";
                    _response.statusCode = HttpStatusCode.NoContent;
                    return NotFound(_response);
                }

                _response.data = entranceDtoView;
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string> { ex.ToString() };
                return BadRequest(_response);
            }
        }

        /// <summary>
        /// Para crear una nueva Entrada
        /// </summary>
        /// <param name="entranceDTOCreate"></param>
        [HttpPost]
        public async Task<ActionResult> PostEntrance(EntranceDTOCreate entranceDTOCreate)
        {
            try
            {
                var usuario = _httpTokenService.ObtenerUsuario();
                // setUser runs before Add, so the repository already holds the current user when
                // the entity is added.
                _EntranceRepository.setUser(usuario);
                var entranceModel = _mapper.Map<Entrances>(entranceDTOCreate);
                var creacion = await _EntranceRepository.Add(entranceModel);
                _response.statusCode = HttpStatusCode.Created;
                // The message embeds whatever Add returned, formatted through string
                // interpolation.
                _response.msg = $"Entrada  {creacion} Creada Con Exito";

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
}
