/*
 * Exposes report queries from the report repository as authorized GET and POST endpoints. Each
 * action puts the repository result in the controller's ApiResponse, setting data and statusCode;
 * on an exception it sets IsExitoso to false and stores the full exception text in ErrorMenssages.
 * The actions differ in the shape of the success body and in what they send on failure.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using WelveNo.Dtos;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Utils;
using System.Net;
using System.Security.Claims;

namespace WelveNo.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class ReportsController : ControllerBase
    {
        private readonly IReportRepository _context;
        private readonly IMapper _mapper;
        /// <summary>
        /// Created once per controller instance, and ASP.NET Core builds a controller per request,
        /// so response fields do not carry over between requests.
        /// </summary>
        private readonly ApiResponse _response;

        public ReportsController(IReportRepository respository, IMapper mapper)
        {
            _context = respository;
            _mapper = mapper;
            this._response = new();
        }

        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetReports()
        {
            try
            {
                // Reading Result blocks until the repository task finishes; a failure inside the
                // task arrives as an AggregateException, caught below.
                _response.data = _context.GetIndicador().Result;
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception e)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };
            }

            // Reached only after an exception; the implicit conversion wraps the ApiResponse with
            // no explicit status, so it goes out as 200.
            return _response;
        }

        [Route("WashMansCount")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetReportsWashMansCount()
        {
            try
            {
                _response.data = _context.GetCountWashMans().Result;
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

        [Route("OderTotal")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetOrderTotalFacturado()
        {
            try
            {
                var orderTotal = _context.GetOrderTotal();
                _response.data = orderTotal.Result;
                _response.statusCode = HttpStatusCode.OK;
                // The total appears twice in the body: once as data and once inside response.data.
                return Ok(new { data = orderTotal.Result, response = _response });
            }
            catch (Exception e)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };
            }

            return BadRequest(_response);
        }

        [Route("OrderPlacasAll")]
        [HttpPost]
        public async Task<ActionResult<ApiResponse>> GetOrderPlacasAll(ReportDateDTO date)
        {
            try
            {
                // The date DTO from the POST body is passed unchanged to the repository.
                _response.data = _context.GetOrderPlacasAll(date).Result;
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


        [Route("ReportBarberos")]
        [HttpPost]
        public ActionResult<List<ReportBarber>> ReportBarberos(ReportDateDTO r)
        {
            try
            {
                // Runs synchronously and returns the bare list, without the ApiResponse wrapper
                // the other actions use.
                List<ReportBarber> obj = _context.ReportBarberos(r);
                return Ok(obj);

            }
            catch (Exception e)
            {

                // On failure only the exception message is sent as a 400 body.
                return BadRequest(e.Message ?? "");
            }


        }
    }
}
