/*
 * Serves states to authorized callers, either as a full list mapped to StateDTOView or as one
 * record looked up by Guid. Both actions fill the controller's ApiResponse; the list maps every
 * record, while the single lookup returns the repository entity unmapped. Errors set IsExitoso to
 * false, store the exception text and fall through to a plain return of the response.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using WelveNo.Dtos;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Utils;
using System.Net;

namespace WelveNo.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class StatesController : ControllerBase
    {
        public readonly IStatesRepository _StatuRepository;
        public readonly IMapper _mapper;
        public ApiResponse _response;
        public StatesController( IStatesRepository respository, IMapper mapper)
        {
            _StatuRepository = respository;
            _mapper = mapper;
            this._response = new();
        }


        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetStatus()
        {
            try
            {
                _response.data = _StatuRepository.GetAll().Select(x => _mapper.Map<StateDTOView>(x)).ToList();
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception e)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };
            }
            // Reached only from the catch; the response goes out with HTTP 200 while IsExitoso is
            // false.
            return _response;
        }




        [HttpGet("{id}")]
        public async Task<ActionResult<ApiResponse>> GetStatu(Guid id)
        {
            // An empty Guid is rejected before any repository call, with 400 in both the HTTP
            // status and statusCode.
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = HttpStatusCode.BadRequest;
                return BadRequest(_response);
            }

            try
            {

                var record = await _StatuRepository.GetById(id);
                if (record == null)
                {
                    // For a missing record the HTTP status is 404 while the body's statusCode
                    // reads NoContent.
                    _response.msg = "Estado No Existe";
                    _response.statusCode = HttpStatusCode.NoContent;
                    return NotFound(_response);

                }
                // The entity is placed in data as the repository returned it, without the mapper.
                _response.data = record;
                _response.statusCode = HttpStatusCode.OK;

                return Ok(_response);


            }
            catch (Exception e)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };
            }

            return _response;
        }




    }
}
