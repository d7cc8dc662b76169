/*
 * Builds dashboard and report figures from the orders held in InventoryContext. Status ids come
 * from configuration keys and are parsed into Guids on each call, so a missing or malformed key
 * throws before any query runs. The three dashboard queries filter on a fixed "today" window
 * stored in fields. The two report methods take an explicit start and end date from ReportDateDTO.
 * Most queries run in the database, but ReportBarberos loads orders with their barber, payment
 * method and product details and works out barber earnings and shop profit in memory.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using WelveNo.Dtos;
using WelveNo.Dtos.Reports;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;


namespace WelveNo.Repositorys
{
    public class ReportRepository: IReportRepository
    {
        private InventoryContext _context;
        private readonly IMapper _mapper;
        private readonly IConfiguration _configuration;
        /// <summary>
        /// The window covers the whole calendar day on which this instance was constructed, from
        /// midnight to 23:59:59. It is not recomputed per call, and both bounds are inclusive in
        /// every query that uses them.
        /// </summary>
        private DateTime fechaInicio = DateTime.Today;
        private DateTime fechaFin = DateTime.Today.AddDays(1).AddSeconds(-1);


        public ReportRepository(InventoryContext context, IMapper mapper,IConfiguration configuration)
        {
            _mapper = mapper;
            _context = context;
            _configuration = configuration;
        }

        public async Task<object> GetIndicador()
        {
            var StatusFacturada = new Guid(_configuration["StatusFacturada"]);
            // Counts today's orders of Type 1 whose state is either the invoiced status from
            // configuration or one of three fixed state ids. It gives one row per state, sorted by
            // state name.
            var stadistics =await (from order in _context.Orders
                                   join status in _context.States on order.FK_StatesId equals status.id
                                   where
                                        (order.FK_StatesId == StatusFacturada
                                        || order.FK_StatesId == new Guid("08db6e07-1d5b-4779-8c19-39fdf27e519e")
                                        || order.FK_StatesId == new Guid("08db6e07-5a95-4d0a-87c4-e5d0601bc192")
                                        || order.FK_StatesId == new Guid("08db6e07-530f-4f97-8099-bf2dc6f3f65b"))
                                        && order.DateCreation >= fechaInicio
                                        && order.DateCreation <= fechaFin
                                        && order.Type==1
                                   group order by new
                                   {
                                       // Grouping on the id as well as the name and color keeps
                                       // two states that share a name as separate rows.
                                       id= order.FK_StatesId,
                                       name=status.name,
                                       color=status.color,

                                   } into g
                                   select new StateDTO
                                   {
                                       color = g.Key.color,
                                       name = g.Key.name,
                                       count =g.Count(),

                                   }).OrderBy(x=>x.name)
                                    .ToListAsync();
            return stadistics;
        }
     
        public async Task<object> GetCountWashMans()
        {
            // The inner join drops any of today's orders whose FK_WashManId matches no wash man,
            // so those orders appear in no count.
            var result = await (from o in _context.Orders
                                join w in _context.WashMans
                                    on o.FK_WashManId equals w.id
                                where
                                    o.DateCreation >= fechaInicio
                                    && o.DateCreation <= fechaFin
                                group new { o, w } by new { o.FK_WashManId, w.name } into g
                                select new WashMansDTO
                                {

                                    // Grouping by id and name means two wash men with the same
                                    // name give two rows with identical Lavador values.
                                    Lavador = g.Key.name,
                                    Count = g.Count()

                                })
                                    .ToListAsync();
            return result;
        }


        public async Task<decimal> GetOrderTotal()
        {
            try
            {
                var StatusFacturada = new Guid(_configuration["StatusFacturada"]);
                // Sums total over today's invoiced orders. With no matching orders the sum is
                // zero.
                var total =await  _context.Orders
                    .Where(o=>o.FK_StatesId== StatusFacturada
                       &&  o.DateCreation >= fechaInicio
                                && o.DateCreation <= fechaFin)
                    .SumAsync(x=>x.total);
                return total;
            }catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<object> GetOrderPlacasAll(ReportDateDTO date)
        {
            try
            {
                var StatusFacturada = new Guid(_configuration["StatusFacturada"]);
                var StatusCancelada = new Guid(_configuration["StatusCancelada"]);
                var StatusAnulada = new Guid(_configuration["StatusAnulada"]);
                var StatusEspera = new Guid(_configuration["StatusEspera"]);
                // Selects plates with statu false created within the inclusive range, each reduced
                // to an object that carries only the placa value.
                var placas = await _context.Placas.Where(o => o.statu == false && o.DateCreation >= date.startDate && o.DateCreation <= date.endDate)
                                                  .Select(p => new { p.placa })
                                                  .ToListAsync();
                // Selects Type 1 orders in the range except cancelled or waiting ones, mapped
                // inside the query through the AutoMapper configuration to OrderDTOView, with the
                // highest numberOrder first.
                var orders = await _context.Orders.Where(o => o.States.id!= StatusCancelada
                                                         && o.States.id != StatusEspera
                                                         &&o.DateCreation >= date.startDate && o.DateCreation <= date.endDate && o.Type==1)
                                                        .ProjectTo<OrderDTOView>(_mapper.ConfigurationProvider)
                                                        .OrderByDescending(x=>x.numberOrder)
                                                        .ToListAsync();
                return new { placas = placas, orders = orders, };
            }catch(Exception ex)
            {
                throw ex;
            }
        }

        public List<ReportBarber> ReportBarberos(ReportDateDTO r)
        {
            var StatusFacturada = new Guid(_configuration["StatusFacturada"]);
            List<ReportBarber> barbers = new List<ReportBarber>();
            List<Order> orders = new List<Order>();
            decimal? total_ganado = 0.00M;
            decimal? total_ganacia = 0.00M;
            decimal total_servicio  = 0;
            int id = 1;
            // Loads only invoiced orders in the range that have an assigned barber. The includes
            // bring in all the navigation data the earnings loop reads, so the loop issues no
            // further queries.
            orders = _context.Orders.Include(x=>x.Barber)
                .Where(x => x.DateCreation >= r.startDate &&
                       x.DateCreation <= r.endDate
                       && x.FK_StatesId == StatusFacturada &&
                        x.FK_barber != null)
                .Include(x => x.PaymentMethod)
                    .Include(x => x.DetailOrders)
                    .ThenInclude(y => y.Product)
                    .ThenInclude(t => t.Category)
                    .ToList();

                    // This filter runs in memory after loading. It keeps an order if at least one
                    // detail's product category has type Baraberia. After that, every detail of a
                    // kept order counts toward earnings, not only the Baraberia ones.
                    orders = orders.Where(orden => orden.DetailOrders.Select(c => c.Product.Category.type)
                            .Contains(CategoryType.Baraberia)).ToList();

            foreach (var order in orders)
            {


                
                // Creates one ReportBarber per distinct barber, numbered 1, 2, 3 in the order each
                // barber first appears among the orders.
                var barb = barbers.FirstOrDefault(or => or.Barber.id == order.FK_barber);
                if (barb==null)
                {
                    ReportBarber aux = new ReportBarber();
                    aux.Barber = order.Barber;
                    aux.id = id;
                    id++;
                    barbers.Add(aux);
                }

            }

            // Each barber rescans the full order list and picks out its own orders, so the cost
            // grows with barbers times orders.
            foreach (var reportBarber in barbers)
            {
                reportBarber.orders = new List<OrderReport>();
                total_servicio = 0;


                total_ganado = 0.00m;
                total_ganacia = 0.00m;


                foreach (var orID in orders)
                {
                    if (reportBarber.Barber.id == orID.FK_barber)
                    {
                        total_servicio += orID.total;
                        OrderReport orderReport = new OrderReport();
                        orderReport.numberOrder = orID.numberOrder;
                        orderReport.placa = orID.placa;
                        orderReport.observation = orID.observation;
                        orderReport.totalOrden = orID.total;
                        orderReport.paymentMethod = orID.PaymentMethod?.name;
                        orderReport.DateCreation = orID.DateCreation;

                        // Reset per order so each OrderReport holds only the figures from its own
                        // details, not those of the barber's earlier orders.
                        total_ganado = 0.00m;

                        total_ganacia = 0.00m;

                        foreach (var detailOrder in orID.DetailOrders)
                        {
                            // A fixed gain gives the barber that amount per detail and the shop
                            // the price minus it. For example, price 20 with GananciaFija 5 gives
                            // ganado 5 and ganancia 15, or ganancia 0 on a courtesy order.
                            if (detailOrder.Product.GananciaFija != null)
                            {
                                total_ganado = total_ganado + detailOrder.Product.GananciaFija;
                                // Courtesy orders, matched by the exact payment method name, still
                                // pay the barber but add nothing to the shop profit.
                                if (orderReport.paymentMethod == "Cortesia")
                                {
                                    total_ganacia = total_ganacia + 0;
                                }
                                else
                                {
                                    total_ganacia = total_ganacia + (detailOrder.priceProduct - detailOrder.Product.GananciaFija);
                                }
                            }
                            else
                            {

                                // Without a fixed gain, the barber gets the price multiplied by
                                // the barber's porc divided by 100. The shop profit is the price
                                // minus that same amount.
                                total_ganado = total_ganado + (detailOrder.priceProduct * (orID.Barber.porc / 100));

                                if (orderReport.paymentMethod == "Cortesia")
                                {
                                    total_ganacia = total_ganacia + 0;
                                }
                                else
                                {
                                    total_ganacia = total_ganacia + (detailOrder.priceProduct - (detailOrder.priceProduct * (orID.Barber.porc / 100)));
                                }

                            }

                        }

                        orderReport.total_ganado = total_ganado;
                        orderReport.total_ganancia = total_ganacia;
                        reportBarber.orders.Add(orderReport);
                    }
                }

                // The barber's totals are the sums of the per-order figures. total_servicio
                // instead adds the full order totals, including courtesy orders.
                total_ganado = reportBarber.orders.Sum(obj => obj.total_ganado);
                total_ganacia = reportBarber.orders.Sum(obj => obj.total_ganancia);


                reportBarber.total_ganancia = total_ganacia;
                reportBarber.total_servicios = total_servicio;
                reportBarber.total_ganado = total_ganado;
            }

            return barbers;
        }
    }
}
