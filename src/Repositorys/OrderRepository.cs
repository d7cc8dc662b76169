/*
 * Reads and changes orders, their detail lines, product stock, cubicle occupancy and plate records
 * through the Entity Framework context, and builds report and indicator data. Per-instance state
 * shapes the results: SetId narrows the listing queries to one branch, setUser supplies the user
 * name stamped on new orders, and the fixed "today" window set at construction bounds the invoiced
 * listings and the plate lookup. Status meanings come from configuration keys parsed into Guids on
 * each call. Writes that change stock and totals run inside a database transaction, save detail
 * changes first, and then recompute the order total from the stored detail lines.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Microsoft.EntityFrameworkCore;
using WelveNo.model;
using WelveNo.Dtos;
using WelveNo.Repositorys.Interfaces;
using System.Data;
using Microsoft.Extensions.Configuration;
using MySqlConnector;

namespace WelveNo.Repositorys
{
    public class OrderRepository : GenericRepository<Order>, IOrderRepository
    {
        /// <summary>
        /// User name copied into Order.UserName by Add; it stays null until setUser is called on
        /// this instance.
        /// </summary>
        private string user;
        private readonly InventoryContext _context;
        public readonly IMapper _mapper;
        public IConfiguration _configuration;
        /// <summary>
        /// Branch filter used by the listing queries; Guid.Empty, the default, means no branch
        /// filter and a 200-row cap on the open-order listings.
        /// </summary>
        private Guid id;
        /// <summary>
        /// Start of the day on which this instance was created (midnight); it is not refreshed, so
        /// an instance kept past midnight keeps filtering on the earlier day.
        /// </summary>
        private readonly DateTime fechaInicio = DateTime.Today;
        /// <summary>
        /// Last second of the creation day: midnight of the next day minus one second, so a
        /// repository created at 15:00 covers 00:00:00 through 23:59:59 of that same day, inclusive
        /// on both ends.
        /// </summary>
        private readonly DateTime fechaFin = DateTime.Today.AddDays(1).AddSeconds(-1);

        public OrderRepository(InventoryContext inventoryContext, IMapper mapper, IConfiguration configuration) :
            base(inventoryContext)
        {
            _context = inventoryContext;
            _mapper = mapper;
            _configuration = configuration;
        }

        /// <summary>
        /// Must be called before the GetAll* methods for the branch filter to apply; the value
        /// stays for the rest of this instance's life.
        /// </summary>
        public void SetId(Guid id)
        {
            this.id = id;
        }

        /// <summary>
        /// Each configuration value must be a Guid string: a missing key makes ToString throw a
        /// NullReferenceException, and malformed text makes the Guid constructor throw a
        /// FormatException.
        /// </summary>
        public IEnumerable<OrderDTOView> GetAllServices()
        {
            var StatusFacturada = new Guid(_configuration["StatusFacturada"]!.ToString());
            var StatusCancelada = new Guid(_configuration["StatusCancelada"]!.ToString());
            var StatusAnulada = new Guid(_configuration["StatusAnulada"]!.ToString());
            // Open orders only: those whose status is none of invoiced, cancelled or voided.
            // ProjectTo keeps the query an IQueryable, so the later Where and Take are composed
            // into the same SQL.
            var query = _context.Orders.Where(o => o.States.id != StatusFacturada && o.States.id != StatusCancelada && o.States.id != StatusAnulada)
                .ProjectTo<OrderDTOView>(_mapper.ConfigurationProvider).OrderByDescending(x => x.numberOrder);
            // With a branch set, all matching orders of that branch with at least one Servicio
            // detail are returned, with no row cap; without it, the newest 200 open orders of any
            // category come back.
            if (id != Guid.Empty)
            {
                return query.Where(x => x.FK_SucursalId == id && x.DetailOrders.Select(c => c.TypeCategory).Contains(CategoryType.Servicio)).ToList();
            }
            return query.Take(200).ToList();
        }

        public IEnumerable<OrderDTOView> GetAllFacturadasServices()
        {
            var StatusFacturada = new Guid(_configuration["StatusFacturada"]!.ToString());
            // Invoiced orders created within the instance's fixed day window; unlike the open
            // listings, no 200-row cap is applied on either path.
            var query = _context.Orders.Where(o => o.States.id == StatusFacturada && o.DateCreation >= fechaInicio && o.DateCreation <= fechaFin)
                .ProjectTo<OrderDTOView>(_mapper.ConfigurationProvider).OrderByDescending(x => x.numberOrder);
            if (id != Guid.Empty)
            {
                return query.Where(x => x.FK_SucursalId == id && x.DetailOrders.Select(c => c.TypeCategory).Contains(CategoryType.Servicio)).ToList();
            }
            return query.ToList();
        }

        public IEnumerable<OrderDTOView> GetAllProductos()
        {
            var StatusFacturada = new Guid(_configuration["StatusFacturada"]!.ToString());
            var StatusCancelada = new Guid(_configuration["StatusCancelada"]!.ToString());
            var StatusAnulada = new Guid(_configuration["StatusAnulada"]!.ToString());
            // Same open-status filter as GetAllServices; only the category tested in the branch
            // case differs (Cafeteria).
            var query = _context.Orders.Where(o => o.States.id != StatusFacturada && o.States.id != StatusCancelada && o.States.id != StatusAnulada)
                .ProjectTo<OrderDTOView>(_mapper.ConfigurationProvider).OrderByDescending(x => x.numberOrder);
            if (id != Guid.Empty)
            {
                return query.Where(x => x.FK_SucursalId == id && x.DetailOrders.Select(c => c.TypeCategory).Contains(CategoryType.Cafeteria)).ToList();
            }
            return query.Take(200).ToList();
        }

        public IEnumerable<OrderDTOView> GetAllFacturadasProductos()
        {
            var StatusFacturada = new Guid(_configuration["StatusFacturada"]!.ToString());
            // Invoiced orders from the instance's day window, newest number first; the branch path
            // also requires a Cafeteria detail line.
            var query = _context.Orders.Where(o => o.States.id == StatusFacturada && o.DateCreation >= fechaInicio && o.DateCreation <= fechaFin)
                .ProjectTo<OrderDTOView>(_mapper.ConfigurationProvider)
                .OrderByDescending(x => x.numberOrder);
            if (id != Guid.Empty)
            {
                return query.Where(x => x.FK_SucursalId == id && x.DetailOrders.Select(c => c.TypeCategory).Contains(CategoryType.Cafeteria)).ToList();
            }
            return query.ToList();
        }

        public IEnumerable<OrderDTOView> GetAllBarberiaServices()
        {
            var StatusFacturada = new Guid(_configuration["StatusFacturada"]!.ToString());
            var StatusCancelada = new Guid(_configuration["StatusCancelada"]!.ToString());
            var StatusAnulada = new Guid(_configuration["StatusAnulada"]!.ToString());
            // Here Take(200) is applied before the branch filter, so with a branch set the Where
            // runs only over the newest 200 open orders of all branches.
            var query = _context.Orders.Where(o => o.States.id != StatusFacturada && o.States.id != StatusCancelada && o.States.id != StatusAnulada)
                .ProjectTo<OrderDTOView>(_mapper.ConfigurationProvider).OrderByDescending(x => x.numberOrder).Take(200);
            if (id != Guid.Empty)
            {
                return query.Where(x => x.FK_SucursalId == id && x.DetailOrders.Select(c => c.TypeCategory).Contains(CategoryType.Baraberia)).ToList();
            }

            return query.ToList();
        }

        public IEnumerable<OrderDTOView> GetAllFacturadasBarberia()
        {
            var StatusFacturada = new Guid(_configuration["StatusFacturada"]!.ToString());
            // Invoiced orders of the instance's day window; the branch path keeps orders with a
            // Baraberia detail line.
            var query = _context.Orders.Where(o => o.States.id == StatusFacturada && o.DateCreation >= fechaInicio && o.DateCreation <= fechaFin)
                .ProjectTo<OrderDTOView>(_mapper.ConfigurationProvider).OrderByDescending(x => x.numberOrder);
            if (id != Guid.Empty)
            {
                return query.Where(x => x.FK_SucursalId == id && x.DetailOrders.Select(c => c.TypeCategory).Contains(CategoryType.Baraberia)).ToList();
            }
            return query.ToList();
        }

        /// <summary>
        /// Sets the name Add writes into new orders; call it before Add on the same instance.
        /// </summary>
        public void setUser(string user)
        {
            this.user = user;
        }

        /// <summary>
        /// Creates an order and its detail lines in one transaction: next number per branch and
        /// type, cubicle marked busy, stock decremented, prices and totals taken from the product
        /// records. Any exception rolls back and is rethrown wrapped, with the original as the
        /// inner exception.
        /// </summary>
        public async Task<Guid> Add(Order entity)
        {
            var transaction = _context.Database.BeginTransaction();
            try
            {
                // Highest existing number for the same branch and order type; numbering is
                // independent per branch and type pair.
                var number = await _context.Orders.Where(x => x.FK_SucursalId == entity.FK_SucursalId && x.Type == entity.Type)
                                   .OrderByDescending(x => x.numberOrder).FirstOrDefaultAsync();

                var order = new Order();
                order.FK_PaymentMethodId = entity.FK_PaymentMethodId;
                order.FK_ClientId = entity.FK_ClientId;
                order.FK_CubiculoId = entity.FK_CubiculoId;
                order.FK_WashManId = entity.FK_WashManId;
                order.FK_barber = entity.FK_barber;
                order.FK_SucursalId = entity.FK_SucursalId;
                order.observation = entity.observation;
                // Comes from setUser, not from the incoming entity.
                order.UserName =  user;
                order.FK_StatesId = entity.FK_StatesId;
                if(!string.IsNullOrEmpty(entity.placa))
                {
                    // Plates are stored trimmed and upper-cased, so " abc123 " becomes "ABC123";
                    // the report filter upper-cases its plate input to match.
                    order.placa = entity.placa.Trim().ToUpper();
                }
                order.Type = entity.Type;

                _context.Orders.Add(order);

                // An assigned cubicle is marked busy; UpdateStatu clears the flag again when the
                // order is invoiced or cancelled.
                if(entity.FK_CubiculoId.HasValue)
                {
                    var cubiculo = await _context.Cubiculos.FirstOrDefaultAsync(x => x.id == entity.FK_CubiculoId);
                    cubiculo.busy = true;

                    _context.Cubiculos.Update(cubiculo);
                }


                // First order of a branch and type gets 1; otherwise last plus one, for example a
                // last number of 41 gives 42.
                if (number == null)
                {
                    order.numberOrder = 1;
                }
                else
                {
                    order.numberOrder = number.numberOrder + 1;
                }

                // Each incoming detail is priced from the stored product, not from the client:
                // total is amount times the current salePrice and is added to order.total.
                foreach (var detail in entity.DetailOrders)
                {
                    detail.FK_ProductlId = detail.FK_ProductlId;
                    detail.FK_OrderId = order.id;
                    var producto = await _context.Products.FirstOrDefaultAsync(x => x.id == detail.FK_ProductlId);
                    if (producto == null)
                    { throw new Exception("Producto no Existe"); }
                    if (producto.is_inventory)
                    {
                        // Stock check for inventory products: asking for more than in stock
                        // throws, which rolls back the whole order; asking for exactly the stock
                        // is allowed and leaves 0 (stock 5, amount 3 leaves 2).
                        if (detail.amount > producto.amount) { throw new Exception("Cantidad enviada es mayo a la del inventario"); }
                        producto.amount = producto.amount - detail.amount;
                    }
                    detail.amount = detail.amount;
                    detail.nameProduct = producto.name.Trim();
                    detail.observation = detail.observation;
                    detail.priceProduct = producto.salePrice;
                    detail.total = detail.amount * producto.salePrice;
                    order.total += detail.total;
                    _context.DetailOrders.Add(detail);
                    _context.Products.Update(producto);
                }

                // One SaveChanges persists the order, cubicle, detail lines and stock changes
                // together before commit.
                await _context.SaveChangesAsync();

                transaction.Commit();

                return order.id;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                throw new Exception("Ocurrió un error al procesar la solicitud.", ex);
            }
        }

        /// <summary>
        /// Returns the highest numberOrder for the type across all branches, or 1 when none exists;
        /// it does not add one to the last number.
        /// </summary>
        public async Task<int> GetLastNumberOrder(int type)
        {
            var ultimaOrden = await _context.Orders.Where(x => x.Type == type).OrderByDescending(x => x.numberOrder).FirstOrDefaultAsync();

            if (ultimaOrden == null)
            {
                return 1;
            }

            return ultimaOrden.numberOrder;
        }

        /// <summary>
        /// Sets an order's status. Invoiced or cancelled frees its cubicle; the processing status
        /// also marks the plate record of the current day as done. Failures are rethrown wrapped.
        /// </summary>
        public async Task UpdateStatu(StateOrder statusOrder)
        {
            var StatusFacturada = new Guid(_configuration["StatusFacturada"]!.ToString());
            var StatusCancelada = new Guid(_configuration["StatusCancelada"]!.ToString());
            var StatusPocesada = new Guid(_configuration["StatusProcesada"]!.ToString());
            try
            {
                var orden = await _context.Orders.FirstOrDefaultAsync(x => x.id == statusOrder.IdOrder);
                var respuesta = orden;
                // The request's IdStatus is written as the order's status without checking it
                // against the configured values.
                respuesta.FK_StatesId = statusOrder.IdStatus;

                if (respuesta.FK_CubiculoId.HasValue)
                {
                    // Only invoiced and cancelled free the cubicle; other statuses, including
                    // voided, leave busy unchanged.
                    if (statusOrder.IdStatus == StatusFacturada || statusOrder.IdStatus == StatusCancelada)
                    {
                        var cubiculo = await _context.Cubiculos.FirstOrDefaultAsync(x => x.id == respuesta.FK_CubiculoId);

                        cubiculo.busy = false;

                        _context.Cubiculos.Update(cubiculo);
                    }
                }

                _context.Orders.Update(respuesta);
                // The order and cubicle changes are saved before the plate update, so a failure in
                // UpdateStatuPlaca does not undo the status change.
                await _context.SaveChangesAsync();
                if (StatusPocesada == statusOrder.IdStatus)
                {
                    UpdateStatuPlaca(respuesta);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Ocurrió un error al procesar la solicitud.", ex);
            }
        }

        /// <summary>
        /// Marks as done (statu = true) the first plate record with the order's plate that was
        /// created within the instance's day window and is still false; no match means nothing
        /// changes. It saves with its own synchronous SaveChanges.
        /// </summary>
        internal void UpdateStatuPlaca(Order respuesta )
        {
            try
            {
                var placa = _context.Placas.FirstOrDefault(x => x.placa == respuesta.placa &&
                x.DateCreation >= fechaInicio && x.DateCreation <= fechaFin && x.statu == false);
                if (placa != null) { 
                
                   placa.statu = true;
                    _context.Placas.Update(placa);
                    _context.SaveChanges();

                }
            }
            catch (Exception e)
            {
               // The new exception's message carries the original exception's text; the original
               // is not attached as the inner exception.
               throw new Exception("error" + e);
            }
        }

        /// <summary>
        /// The request's IdStatus field carries the barber id written to FK_barber; the error path
        /// puts the exception text into the message rather than an inner exception.
        /// </summary>
        public async Task UpdateBarber(BarberOrder barberOrder)
        {
            try
            {
                var order = await _context.Orders.FirstOrDefaultAsync(x => x.id == barberOrder.IdOrder);
                var respuesta = order;
                respuesta.FK_barber = barberOrder.IdStatus;

                _context.Orders.Update(respuesta);
                await _context.SaveChangesAsync();
            }
            catch (Exception ex)
            {
                throw new Exception("error" + ex);
            }

        }

        /// <summary>
        /// Reassigns the order's client from the request's IdStatus field; failures are rethrown
        /// wrapped with the original as inner exception.
        /// </summary>
        public async Task UpdateClient(ClienteOrder clienteOrder)
        {
            try
            {
                var order = await _context.Orders.FirstOrDefaultAsync(x => x.id == clienteOrder.IdOrder);
                var respuesta = order;
                respuesta.FK_ClientId = clienteOrder.IdStatus;

                _context.Orders.Update(respuesta);
                await _context.SaveChangesAsync();
            }
            catch (Exception ex)
            {
                throw new Exception("Ocurrió un error al procesar la solicitud.", ex);
            }
        }

        /// <summary>
        /// Reassigns the order's wash man from the request's IdStatus field.
        /// </summary>
        public async Task UpdateWashman(WashmanOrder washmanOrder)
        {
            try
            {
                var order = await _context.Orders.FirstOrDefaultAsync(x => x.id == washmanOrder.IdOrder);
                var respuesta = order;
                respuesta.FK_WashManId = washmanOrder.IdStatus;

                _context.Orders.Update(respuesta);
                await _context.SaveChangesAsync();
            }
            catch (Exception ex)
            {
                throw new Exception("Ocurrió un error al procesar la solicitud.", ex);
            }
        }

        /// <summary>
        /// Points the order at the cubicle in IdStatus and marks that cubicle busy; both changes go
        /// out in one SaveChanges, so a failure to find or save the cubicle also leaves the order
        /// unchanged.
        /// </summary>
        public async Task UpdateCubiculo(CubiculoOrder cubiculoOrder)
        {
            try
            {
                var order = await _context.Orders.FirstOrDefaultAsync(x => x.id == cubiculoOrder.IdOrder);
                var respuesta = order;
                respuesta.FK_CubiculoId = cubiculoOrder.IdStatus;
                _context.Orders.Update(respuesta);

                var cubiculo = await _context.Cubiculos.FirstOrDefaultAsync(x => x.id == cubiculoOrder.IdStatus);

                cubiculo.busy = true;
                _context.Cubiculos.Update(cubiculo);

                await _context.SaveChangesAsync();
            }
            catch (Exception ex)
            {
                throw new Exception("Ocurrió un error al procesar la solicitud.", ex);
            }
        }

        /// <summary>
        /// Optionally writes a plate onto an order, then reports whether any type-1 order with that
        /// plate is waiting or in process.
        /// </summary>
        public async Task<OrderPlacaResp> VerifyOrderPlaca(OrderPlacaEdit req)
        {
            var resp = new OrderPlacaResp();
            var StatusEspera = new Guid(_configuration["StatusEspera"]!.ToString());
            var StatusPocesada = new Guid(_configuration["StatusProcesada"]!.ToString());

            try
            {
                // With an OrderId, the plate is saved onto that order first, as given in the
                // request, so the search below can find that same order.
                if (req.OrderId.HasValue)
                {
                    var orden = await _context.Orders.FirstOrDefaultAsync(x => x.id == req.OrderId);

                    orden.placa = req.placa;
                    _context.Orders.Update(orden);
                    await _context.SaveChangesAsync();
                }


                // Only type-1 orders whose status is waiting or processing count; the first match
                // found is reported.
                var respuesta = await _context.Orders.FirstOrDefaultAsync(x => x.placa == req.placa && x.Type == 1
                && (x.FK_StatesId == StatusEspera || x.FK_StatesId == StatusPocesada));

                if (respuesta != null)
                {
                    resp.servicioAsociado = true;
                    resp.OrderId = respuesta.id;
                    // Maps the matched status to a label; the empty-string fallback is not reached
                    // given the query filter above.
                    resp.estado = respuesta.FK_StatesId == StatusEspera ? "EN ESPERA" : ( respuesta.FK_StatesId == StatusPocesada ? "EN PROCESO" : "" ) ;
                }
                else
                {
                    resp.servicioAsociado = false;
                    resp.estado = "" ;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Ocurrió un error al procesar la solicitud.", ex);
            }
            return resp;
        }

        /// <summary>
        /// Changes an order's payment method; a missing order throws, and it is rethrown wrapped
        /// like other failures.
        /// </summary>
        public async Task UpdatePaymentMethodOrder(PaymentMethodOrderDTO data)
        {
            try
            {
                var orden = await _context.Orders.FirstOrDefaultAsync(x => x.id == data.IdOrder);

                if (orden == null) { throw new NullReferenceException("orden no existe"); }

                var fecha = orden.DateCreation.Date;

                // CompareTo on the dates is negative when the order was created on an earlier day;
                // an order from the day before gets DateCreation reset to now, which moves it into
                // the current day for the invoiced listings and reports.
                var can = fecha.CompareTo(DateTime.Now.Date);

                if(can < 0)
                {
                    orden.DateCreation = DateTime.Now;
                }

                orden.FK_PaymentMethodId = data.IdPaymentMethodOrder;

                _context.Orders.Update(orden);
                await _context.SaveChangesAsync();
            }
            catch (Exception ex)
            {
                throw new Exception("Ocurrió un error al procesar la solicitud.", ex);
            }
        }

        /// <summary>
        /// Removes one detail line in a transaction: stock is returned for inventory products, the
        /// line is deleted, and the order total is recomputed from the remaining lines.
        /// </summary>
        public async Task DeleteProductDetail(Guid id)
        {
            var transaction = _context.Database.BeginTransaction();

            try
            {
                var detail = await _context.DetailOrders.FirstOrDefaultAsync(x => x.id == id);
                if (detail == null) { throw new Exception("Detalle no existe."); }

                var producto = await _context.Products.FirstOrDefaultAsync(x => x.id == detail.FK_ProductlId);
                if (producto == null) { throw new Exception("El producto no existe."); }

                if (producto.is_inventory)
                {
                    producto.amount = producto.amount + detail.amount;
                    _context.Products.Update(producto);
                }

                _context.DetailOrders.Remove(detail);
                // The deletion is saved before summing, because SumAsync queries the database and
                // would otherwise still include the removed line's total.
                await _context.SaveChangesAsync();

                // With no lines left the sum is 0, so the order total becomes 0.
                decimal total = await _context.DetailOrders.Where(x => x.FK_OrderId == detail.FK_OrderId).SumAsync(x => x.total);
                var orderDATA = await _context.Orders.FirstOrDefaultAsync(x => x.id == detail.FK_OrderId);
                orderDATA.total = total;
                _context.Orders.Update(orderDATA);
                await _context.SaveChangesAsync();
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                throw new Exception("Ocurrió un error al procesar la solicitud.", ex);
            }
        }

        /// <summary>
        /// Lowers the quantity of a product on an order: the amount is returned to stock for
        /// inventory products, the line total is recomputed, and then the order total is re-summed,
        /// all in one transaction.
        /// </summary>
        public async Task DeleteProductOrder(RemoveProduct removeProduct)
        {
            var transaction = _context.Database.BeginTransaction();
            try
            {
                var product = await _context.Products.FirstOrDefaultAsync(x => x.id == removeProduct.FK_ProductlId);
                if (product == null) { throw new Exception("El producto no existe."); }

                var respuesta = await _context.DetailOrders.FirstOrDefaultAsync(x => x.FK_ProductlId == removeProduct.FK_ProductlId && x.FK_OrderId == removeProduct.IdOrder);
                if (respuesta == null) { throw new Exception("Detalle no existe."); }

                // Removing more than the line holds throws; removing exactly the stored amount
                // keeps the line with amount 0 and total 0.
                if (removeProduct.amount > respuesta.amount)
                {
                    throw new Exception("no puedes eliminar una cantidad mayor a la guardada ");
                }

                respuesta.amount = respuesta.amount - removeProduct.amount;

                if (product.is_inventory)
                {
                    product.amount = product.amount + removeProduct.amount;
                    _context.Products.Update(product);
                }

                // The line is repriced at the product's current salePrice: a line of 4 reduced by
                // 1 gets total 3 times salePrice.
                respuesta.total = respuesta.amount * product.salePrice;
                _context.DetailOrders.Update(respuesta);
                await _context.SaveChangesAsync();

                decimal total = await _context.DetailOrders.Where(x => x.FK_OrderId == removeProduct.IdOrder).SumAsync(x => x.total);
                var orderDATA = await _context.Orders.FirstOrDefaultAsync(x => x.id == removeProduct.IdOrder);
                orderDATA.total = total;
                _context.Orders.Update(orderDATA);
                await _context.SaveChangesAsync();
                transaction.Commit();
            }
            catch (Exception ex)
            {

                transaction.Rollback();
                // On failure the message carries the original exception text, without an inner
                // exception.
                throw new Exception("error" + ex);
            }
        }

        /// <summary>
        /// Adds quantity of a product to an order, merging into an existing line for the same
        /// product or creating a new one, then re-sums the order total. Returns a message string
        /// for both success and insufficient stock.
        /// </summary>
        public async Task<string> AddProductOrder(AddProduct addProduct)
        {
            var transaction = _context.Database.BeginTransaction();
            try
            {
                var datos = await _context.Products.FirstOrDefaultAsync(x => x.id == addProduct.FK_ProductlId);
                if (datos == null) { throw new Exception("Producto no Existe"); }

                var respuesta = await _context.DetailOrders.FirstOrDefaultAsync(x => x.FK_ProductlId == addProduct.FK_ProductlId && x.FK_OrderId == addProduct.IdOrder);
                // No existing line means a new DetailOrder starting at amount 0, so the addition
                // below gives it exactly the requested quantity.
                if (respuesta == null)
                {
                    respuesta = new DetailOrder();
                    respuesta.amount = 0;
                }

                if (datos.is_inventory)
                {
                    // Insufficient stock is reported by returning a message instead of throwing;
                    // equal stock is allowed and leaves 0.
                    if (addProduct.amount > datos.amount)
                    {
                        return "No hay mas cantidad de este producto disponible";
                    }
                    datos.amount = datos.amount - addProduct.amount;
                }

                // Quantities accumulate: an existing line of 2 plus 3 becomes 5, and the total is
                // 5 times the current salePrice.
                respuesta.amount = respuesta.amount + addProduct.amount;
                respuesta.nameProduct = datos.name.Trim();
                respuesta.FK_OrderId = addProduct.IdOrder;
                respuesta.FK_ProductlId = addProduct.FK_ProductlId;
                if (!string.IsNullOrEmpty(addProduct.observation))
                {
                    respuesta.observation = addProduct.observation.Trim();
                }
                respuesta.priceProduct = datos.salePrice;
                respuesta.total = respuesta.amount * datos.salePrice;

                // A line without an id is new and inserted; a line loaded from the database is
                // updated.
                if (respuesta.id == Guid.Empty) { _context.DetailOrders.Add(respuesta); }
                else { _context.DetailOrders.Update(respuesta); }

                _context.Products.Update(datos);
                await _context.SaveChangesAsync();

                // Re-summed after the save so the new or changed line total is part of the order
                // total.
                decimal total = await _context.DetailOrders.Where(x => x.FK_OrderId == addProduct.IdOrder).SumAsync(x => x.total);
                var orderDATA = await _context.Orders.FirstOrDefaultAsync(x => x.id == addProduct.IdOrder);
                orderDATA.total = total;
                _context.Orders.Update(orderDATA);
                await _context.SaveChangesAsync();
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                throw new Exception("Ocurrió un error al procesar la solicitud.", ex);
            }
            return "cantidad actualizada ";
        }

        /// <summary>
        /// Calls a stored procedure over a separate MySQL connection from the
        /// "ConnectionStrings:CadenaMysql" configuration value and maps its first result row into
        /// four integer indicators.
        /// </summary>
        public DTOIndicadoresView getIndicators()
        {
            var IndicadoresView = new DTOIndicadoresView();
            var dt = new DataTable();
            var ds = new DataSet();
            using (var con = new MySqlConnection(_configuration["ConnectionStrings:CadenaMysql"]))
            {
                con.Open();
                var cmd = new MySqlCommand("elranex_indicadores", con);
                cmd.CommandType = CommandType.StoredProcedure;
                var da = new MySqlDataAdapter(cmd);
                // Fill stores the first result set as the "Resultado" table of the DataSet.
                da.Fill(ds, "Resultado");

                dt = ds.Tables["Resultado"]!;

                // Only the first row is read; an empty result makes Rows[0] throw an
                // IndexOutOfRangeException.
                DataRow row = dt.Rows[0];
                // Convert.ToInt32 throws on DBNull, so each of the four columns must be non-null
                // in that row.
                IndicadoresView.total_orden = Convert.ToInt32(row["total_orden"]);
                IndicadoresView.total_suma = Convert.ToInt32(row["total_suma"]);
                IndicadoresView.total_facturada = Convert.ToInt32(row["total_facturada"]);
                IndicadoresView.total_cancelada = Convert.ToInt32(row["total_cancelada"]);
            }
            return IndicadoresView;
        }

        /// <summary>
        /// Invoiced orders in the inclusive date range with payment method, detail lines, products
        /// and categories loaded eagerly.
        /// </summary>
        public List<Order> ReportCafeteria(ReportDateDTO r)
        {
            var StatusFacturada = new Guid(_configuration["StatusFacturada"]!.ToString());
            var lista = new List<Order>();
            lista = _context.Orders.Where(x => x.DateCreation >= r.startDate && x.DateCreation <= r.endDate && x.FK_StatesId == StatusFacturada)
                .Include(x => x.PaymentMethod)
                 .Include(x => x.DetailOrders)
                 .ThenInclude(y => y.Product)
                 .ThenInclude(t => t.Category).ToList();

            // The category filter runs in memory after loading, and it uses each product's
            // category type rather than the TypeCategory stored on the detail lines that the
            // listing methods test.
            lista = lista.Where(orden => orden.DetailOrders.Select(c => c.Product.Category.type).Contains(CategoryType.Cafeteria)).ToList();
            return lista;
        }

        /// <summary>
        /// Same pattern as ReportCafeteria for Servicio orders, also loading the wash man and
        /// cubicle for each order.
        /// </summary>
        public List<Order> ReportServicios(ReportDateDTO r)
        {
            var StatusFacturada = new Guid(_configuration["StatusFacturada"]!.ToString());
            var lista = new List<Order>();
            lista = _context.Orders.Include(x => x.WashMan).Where(x => x.DateCreation >= r.startDate && x.DateCreation <= r.endDate && x.FK_StatesId == StatusFacturada).Include(x => x.Cubiculo)
                .Include(x => x.PaymentMethod)
                .Include(x => x.DetailOrders)
                .ThenInclude(y => y.Product)
                .ThenInclude(t => t.Category).ToList();
            lista = lista.Where(orden => orden.DetailOrders.Select(c => c.Product.Category.type).Contains(CategoryType.Servicio)).ToList();

            return lista;
        }

        /// <summary>
        /// Builds one entry per wash man from invoiced Servicio orders in the date range, with
        /// per-order earnings for the wash man and the remainder, plus their sums. The percentage
        /// comes from the Parameters row whose id is configured under "Parametros:lavadores".
        /// </summary>
        public List<ReportWashman> ReportLavadores(ReportDateDTO r)
        {
            var StatusFacturada = new Guid(_configuration["StatusFacturada"]!.ToString());
            var porcentaje_lavador = new Guid(_configuration["Parametros:lavadores"]!.ToString());
            var lista = new List<ReportWashman>();

            var lista1 = new List<Order>();
            decimal? totalGeneralganado = 0;
            decimal? totalGeneralGanancia = 0;

            // If no Parameters row matches, porcentaje is null and the percentage branch below
            // throws when it reads Price.
            var porcentaje = _context.Parameters.FirstOrDefault(x => x.id == porcentaje_lavador);

            // With a plate given, it is upper-cased to match how Add stores plates; otherwise all
            // plates are included. Both queries require an assigned wash man.
            if(r.placa != null && !string.IsNullOrWhiteSpace(r.placa))
            {
                lista1 = _context.Orders.Include(x => x.WashMan).Where(x => x.DateCreation >= r.startDate && x.DateCreation <= r.endDate
                && x.placa == r.placa.ToUpper() && x.FK_StatesId == StatusFacturada && x.FK_WashManId != null).Include(x => x.Cubiculo)
                .Include(x => x.PaymentMethod)
                .Include(x => x.DetailOrders)
                .ThenInclude(y => y.Product)
                .ThenInclude(t => t.Category).ToList();
            }
            else
            {
                lista1 = _context.Orders.Include(x => x.WashMan).Where(x => x.DateCreation >= r.startDate && x.DateCreation <= r.endDate
                && x.FK_StatesId == StatusFacturada && x.FK_WashManId != null).Include(x => x.Cubiculo)
                .Include(x => x.PaymentMethod)
                .Include(x => x.DetailOrders)
                .ThenInclude(y => y.Product)
                .ThenInclude(t => t.Category).ToList();
            }

            lista1 = lista1.Where(orden => orden.DetailOrders.Select(c => c.Product.Category.type).Contains(CategoryType.Servicio)).ToList();
            // Local counter numbering the wash man entries 1, 2, 3 in the order each wash man
            // first appears in lista1; it is unrelated to the branch field of the same name.
            var id = 1;
            
            foreach (var order in lista1)
            {
                // Deduplicates wash men by id so each gets a single entry.
                var washman = lista.FirstOrDefault(x => x.WashMan.id == order.FK_WashManId);
                if (washman == null)
                {
                    var item = new ReportWashman
                    {
                        WashMan = order.WashMan,
                        id = id
                    };
                    id++;
                    lista.Add(item);
                }
            }

            foreach (var item in lista)
            {
                item.orders = new List<OrderReport>();

                decimal total_servicios = 0;
                decimal? total_ganado = 0;

                // Second pass over all loaded orders for each wash man; an order is counted under
                // the wash man it is assigned to.
                foreach (var orden in lista1)
                {

                    if (item.WashMan.id == orden.FK_WashManId)
                    {
                        // total_servicios sums whole order totals, including lines that are not
                        // services.
                        total_servicios = total_servicios + orden.total;
                        var order = new OrderReport();
                        order.numberOrder = orden.numberOrder;
                        order.placa = orden.placa;
                        order.observation = orden.observation;
                        order.totalOrden = orden.total;
                        order.paymentMethod = orden.PaymentMethod?.name;
                        order.DateCreation = orden.DateCreation;

                        total_ganado = 0; decimal? total_ganancia1 = 0;

                        // Each detail line contributes once, based on priceProduct: a fixed
                        // GananciaFija if the product has one, otherwise the parameter percentage
                        // of the price.
                        foreach (var detaildOrder in orden.DetailOrders)
                        {
                            if (detaildOrder.Product.GananciaFija != null)
                            {
                                total_ganado = total_ganado + detaildOrder.Product.GananciaFija;
                                // Orders paid with the method named "Cortesia" still give the wash
                                // man his share but add 0 to the remaining gain.
                                if (order.paymentMethod == "Cortesia") { total_ganancia1 = total_ganancia1 + 0; }
                                else { total_ganancia1 = total_ganancia1 + (detaildOrder.priceProduct - detaildOrder.Product.GananciaFija); }
                            }
                            else
                            {
                                // Percentage case: a priceProduct of 20000 with Price 40 gives the
                                // wash man 8000 and leaves a remaining gain of 12000.
                                total_ganado = total_ganado + (detaildOrder.priceProduct * (porcentaje.Price / 100));
                                if (order.paymentMethod == "Cortesia") { total_ganancia1 = total_ganancia1 + 0; }
                                else { total_ganancia1 = total_ganancia1 + (detaildOrder.priceProduct - (detaildOrder.priceProduct * (porcentaje.Price / 100))); }
                            }
                        }
                        order.total_ganado = total_ganado;
                        order.total_ganancia = total_ganancia1;

                        item.orders.Add(order);

                    }
                }
                // The per-wash man totals are the sums of the per-order values just built; Sum
                // over nullable decimals skips null entries.
                totalGeneralganado = item.orders.Sum(obj => obj.total_ganado);
                totalGeneralGanancia = item.orders.Sum(obj => obj.total_ganancia);
                item.total_ganancia = totalGeneralGanancia;
                item.total_servicios = total_servicios;
                item.total_ganado = totalGeneralganado;
            }
            return lista;
        }

    }

}
