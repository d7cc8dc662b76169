/*
 * Serves product endpoints under api/Products, handing every read and write to an
 * IProductRepository and wrapping each result in one ApiResponse envelope. Lists are narrowed by
 * branch: the root list keeps only products in the branches the token service gives for the
 * caller. The branch routes take an id and either pass it to the query or store it with SetId
 * first. Create maps its DTO to a Product before saving, while update hands its DTO straight to
 * the repository. Each action catches any exception and answers 400, so callers should read
 * IsExitoso, statusCode and the messages as well as the HTTP status.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using WelveNo.Dtos;
using WelveNo.Repositorys.Interfaces;
using WelveNo.model;
using WelveNo.Utils;
using System.Net;
using Microsoft.AspNetCore.Authorization;
using WelveNo.Services.Interfaces;

namespace WelveNo.Controllers
{
    /// <summary>
    /// [controller] resolves to Products, and [Authorize] covers every action here, so none of
    /// these endpoints is reachable without an authenticated user.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class ProductsController : ControllerBase
    {
        /// <summary>
        /// Repository behind every action. Some of its queries read a branch id set earlier through
        /// SetId rather than taking one as an argument.
        /// </summary>
        public readonly IProductRepository _ProductRepository;
        public readonly IMapper _mapper;
        /// <summary>
        /// Envelope filled in by whichever action runs. ASP.NET Core creates a controller per
        /// request by default, so it starts fresh for each call.
        /// </summary>
        public ApiResponse _response;
        /// <summary>
        /// Supplies the branch ids tied to the caller's token. Only the unfiltered product list
        /// uses it.
        /// </summary>
        private readonly IHttpTokenService _httpTokenService;

        public ProductsController(IProductRepository respository, IMapper mapper , IHttpTokenService httpTokenService)
        {
            _ProductRepository = respository;
            _mapper = mapper;
            _httpTokenService = httpTokenService;
            // Created here so every action can set fields on it directly. Success paths leave
            // IsExitoso as the constructor left it.
            this._response = new ApiResponse();
        }

        // GET: api/Products
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetProducts()
        {
            try
            {
                // Branch ids the current user belongs to. Products of any other branch are dropped
                // below.
                var sucur = _httpTokenService.ObtenerSucursalesUsuario();

                // Keeps a product only if its FK_SucursalId is in that set. With branches {A, B},
                // a product in C is left out, and an empty set yields an empty list.
                _response.data = _ProductRepository.GetAll().Where(x => sucur.Contains(x.FK_SucursalId));
                _response.statusCode = HttpStatusCode.OK;

                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                // The full exception text, stack trace included, goes back to the caller in the
                // body with a 400.
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response);
            }
        }

        /// <summary>
        /// Shares its name with the root list but has its own route and takes a branch id from the
        /// query string. This one passes the id directly to GetAllCategory.
        /// </summary>
        [Route("ProductSucursalServices")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetProducts(Guid idSucursal)
        {
            try
            {
                _response.data = _ProductRepository.GetAllCategory(idSucursal);
                _response.statusCode = HttpStatusCode.OK;

                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response);
            }
        }

        [Route("CafeteriaSucursalProduct")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetProductsCafeteria(Guid idSucursal)
        {
            try
            {
                // The branch id reaches the repository only through this call, since
                // GetAllCategoryProducto takes no arguments, so SetId runs first.
                _ProductRepository.SetId(idSucursal);
                _response.data = _ProductRepository.GetAllCategoryProducto();
                _response.statusCode = HttpStatusCode.OK;

                return Ok(_response);

            }

            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response);
            }

        }

        [Route("ProductSucursalInventory")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetProductsInventory(Guid idSucursal)
        {
            try
            {
                // As in the cafeteria route, SetId comes before the parameterless inventory query.
                _ProductRepository.SetId(idSucursal);
                _response.data = _ProductRepository.GetAllInventory();
                _response.statusCode = HttpStatusCode.OK;

                return Ok(_response);

            }

            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response);
            }

        }

        /// <summary>
        /// Inventory lookup with barcode and branch in the path. Both values go straight to the
        /// two-argument GetAllInventory, with no SetId call.
        /// </summary>
        [Route("ProductSucursalInventory/{Barcode}/{IdSucursal}")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetProductsInventory(string Barcode, Guid IdSucursal)
        {
            try
            {
                _response.data = _ProductRepository.GetAllInventory(Barcode, IdSucursal);
                _response.statusCode = HttpStatusCode.OK;

                return Ok(_response);

            }

            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response);
            }

        }


        [Route("ProductSucursalBarber")]
        [HttpGet]
        public async Task<ActionResult<ApiResponse>> GetProductsBarber(Guid idSucursal)
        {
            try
            {
                // SetId again supplies the branch for the parameterless barber query.
                _ProductRepository.SetId(idSucursal);
                _response.data = _ProductRepository.GetAllCategoryBarber();
                _response.statusCode = HttpStatusCode.OK;

                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response);
            }
        }

        // GET: api/Products/5
        [HttpGet("{Id}")]
        public async Task<ActionResult<ApiResponse>> GetProduct(Guid id)
        {
            // An empty id is rejected before any repository call, with 400 both as the HTTP status
            // and in the body.
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = HttpStatusCode.BadRequest;

                return BadRequest(_response);
            }

            try
            {
                var product = await _ProductRepository.GetById(id);

                if (product == null)
                {
                    _response.msg = "Producto No Existe";
                    _response.statusCode = HttpStatusCode.NoContent;
                    // The HTTP status is 404 from NotFound, while the body's statusCode field
                    // carries NoContent.
                    return NotFound(_response);
                }

                _response.data = product;
                _response.statusCode = HttpStatusCode.OK;

                return Ok(_response);
            }

            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response);
            }

        }

        // PUT: api/Products/5
        // To protect from overposting attacks, enable the specific properties you want to bind to, for
        // more details, see https://go.microsoft.com/fwlink/?linkid=2123754.
        [HttpPut("{id}")]
        public async Task<IActionResult> PutProduct(Guid id, ProductDTOEdit productDTOEdit)
        {

           if (id == Guid.Empty)
                {
                _response.IsExitoso = false;
                _response.statusCode = HttpStatusCode.BadRequest;

                return BadRequest(_response);
            }

            try
            {
                // The mapped Product is used only for the name in the success message. The
                // repository receives the id and the DTO itself.
                Product Result = _mapper.Map<Product>(productDTOEdit);
                Result.id = id;

                await _ProductRepository.Update(id, productDTOEdit);

                _response.statusCode = HttpStatusCode.NoContent;
                _response.msg = $"Producto {Result.name} Actualizado Con Exito";

                // Answers HTTP 200 with NoContent recorded in the body's statusCode.
                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response);
            }
        }

        // POST: api/Products
        // To protect from overposting attacks, enable the specific properties you want to bind to, for
        // more details, see https://go.microsoft.com/fwlink/?linkid=2123754.
        [HttpPost]
        public async Task<ActionResult<Product>> PostProduct([FromBody] ProductDTOCreate productDTOCreate)
        {

            try
            {
                // AutoMapper builds the entity from the create DTO, and its name is echoed in the
                // message once Add completes.
                Product Resutado = _mapper.Map<Product>(productDTOCreate);

                await _ProductRepository.Add(Resutado);
 
                // The body reports Created, while Ok makes the HTTP status 200.
                _response.statusCode = HttpStatusCode.Created;
                _response.msg = $"Producto {Resutado.name} Creado Con Exito";
                return Ok(_response);
            }
            catch (Exception ex)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new List<string>() { ex.ToString() };
                return BadRequest(_response);
            }

        }

        // DELETE: api/Products/5
        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteProduct(Guid id)
        {
            if (id == Guid.Empty)
            {
                _response.IsExitoso = false;
                _response.statusCode = HttpStatusCode.BadRequest;

                return BadRequest(_response);
            }

            try
            {
                // Looked up first so a missing product gets 404 without Delete being called, and
                // so its name is still at hand for the message after deletion.
                var product = await _ProductRepository.GetById(id);

                if (product == null)
                {
                    _response.IsExitoso = false;
                    _response.msg = "Producto No Existe";
                    _response.statusCode = HttpStatusCode.NoContent;
                    return NotFound(_response);
                }

                await _ProductRepository.Delete(id);

                _response.statusCode = HttpStatusCode.NoContent;
                _response.msg = $"Producto {product.name} Eliminado Con Exito";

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
