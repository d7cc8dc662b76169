/*
 * Tests products, stock movements and vehicle plates. Each test gets its own business from
 * Negocio.Of(api), with a branch, a cashier client named Caja, and seeded products and categories,
 * and it filters or counts only within that branch. Stock is read before and after each movement,
 * so the checks rely on differences rather than absolute amounts.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Xunit;

namespace WelveNo.Tests
{
    [Collection("api")]
    public class StockPlatesTests(ApiFactory api)
    {
        [Fact]
        public async Task ManageProducts()
        {
            var n = await Negocio.Of(api);
            // The inventory listing holds only Gaseosa; the barber service Corte does not appear
            // in it.
            var inventario = (await n.Caja.Data($"api/Products/ProductSucursalInventory?idSucursal={n.Sucursal}"));
            Assert.Equal(["Gaseosa"], inventario.EnumerateArray().Select(x => x.GetProperty("name").GetString()));
            // Code 7701 finds Gaseosa by its code within the branch.
            var porCodigo = (await n.Caja.Data($"api/Products/ProductSucursalInventory/7701/{n.Sucursal}"));
            Assert.Equal(n.Gaseosa, porCodigo.GetProperty("id").GetGuid());

            var barba = await n.Create("api/Products", "Barba", new { salePrice = 15000, FK_CategoryId = n.Barberia });
            // The names are sorted so the comparison does not depend on the order the server
            // returns them in, and Single requires exactly one barber category group.
            var barberia = async () => (await n.Caja.Data($"api/Products/ProductSucursalBarber?idSucursal={n.Sucursal}")).EnumerateArray().Single()
                .GetProperty("products").EnumerateArray().Select(x => x.GetProperty("name").GetString()).Order().ToList();
            Assert.Equal(["Barba", "Corte"], await barberia());
            // Setting statu to false turns the product off. The new price still shows when the
            // product is read by id, but the barber listing leaves it out.
            var apagado = await n.Caja.PutAsJsonAsync($"api/Products/{barba}", new { name = "Barba", salePrice = 16000, FK_CategoryId = n.Barberia, statu = false });
            Assert.Equal(HttpStatusCode.OK, apagado.StatusCode);
            Assert.Equal(16000, (await n.Caja.Data($"api/Products/{barba}")).GetProperty("salePrice").GetDecimal());
            Assert.Equal(["Corte"], await barberia());

            var cafeteria = (await n.Caja.Data($"api/Products/CafeteriaSucursalProduct?idSucursal={n.Sucursal}")).EnumerateArray().Single();
            Assert.Equal("Cafeteria", cafeteria.GetProperty("name").GetString());
            Assert.Equal(HttpStatusCode.OK, (await n.Caja.DeleteAsync($"api/Products/{barba}")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await n.Caja.GetAsync($"api/Products/{barba}")).StatusCode);
        }

        [Fact]
        public async Task StockEntrancesAndDepartures()
        {
            var n = await Negocio.Of(api);
            var stock = await n.Stock(n.Gaseosa);
            // Maps serialNumber to id for this branch only. ToDictionary throws if a serial
            // repeats within the branch.
            var serials = async (string url) => (await n.Caja.Data(url)).EnumerateArray()
                .Where(x => x.GetProperty("fK_SucursalId").GetGuid() == n.Sucursal).ToDictionary(x => x.GetProperty("serialNumber").GetInt32(), x => x.GetProperty("id").GetGuid());
            var antes = await serials("api/Entrances");

            // Fills both EntranceDetails and DeparturesDetails with the same lines, so one body
            // works for both endpoints.
            object Stock(params (Guid producto, int amount)[] detalles) => new
            {
                FK_StatesId = n.Espera, FK_SucursalId = n.Sucursal,
                EntranceDetails = detalles.Select(x => new { FK_ProductId = x.producto, x.amount }),
                DeparturesDetails = detalles.Select(x => new { FK_ProductId = x.producto, x.amount })
            };
            // One unknown product makes the whole entrance fail, and the stock check after it
            // shows that the valid Gaseosa line was not applied either.
            var fallida = await n.Caja.PostAsJsonAsync("api/Entrances", Stock((n.Gaseosa, 5), (Guid.NewGuid(), 1)));
            Assert.Equal(HttpStatusCode.BadRequest, fallida.StatusCode);
            Assert.Equal(stock, await n.Stock(n.Gaseosa));

            Assert.Equal(HttpStatusCode.OK, (await n.Caja.PostAsJsonAsync("api/Entrances", Stock((n.Gaseosa, 10)))).StatusCode);
            Assert.Equal(stock + 10, await n.Stock(n.Gaseosa));
            // The new entrance is expected to take the next serial after the highest one seen
            // before.
            var entrada = (await serials("api/Entrances"))[antes.Keys.Max() + 1];
            var detalle = (await n.Caja.Data($"api/Entrances/{entrada}")).GetProperty("entranceDetails").EnumerateArray().Single();
            // 10 units come to a total of 30000, which is 3000 per unit.
            Assert.Equal(30000, detalle.GetProperty("total").GetDecimal());

            var salidas = await serials("api/Departures");
            Assert.Equal(HttpStatusCode.OK, (await n.Caja.PostAsJsonAsync("api/Departures", Stock((n.Gaseosa, 4)))).StatusCode);
            // The stock is the baseline plus 10 from the entrance minus 4 from the departure.
            Assert.Equal(stock + 6, await n.Stock(n.Gaseosa));
            // DefaultIfEmpty makes the first departure in a branch expect serial 0 + 1 = 1.
            var salida = (await serials("api/Departures"))[salidas.Keys.DefaultIfEmpty().Max() + 1];
            var vista = (await n.Caja.Data($"api/Departures/{salida}"));
            // 4 units at 3000 each gives 12000.
            Assert.Equal(12000, vista.GetProperty("total").GetDecimal());
            Assert.Equal(4, vista.GetProperty("departuresDetails").EnumerateArray().Single().GetProperty("amount").GetInt32());
        }

        [Fact]
        public async Task PlatesAtTheGate()
        {
            var n = await Negocio.Of(api);
            var intruso = api.CreateClient();
            // The plate endpoint uses Basic credentials; a wrong password gives Unauthorized.
            intruso.DefaultRequestHeaders.Authorization = new("Basic", Convert.ToBase64String("sedeordenes:mala"u8.ToArray()));
            Assert.Equal(HttpStatusCode.Unauthorized, (await intruso.PostAsJsonAsync("api/Placas", new { placa = "GAT001" })).StatusCode);

            await n.Placa(api, "GAT001");
            await n.Placa(api, "GAT001");
            var pendientes = (await n.Caja.Data("api/Placas/earrings")).EnumerateArray();
            // Posting the same plate twice gives one pending row with a count of 2.
            Assert.Equal(2, pendientes.Single(x => x.GetProperty("placa").GetString() == "GAT001").GetProperty("count").GetInt32());

            // First is used because GAT001 has more than one record.
            var placa = (await n.Caja.Data("api/Placas")).EnumerateArray().First(x => x.GetProperty("placa").GetString() == "GAT001").GetProperty("id").GetGuid();
            Assert.Equal(HttpStatusCode.OK, (await n.Caja.PutAsJsonAsync($"api/Placas/{placa}", new { placa = "GAT002" })).StatusCode);
            Assert.Equal("GAT002", (await n.Caja.Data($"api/Placas/{placa}")).GetProperty("placa").GetString());
            Assert.Equal(HttpStatusCode.OK, (await n.Caja.DeleteAsync($"api/Placas/{placa}")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await n.Caja.GetAsync($"api/Placas/{placa}")).StatusCode);
        }
    }
}
