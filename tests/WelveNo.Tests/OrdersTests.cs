/*
 * End-to-end tests of orders and their reports, all against the one shared Negocio branch. The
 * branch, its stock and its order numbers carry over between tests. Each test therefore reads the
 * values it checks at its start, or makes its own washer, barber or cubicle, and asserts changes
 * rather than absolute values. Totals follow from the setup prices: Lavado general 20000, Lavado
 * motor 30000, Gaseosa 3000 and Corte 25000. Invoicing an order through Estado is what moves it
 * into the invoiced lists and the reports.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Xunit;
using static WelveNo.Tests.Negocio;

namespace WelveNo.Tests
{
    [Collection("api")]
    public class OrdersTests(ApiFactory api)
    {
        /// <summary>
        /// Some endpoints answer a bare array and others wrap it in data; Ids accepts both and
        /// returns each item's id.
        /// </summary>
        static List<Guid> Ids(JsonElement response) =>
            (response.ValueKind == JsonValueKind.Array ? response : response.GetProperty("data")).EnumerateArray().Select(x => x.GetProperty("id").GetGuid()).ToList();

        [Fact]
        public async Task TakeOrders()
        {
            var n = await Negocio.Of(api);
            var stock = await n.Stock(n.Gaseosa);
            // One Lavado general at 20000 plus 2 Gaseosa at 3000 gives the 26000 checked below;
            // the plate is sent with spaces and in lower case.
            var primera = await n.Orden(1, [Detalle(n.LavadoGeneral, 1), Detalle(n.Gaseosa, 2)], cubiculo: n.Cubiculo, placa: " abc123 ");
            var segunda = await n.Orden(1, [Detalle(n.LavadoGeneral, 1)]);
            var orden = await n.Get($"api/Orders/{primera}");
            Assert.Equal(26000, orden.GetProperty("total").GetDecimal());
            // The plate comes back trimmed and upper-cased.
            Assert.Equal("ABC123", orden.GetProperty("placa").GetString());
            // Placing the order takes the 2 Gaseosa out of stock at once.
            Assert.Equal(stock - 2, await n.Stock(n.Gaseosa));
            // A cubicle given to an open order is marked busy.
            Assert.True((await n.Caja.Data($"api/Cubiculos/{n.Cubiculo}")).GetProperty("busy").GetBoolean());
            var numero = orden.GetProperty("numberOrder").GetInt32();
            // Order numbers of one type rise by one per order.
            Assert.Equal(numero + 1, (await n.Get($"api/Orders/{segunda}")).GetProperty("numberOrder").GetInt32());

            // An order for more Gaseosa than the stock holds must be refused with 400 and must
            // leave the stock as it was.
            var demasiado = await n.Caja.PostAsJsonAsync("api/Orders", new { FK_SucursalId = n.Sucursal, FK_StatesId = n.Espera, Type = 1, DetailOrders = new[] { Detalle(n.Gaseosa, 100000) } });
            Assert.Equal(HttpStatusCode.BadRequest, demasiado.StatusCode);
            Assert.Equal(stock - 2, await n.Stock(n.Gaseosa));
            // The refused order used up no number, so the next one is numero + 2, right after
            // segunda.
            var tercera = await n.Orden(1, [Detalle(n.LavadoGeneral, 1)]);
            Assert.Equal(numero + 2, (await n.Get($"api/Orders/{tercera}")).GetProperty("numberOrder").GetInt32());
            // LastOrder/1 answers the last number for type 1 as a bare integer.
            Assert.Equal(numero + 2, (await n.Get("api/Orders/LastOrder/1")).GetInt32());

            // The edit sends the whole order again, with a new plate and an observation.
            var editada = await n.Caja.PutAsJsonAsync($"api/Orders/{tercera}", new
            {
                numberOrder = numero + 2, Type = 1, total = 20000, FK_StatesId = n.Espera, FK_SucursalId = n.Sucursal, placa = "EDI001", observation = "sin aspirado"
            });
            Assert.Equal(HttpStatusCode.OK, editada.StatusCode);
            Assert.Equal("sin aspirado", (await n.Get($"api/Orders/{tercera}")).GetProperty("observation").GetString());
            Assert.Equal(HttpStatusCode.OK, (await n.Caja.DeleteAsync($"api/Orders/{tercera}")).StatusCode);
            // A deleted order gives 204 No Content rather than 404.
            Assert.Equal(HttpStatusCode.NoContent, (await n.Caja.GetAsync($"api/Orders/{tercera}")).StatusCode);
        }

        [Fact]
        public async Task FollowOrdersByKind()
        {
            var n = await Negocio.Of(api);
            // Each order type, paired with a product of its kind and the names of its open and
            // invoiced lists.
            var casos = new[]
            {
                (tipo: 1, producto: n.LavadoGeneral, abiertas: "OrdersSucursal", facturadas: "FacturedOrderOrdersSucursal"),
                (tipo: 2, producto: n.Gaseosa, abiertas: "OrdersSucursalCafe", facturadas: "FacturedOrderOrdersSucursalCafe"),
                (tipo: 3, producto: n.Corte, abiertas: "OrdersSucursalBarberia", facturadas: "FacturedOrdersSucursalBarberia"),
            };
            foreach (var caso in casos)
            {
                var orden = await n.Orden(caso.tipo, [Detalle(caso.producto, 1)]);
                foreach (var otro in casos)
                {
                    // A new order must be in its own type's open list and in no other type's.
                    Assert.Equal(otro == caso, Ids(await n.Get($"api/Orders/{otro.abiertas}?idSucursal={n.Sucursal}")).Contains(orden));
                }
                // Invoicing moves the order from its type's open list to that type's invoiced
                // list.
                await n.Estado(orden, n.Facturada);
                Assert.DoesNotContain(orden, Ids(await n.Get($"api/Orders/{caso.abiertas}?idSucursal={n.Sucursal}")));
                Assert.Contains(orden, Ids(await n.Get($"api/Orders/{caso.facturadas}?idSucursal={n.Sucursal}")));
            }
            var servicio = await n.Orden(1, [Detalle(n.LavadoGeneral, 1)], pago: n.Efectivo);
            var lista = (await n.Caja.Data($"api/Orders/OrdersSucursal?idSucursal={n.Sucursal}")).EnumerateArray();
            // The open list returns the payment method id as fkPaymentMethodId.
            Assert.Equal(n.Efectivo, lista.Single(x => x.GetProperty("id").GetGuid() == servicio).GetProperty("fkPaymentMethodId").GetGuid());
            // api/Orders must list the open order, and FacturedOrders must list it once it is
            // invoiced.
            Assert.Contains(servicio, Ids(await n.Get("api/Orders")));
            await n.Estado(servicio, n.Facturada);
            Assert.Contains(servicio, Ids(await n.Get("api/Orders/FacturedOrders")));
        }

        [Fact]
        public async Task ChangeAnOrdersProducts()
        {
            var n = await Negocio.Of(api);
            var stock = await n.Stock(n.Gaseosa);
            // A cafeteria order that starts with 1 Gaseosa, 3000.
            var orden = await n.Orden(2, [Detalle(n.Gaseosa, 1)]);
            // Adding 3 more Gaseosa makes 4 on the order, and a Lavado general adds 20000: 4 ×
            // 3000 + 20000 = 32000.
            Assert.Equal(HttpStatusCode.OK, (await n.Caja.PostAsJsonAsync("api/Orders/AddProductOrder", new { IdOrder = orden, FK_ProductlId = n.Gaseosa, amount = 3 })).StatusCode);
            await n.Caja.PostAsJsonAsync("api/Orders/AddProductOrder", new { IdOrder = orden, FK_ProductlId = n.LavadoGeneral, amount = 1 });
            Assert.Equal(32000, (await n.Get($"api/Orders/{orden}")).GetProperty("total").GetDecimal());
            // Added products leave stock as they are added: 1 + 3 = 4 units.
            Assert.Equal(stock - 4, await n.Stock(n.Gaseosa));

            // Removing 1 Gaseosa leaves 3 on the order.
            Assert.Equal(HttpStatusCode.OK, (await n.Caja.PostAsJsonAsync("api/Orders/DeleteProductAmount", new { IdOrder = orden, FK_ProductlId = n.Gaseosa, amount = 1 })).StatusCode);
            // Asking to remove 9 when 3 are on the order answers 204 and changes nothing, as the
            // total and stock below show.
            Assert.Equal(HttpStatusCode.NoContent, (await n.Caja.PostAsJsonAsync("api/Orders/DeleteProductAmount", new { IdOrder = orden, FK_ProductlId = n.Gaseosa, amount = 9 })).StatusCode);
            var vista = await n.Get($"api/Orders/{orden}");
            // 3 × 3000 + 20000 = 29000.
            Assert.Equal(29000, vista.GetProperty("total").GetDecimal());
            // The removed unit went back to stock.
            Assert.Equal(stock - 3, await n.Stock(n.Gaseosa));

            // The detail line's id is read from the open cafeteria list, whose items carry
            // detailOrders.
            var abierta = (await n.Caja.Data($"api/Orders/OrdersSucursalCafe?idSucursal={n.Sucursal}")).EnumerateArray().Single(x => x.GetProperty("id").GetGuid() == orden);
            var gaseosas = abierta.GetProperty("detailOrders").EnumerateArray().Single(x => x.GetProperty("fK_ProductlId").GetGuid() == n.Gaseosa);
            // Deleting the whole Gaseosa line removes it from the total and returns its 3 units to
            // stock, leaving the Lavado general's 20000.
            Assert.Equal(HttpStatusCode.OK, (await n.Caja.DeleteAsync($"api/Orders/DeleteProductDetail/{gaseosas.GetProperty("id").GetGuid()}")).StatusCode);
            Assert.Equal(20000, (await n.Get($"api/Orders/{orden}")).GetProperty("total").GetDecimal());
            Assert.Equal(stock, await n.Stock(n.Gaseosa));
        }
    
        [Fact]
        public async Task MoveAnOrderAlong()
        {
            var n = await Negocio.Of(api);
            var orden = await n.Orden(1, [Detalle(n.LavadoGeneral, 1)], cubiculo: n.Cubiculo, placa: "MOV001");
            // The plate arrives from the gate and stays pending while its order waits.
            await n.Placa(api, "MOV001");
            var pendientes = async () => (await n.Caja.Data("api/Placas/earrings")).EnumerateArray().Select(x => x.GetProperty("placa").GetString()).ToList();
            Assert.Contains("MOV001", await pendientes());
            await n.Estado(orden, n.Proceso);
            // Once the order is in process, the plate is no longer pending.
            Assert.DoesNotContain("MOV001", await pendientes());

            // Cubiculo 1 may still be busy with open orders from other tests, so a new cubicle is
            // used for the busy checks.
            var cubiculo = await n.Create("api/Cubiculos", "Cubiculo 2", new { FK_SucursalId = n.Sucursal });
            // Each of the four update endpoints takes the order and a new id, and the new id goes
            // in the field named IdStatus for all of them.
            foreach (var (url, id) in new[] { ("UpdateWashmanOrder", n.Lavador), ("UpdateBarberOrder", n.Barbero), ("UpdateClientOrder", n.Cliente), ("UpdateCubiculoOrder", cubiculo) })
            {
                Assert.Equal(HttpStatusCode.OK, (await n.Caja.PostAsJsonAsync($"api/Orders/{url}", new { IdOrder = orden, IdStatus = id })).StatusCode);
            }
            // The payment method update is spelled UdpatePaymentMethodOrder and takes
            // IdPaymentMethodOrder.
            await n.Caja.PostAsJsonAsync("api/Orders/UdpatePaymentMethodOrder", new { IdOrder = orden, IdPaymentMethodOrder = n.Efectivo });
            var vista = await n.Get($"api/Orders/{orden}");
            // The order view must now show all five new ids.
            Assert.Equal([n.Lavador, n.Barbero, n.Cliente, cubiculo, n.Efectivo],
                new[] { "fK_WashManId", "fK_barber", "fK_ClientId", "fK_CubiculoId", "fK_PaymentMethodId" }.Select(x => vista.GetProperty(x).GetGuid()));
            var ocupado = async () => (await n.Caja.Data($"api/Cubiculos/{cubiculo}")).GetProperty("busy").GetBoolean();
            // Moving the order onto Cubiculo 2 marks that cubicle busy.
            Assert.True(await ocupado());
            await n.Estado(orden, n.Facturada);
            // Invoicing the order frees its cubicle.
            Assert.False(await ocupado());

            // A new order on the freed cubicle makes it busy again, and cancelling that order
            // frees it just as invoicing did.
            var cancelada = await n.Orden(1, [Detalle(n.LavadoGeneral, 1)], cubiculo: cubiculo);
            Assert.True(await ocupado());
            await n.Estado(cancelada, n.Cancelada);
            Assert.False(await ocupado());
        }

        [Fact]
        public async Task CafeteriaPlateCheck()
        {
            var n = await Negocio.Of(api);
            await n.Orden(1, [Detalle(n.LavadoGeneral, 1)], placa: "CAF001");
            // A plate with a waiting service order reports an associated service, with its state
            // as EN ESPERA.
            var espera = (await n.Post("api/Orders/VerifyOrder_CafeteriaPlaca", new { placa = "CAF001" })).GetProperty("data");
            Assert.True(espera.GetProperty("servicioAsociado").GetBoolean());
            Assert.Equal("EN ESPERA", espera.GetProperty("estado").GetString());
            // A plate with no order reports no associated service.
            var desconocida = (await n.Post("api/Orders/VerifyOrder_CafeteriaPlaca", new { placa = "NOX000" })).GetProperty("data");
            Assert.False(desconocida.GetProperty("servicioAsociado").GetBoolean());
        }

        [Fact]
        public async Task OrderIndicators()
        {
            var n = await Negocio.Of(api);
            // Indicators are read before and after, because earlier tests have already placed
            // orders.
            var antes = await n.Get("api/Orders/Indicators");
            await n.Estado(await n.Orden(1, [Detalle(n.LavadoGeneral, 1)]), n.Facturada);
            await n.Estado(await n.Orden(2, [Detalle(n.Gaseosa, 1)]), n.Cancelada);
            var despues = await n.Get("api/Orders/Indicators");
            // Both orders count toward total_orden, and each state gains one. total_suma grows by
            // 20000 only, so the cancelled 3000 is not in it.
            foreach (var (campo, aumento) in new[] { ("total_orden", 2), ("total_suma", 20000), ("total_facturada", 1), ("total_cancelada", 1) })
            {
                Assert.Equal(antes.GetProperty(campo).GetInt32() + aumento, despues.GetProperty(campo).GetInt32());
            }
        }

        [Fact]
        public async Task OrderReports()
        {
            var n = await Negocio.Of(api);
            // A washer of its own limits the washer report to this test's orders.
            var lavador = await n.Create("api/WashMans", "Lavador Reporte", new { lastName = "Prueba", identification = 2, phone = 300, FK_SucursalId = n.Sucursal });
            var general = await n.Orden(1, [Detalle(n.LavadoGeneral, 1)], lavador: lavador, pago: n.Efectivo);
            // Lavado motor, with its GananciaFija of 12000, paid with Cortesia.
            var motor = await n.Orden(1, [Detalle(n.LavadoMotor, 1)], lavador: lavador, pago: n.Cortesia);
            // This order is never invoiced, so it must stay out of the reports.
            var abierta = await n.Orden(1, [Detalle(n.LavadoGeneral, 1)], lavador: lavador, pago: n.Efectivo);
            var cafe = await n.Orden(2, [Detalle(n.Gaseosa, 1)], pago: n.Efectivo);
            // A service order with a washer, a barber and no payment method: 20000 + 25000 =
            // 45000.
            var sinPago = await n.Orden(1, [Detalle(n.LavadoGeneral, 1), Detalle(n.Corte, 1)], lavador: lavador, barbero: n.Barbero);
            foreach (var orden in new[] { general, motor, cafe, sinPago })
            {
                await n.Estado(orden, n.Facturada);
            }
            var fechas = new { startDate = DateTime.Today, endDate = DateTime.Today.AddDays(1) };

            // The washer report lists the three invoiced orders general, motor and sinPago, and
            // leaves out abierta.
            var reporte = (await n.Post("api/Orders/ReportLavadores", fechas)).EnumerateArray().Single(x => x.GetProperty("washMan").GetProperty("id").GetGuid() == lavador);
            Assert.Equal(3, reporte.GetProperty("orders").GetArrayLength());
            // Services total 20000 + 30000 for general and motor, plus 45000 for sinPago.
            Assert.Equal(50000 + 45000, reporte.GetProperty("total_servicios").GetDecimal());
            // The washer earns 6000 and 13500, which are 30 percent of 20000 and of 45000, plus
            // the fixed 12000 on Lavado motor.
            Assert.Equal(6000 + 12000 + 13500, reporte.GetProperty("total_ganado").GetDecimal());
            // total_ganancia is the order total less the washer's share, 14000 and 31500, and 0 on
            // the Cortesia order.
            Assert.Equal(14000 + 0 + 31500, reporte.GetProperty("total_ganancia").GetDecimal());
            // The order with no payment method is listed without one and earns as a paid one does.
            var barbero = (await n.Post("api/Reports/ReportBarberos", fechas)).EnumerateArray().Single(x => x.GetProperty("barber").GetProperty("id").GetGuid() == n.Barbero);
            var sinPagoBarbero = barbero.GetProperty("orders").EnumerateArray().Single();
            Assert.Equal(JsonValueKind.Null, sinPagoBarbero.GetProperty("paymentMethod").ValueKind);
            // 27000 is the order's 45000 less 40 percent, the porc the barber was made with.
            Assert.Equal(27000, sinPagoBarbero.GetProperty("total_ganancia").GetDecimal());

            var servicios = Ids(await n.Post("api/Orders/ReportServicios", fechas));
            var cafeteria = Ids(await n.Post("api/Orders/ReportCafeteria", fechas));
            // Both invoiced service orders must be in the service report; the open order and the
            // cafeteria order must not be.
            Assert.Subset(servicios.ToHashSet(), new HashSet<Guid> { general, motor });
            Assert.DoesNotContain(abierta, servicios);
            Assert.DoesNotContain(cafe, servicios);
            Assert.Contains(cafe, cafeteria);
            Assert.DoesNotContain(general, cafeteria);
            // A range that ends just before today must find none of today's orders.
            var ayer = new { startDate = DateTime.Today.AddDays(-1), endDate = DateTime.Today.AddSeconds(-1) };
            Assert.Empty((await n.Post("api/Orders/ReportServicios", ayer)).EnumerateArray());
        }

        [Fact]
        public async Task DashboardReports()
        {
            var n = await Negocio.Of(api);
            // Count of orders in the state named En espera on the dashboard, or 0 when that state
            // is not listed.
            var enEspera = async () => (await n.Caja.Data("api/Reports")).EnumerateArray()
                .Where(x => x.GetProperty("name").GetString() == "En espera").Select(x => x.GetProperty("count").GetInt32()).SingleOrDefault();
            // OderTotal, spelled so in the url, answers a bare number in data.
            var total = async () => (await n.Caja.Data("api/Reports/OderTotal")).GetDecimal();
            var (esperaAntes, totalAntes) = (await enEspera(), await total());

            var lavador = await n.Create("api/WashMans", "Lavador Tablero", new { lastName = "Prueba", identification = 3, phone = 300, FK_SucursalId = n.Sucursal });
            var barbero = await n.Create("api/Barbers", "Barbero Tablero", new { lastName = "Prueba", identification = 3, phone = 300, porc = 40, FK_SucursalId = n.Sucursal });
            // Two orders for a new washer: one stays waiting, and the other moves into process
            // with the plate TAB001.
            await n.Orden(1, [Detalle(n.LavadoGeneral, 1)], lavador: lavador);
            var proceso = await n.Orden(1, [Detalle(n.LavadoGeneral, 1)], lavador: lavador, placa: "TAB001");
            await n.Estado(proceso, n.Proceso);
            // A barbershop order for 25000, invoiced at once.
            var corte = await n.Orden(3, [Detalle(n.Corte, 1)], barbero: barbero, pago: n.Efectivo);
            await n.Estado(corte, n.Facturada);
            // A plate from the gate with no order behind it.
            await n.Placa(api, "PEN001");

            // Only the first washer order is still waiting, so the count grows by one.
            Assert.Equal(esperaAntes + 1, await enEspera());
            // Only the invoiced Corte adds to the total: 25000.
            Assert.Equal(totalAntes + 25000, await total());
            var lavadores = (await n.Caja.Data("api/Reports/WashMansCount")).EnumerateArray();
            // The washer count includes both of its orders, the waiting one and the one in
            // process.
            Assert.Equal(2, lavadores.Single(x => x.GetProperty("lavador").GetString() == "Lavador Tablero").GetProperty("count").GetInt32());

            var fechas = new { startDate = DateTime.Today, endDate = DateTime.Today.AddDays(1) };
            var placas = (await n.Post("api/Reports/OrderPlacasAll", fechas)).GetProperty("data");
            // The plates report lists the gate plate PEN001 and the order in process.
            Assert.Contains(placas.GetProperty("placas").EnumerateArray(), x => x.GetProperty("placa").GetString() == "PEN001");
            Assert.Contains(proceso, Ids(placas.GetProperty("orders")));

            var barberos = (await n.Post("api/Reports/ReportBarberos", fechas)).EnumerateArray().Single(x => x.GetProperty("barber").GetProperty("id").GetGuid() == barbero);
            // Of the 25000 Corte, 40 percent, 10000, is the barber's, and the remaining 15000 is
            // total_ganancia.
            Assert.Equal(10000, barberos.GetProperty("total_ganado").GetDecimal());
            Assert.Equal(15000, barberos.GetProperty("total_ganancia").GetDecimal());
        }
    }
}
