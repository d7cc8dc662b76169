/*
 * Exposes order endpoints under api/Orders to authenticated callers and forwards every request to
 * IOrderRepository. List endpoints either keep only orders from the branches read from the
 * caller's token, or pass a branch id to the repository through SetId right before querying it.
 * Many read and status endpoints put their result in the controller's ApiResponse object, filling
 * data, statusCode, IsExitoso and ErrorMenssages. The update, report and indicator endpoints
 * instead return bare objects or anonymous messages, and turn exceptions into 400 responses that
 * carry only the exception message. The create and edit endpoints map their DTOs to Order with
 * AutoMapper before saving.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using WelveNo.Dtos;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using WelveNo.Utils;
using WelveNo.Services.Interfaces;
using System.Net;

namespace WelveNo.Controllers
{
    /// <summary>
    /// Because [Authorize] is on the class, every action below requires an authenticated caller,
    /// and all routes share the api/Orders prefix.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class OrdersController : ControllerBase
    {
        public readonly IOrderRepository _OrderRepository;
        public readonly IMapper _mapper;
        /// <summary>
        /// Envelope shared by the actions of this instance; each action sets only the members it
        /// needs and returns the same object.
        /// </summary>
        public ApiResponse _response;
        /// <summary>
        /// Reads caller details from the request token: the allowed branch ids for list filtering
        /// and the user for order creation.
        /// </summary>
        private readonly IHttpTokenService _httpTokenService;

        public OrdersController(IOrderRepository respository, IMapper mapper, IHttpTokenService httpTokenService)
        {
            _OrderRepository = respository;
            _mapper = mapper;
            _httpTokenService = httpTokenService;
            // ASP.NET Core builds a new controller for each request by default, so this envelope
            // starts fresh every time and values written by one request do not leak into the next.
            _response = new ApiResponse();
        }
        // GET: api/Orders
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetOrders()
        {
            try
            {
                // Branch ids the token allows. An order is kept only if its FK_SucursalId is in
                // this collection, so a caller with no branches gets an empty list.
                var sucur = _httpTokenService.ObtenerSucursalesUsuario();
                // Where is deferred, so the filter runs when the serializer enumerates data after
                // Ok has returned, not inside this try block.
                _response.data = _OrderRepository.GetAllServices().Where(x => sucur.Contains(x.FK_SucursalId)); ;
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception e)
            {
                // The catch stores the full exception text, including the stack trace, in
                // ErrorMenssages. statusCode is not set here, and returning _response produces an
                // ordinary object result.
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };
            }
            return _response;
        }

        // GET: api/Orders/OrdersSucursal
        [Route("OrdersSucursal")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetOrders(Guid idSucursal)
        {
            try
            {
                // SetId is always called before the query on the same repository instance. Unlike
                // the parameterless GetOrders, no token-based branch filter is applied here.
                _OrderRepository.SetId(idSucursal);
                // Which orders come back depends on the repository's use of the id passed to SetId
                // just above.
                _response.data = _OrderRepository.GetAllServices();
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

        // GET: api/Orders/FacturedOrders
        [Route("FacturedOrders")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> FacturedOrders()
        {
            try
            {
                var sucur = _httpTokenService.ObtenerSucursalesUsuario();
                // Same token-based branch filter as GetOrders, applied to GetAllFacturadasServices
                // instead of GetAllServices.
                _response.data = _OrderRepository.GetAllFacturadasServices().Where(x => sucur.Contains(x.FK_SucursalId));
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

        // GET: api/Orders/FacturedOrderOrdersSucursal
        [Route("FacturedOrderOrdersSucursal")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> FacturedOrders(Guid idSucursal)
        {
            try
            {
                // Mirrors OrdersSucursal: the id is set first and the GetAllFacturadasServices
                // query follows, with no token filter.
                _OrderRepository.SetId(idSucursal);
                _response.data = _OrderRepository.GetAllFacturadasServices();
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
        
        // GET: api/Orders/OrdersSucursalCafe
        [Route("OrdersSucursalCafe")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetOrderss(Guid idSucursal)
        {
            try
            {
                // Same SetId-then-query order as OrdersSucursal, with GetAllProductos as the
                // query.
                _OrderRepository.SetId(idSucursal);
                _response.data = _OrderRepository.GetAllProductos();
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
        
        // GET: api/Orders/FacturedOrderOrdersSucursalCafe
        [Route("FacturedOrderOrdersSucursalCafe")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> FacturedOrder(Guid idSucursal)
        {
            try
            {
                // Same SetId-then-query order, with GetAllFacturadasProductos as the query.
                _OrderRepository.SetId(idSucursal);
                _response.data = _OrderRepository.GetAllFacturadasProductos();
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
        
        // GET: api/Orders/OrdersSucursalBarberia
        [Route("OrdersSucursalBarberia")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetOrdersBarberia(Guid idSucursal)
        {
            try
            {
                // Same SetId-then-query order, with GetAllBarberiaServices as the query.
                _OrderRepository.SetId(idSucursal);
                _response.data = _OrderRepository.GetAllBarberiaServices();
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

        // GET: api/Orders/FacturedOrdersSucursalBarberia
        [Route("FacturedOrdersSucursalBarberia")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> FacturedOrderBarberia(Guid idSucursal)
        {
            try
            {
                // Same SetId-then-query order, with GetAllFacturadasBarberia as the query.
                _OrderRepository.SetId(idSucursal);
                _response.data = _OrderRepository.GetAllFacturadasBarberia();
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

        // GET: api/Orders/Indicators
        [Route("Indicators")]
        [HttpGet]
        public ActionResult<DTOIndicadoresView> Indicators()
        {
            // The view starts as an empty instance and is replaced by whatever getIndicators
            // returns; on failure it is never sent.
            DTOIndicadoresView? response = new();
            try
            {
                response = _OrderRepository.getIndicators();
            }
            catch (Exception e)
            {
                // Only the exception message goes back with the 400, not the stack trace that the
                // ApiResponse endpoints include.
                return BadRequest(e.Message ?? "");
            }
            return Ok(response);
        }

        /// <summary>
        /// type comes from the route segment, so LastOrder/5 calls GetLastNumberOrder(5).
        /// </summary>
        [Route("LastOrder/{type}")]
        [HttpGet]
        // GET: api/Orders/LastOrder/5
        public async Task<int> GetOrderNumber(int type)
        {
            // There is no try/catch, so a repository exception reaches the ASP.NET Core pipeline
            // instead of becoming a 400.
            var order = await _OrderRepository.GetLastNumberOrder(type);
            return order;
        }
        // GET: api/Orders/5
        [HttpGet("{id}")]
        public async Task<ActionResult<Order>> GetOrder(Guid id)
        {
            // Returns the stored Order entity directly rather than a DTO, with no error handling.
            var order = await _OrderRepository.GetById(id);
            return order;
        }

        // PUT: api/Orders/5
        // To protect from overposting attacks, enable the specific properties you want to bind to, for
        // more details, see https://go.microsoft.com/fwlink/?linkid=2123754.
        [HttpPut("{id}")]
        public async Task<IActionResult> PutOrder(Guid id, OrderDTOEdit OrderDTOEdit)
        {
            try
            {
                // AutoMapper builds a new Order from the edit DTO, so only the fields the mapping
                // profile copies carry values into Update.
                var OrderMap = _mapper.Map<Order>(OrderDTOEdit);
                // The route id overwrites whatever the mapping produced, so the URL always decides
                // which order Update targets.
                OrderMap.id = id;
                await _OrderRepository.Update(OrderMap);
            }
            catch (Exception e)
            {
                return BadRequest(new { Message = e.Message });
            }

            return Ok(new { Message = "Orden Actualizada Con Exito" });
        }

        // POST: api/Orders
        // To protect from overposting attacks, enable the specific properties you want to bind to, for
        // more details, see https://go.microsoft.com/fwlink/?linkid=2123754.
        [HttpPost]
        public async Task<ActionResult> PostOrder([FromBody] OrderDTOCreate orderDTOCreate)
        {
            // Rejects bodies that fail model validation before any token read or repository call,
            // returning the validation errors.
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState);
            }
            try
            {
                // The user is read from the token and handed to the repository with setUser, which
                // runs before Add on the same instance.
                var usuario = _httpTokenService.ObtenerUsuario();
                Order OrderMap = _mapper.Map<Order>(orderDTOCreate);
                _OrderRepository.setUser(usuario);
                // Add returns the new order's Guid, which is echoed to the caller as id next to
                // the success message.
                Guid idOrder = await _OrderRepository.Add(OrderMap);
                return Ok(new { Message = "Servicio creado con Exito!", id = idOrder });
            }
            catch (Exception err)
            {
                return BadRequest(err.Message ?? "");
            }
        }

        [Route("UdpatePaymentMethodOrder")]
        [HttpPost]
        public async Task<ActionResult> PaymentMethodOrder([FromBody] PaymentMethodOrderDTO data)
        {
            try
            {
                await _OrderRepository.UpdatePaymentMethodOrder(data);
                // The envelope reports Created while Ok sends HTTP 200, so the body's statusCode
                // and the real HTTP status differ.
                _response.statusCode = System.Net.HttpStatusCode.Created;
                _response.msg = string.Format("metodo de pago  actualizado con exito");
                return Ok(_response);
            }
            catch (Exception e)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };
                // Unlike the list endpoints, failures here send the envelope with HTTP 400.
                return BadRequest(_response);
            }
        }

        [Route("VerifyOrder_CafeteriaPlaca")]
        [HttpPost]
        public async Task<ActionResult> VerifyOrder_CafeteriaPlaca([FromBody] OrderPlacaEdit req)
        {
            try
            {
                // Whatever VerifyOrderPlaca returns goes into data, with statusCode Created in the
                // body and HTTP 200 on the wire.
                var resp = await _OrderRepository.VerifyOrderPlaca(req);
                _response.statusCode = System.Net.HttpStatusCode.Created;
                _response.msg = string.Format("exito");
                _response.data = resp;
                return Ok(_response);
            }
            catch (Exception e)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };
                return BadRequest(_response);
            }
        }
        [Route("UpdateClientOrder")]
        [HttpPost]
        public async Task<ActionResult> ClientOrder([FromBody] ClienteOrder data)
        {
            try
            {
                // UpdateClient receives the posted ClienteOrder as is; the reply has no data, only
                // a message.
                await _OrderRepository.UpdateClient(data);
                _response.statusCode = System.Net.HttpStatusCode.Created;
                _response.msg = string.Format("Cliente  actualizado con exito");
                return Ok(_response);
            }
            catch (Exception e)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };
                return BadRequest(_response);
            }
        }

        [Route("AddProductOrder")]
        [HttpPost]
        public async Task<ActionResult> AddProductOrder([FromBody] AddProduct addProduct)
        {
            // detail starts empty and is replaced by the string AddProductOrder returns, which
            // becomes the reply's Message.
            var detail = "";
            try
            {
                var req = await _OrderRepository.AddProductOrder(addProduct);
                detail = req;
            }
            catch (Exception e)
            {
                return BadRequest(e.Message ?? "");
            }
            return Ok(new { Message = detail });
        }
        [Route("UdpateStatusOrder")]
        [HttpPost]
        public async Task<ActionResult> UpdateStatus([FromBody] StateOrder statusOrder)
        {
            try
            {
                // On success only a fixed message is returned; nothing from UpdateStatu reaches
                // the caller.
                await _OrderRepository.UpdateStatu(statusOrder);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message ?? "");
            }
            return Ok(new { Message = "Estado de Servicio  actualizado con exito" });
        }
        [Route("UpdateWashmanOrder")]
        [HttpPost]
        public async Task<ActionResult> UpdateWashman([FromBody] WashmanOrder washmanOrder)
        {
            try
            {
                // Same pattern as UdpateStatusOrder: the repository call is awaited, then a fixed
                // message is sent, or a 400 with the error text.
                await _OrderRepository.UpdateWashman(washmanOrder);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message ?? "");
            }
            return Ok(new { Message = "Lavador de orden  actualizado con exito" });
        }
        [Route("UpdateCubiculoOrder")]
        [HttpPost]
        public async Task<ActionResult> UpdateCubiculo([FromBody] CubiculoOrder cubiculoOrder)
        {
            try
            {
                // Same pattern: UpdateCubiculo is awaited, then a fixed message or a 400 with the
                // error text is returned.
                await _OrderRepository.UpdateCubiculo(cubiculoOrder);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message ?? "");
            }
            return Ok(new { Message = "Cubiculo de orden  actualizado con exito" });
        }
        [Route("UpdateBarberOrder")]
        [HttpPost]
        public async Task<ActionResult> UpdateBarber([FromBody] BarberOrder barberOrder)
        {
            try
            {
                // Same pattern: UpdateBarber is awaited and the fixed reply text is sent back.
                await _OrderRepository.UpdateBarber(barberOrder);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message ?? "");
            }
            return Ok(new { Message = "Cubiculo de orden  actualizado con exito" });
        }
        // DELETE: api/Orders/5
        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteOrder(Guid id)
        {
            // There is no try/catch, so a failing Delete reaches the pipeline and the success
            // message is sent only after the await completes.
            await _OrderRepository.Delete(id);
            return Ok(new { Message = "Servicio eliminado con Exito" });
        }
        [Route("DeleteProductDetail/{IdDetail}")]
        [HttpDelete]
        public async Task<IActionResult> DeleteProductDetail(Guid IdDetail)
        {
            try
            {
                // Removes a single detail line by its own id, taken from the route segment, not by
                // order id.
                await _OrderRepository.DeleteProductDetail(IdDetail);
                _response.statusCode = System.Net.HttpStatusCode.OK;
                _response.msg = "Detalle eliminado";
                return Ok(_response);
            }
            catch (Exception e)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { e.ToString() };
                return BadRequest(_response);
            }
        }
        [Route("DeleteProductAmount")]
        [HttpPost]
        public async Task<IActionResult> DeleteProductAmount([FromBody] RemoveProduct removeProduct)
        {
            try
            {
                // RemoveProduct carries what DeleteProductOrder needs to reduce a product's
                // quantity in an order.
                await _OrderRepository.DeleteProductOrder(removeProduct);
                return Ok(new { Message = "cantidad de producto removida" });
            }
            catch (Exception)
            {
                // Any exception here becomes 204 No Content with no body, instead of the 400 used
                // by the other endpoints.
                return NoContent();
            }
        }
        [Route("ReportCafeteria")]
        [HttpPost]
        public ActionResult<List<Order>> ReportCafeteria(ReportDateDTO date)
        {
            // Starts as an empty list and is replaced by the repository result; on failure a 400
            // is returned instead.
            List<Order> response = new();
            try
            {
                response = _OrderRepository.ReportCafeteria(date);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message ?? "");
            }
            return Ok(response);
        }

        [Route("ReportServicios")]
        [HttpPost]
        public ActionResult<List<Order>> ReportServicios(ReportDateDTO date)
        {
            // Same flow as ReportCafeteria, with ReportServicios building the list from the same
            // date DTO.
            List<Order> response = new();
            try
            {
                response = _OrderRepository.ReportServicios(date);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message ?? "");
            }
            return Ok(response);
        }
        [Route("ReportLavadores")]
        [HttpPost]
        public ActionResult<List<ReportWashman>> ReportLavadores(ReportDateDTO date)
        {
            try
            {
                // The repository result is returned inside the try, so a failure while building it
                // becomes a 400 with the message text.
                var response = _OrderRepository.ReportLavadores(date);
                return Ok(response);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message ?? "");
            }
        }
    }
}
