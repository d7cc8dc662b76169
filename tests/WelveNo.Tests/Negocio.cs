/*
 * Shared fixture for the order tests. Of builds the data on its first call, and later calls return
 * the same instance. Every test therefore sees the records, order numbers and Gaseosa stock left
 * by the tests before it. The order state ids come from the app's configuration rather than from
 * the API. Its helpers wrap the order, state and stock endpoints, and Create adds a record and
 * looks up its id by name.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace WelveNo.Tests
{
    // One branch set up through the API for the order and report tests: categories of the three types, products,
    // stock, a cubicle, a washer, a barber, a client and payment methods. Made once for the run.
    public class Negocio
    {
        /// <summary>
        /// Holds the instance built by the first Of call; being static, it lives for the whole test
        /// run.
        /// </summary>
        static Negocio negocio;

        public HttpClient Caja;
        /// <summary>
        /// Ids of the branch, its three categories and its four products.
        /// </summary>
        public Guid Sucursal, Lavados, Cafeteria, Barberia, LavadoGeneral, LavadoMotor, Gaseosa, Corte;
        public Guid Cubiculo, Lavador, Barbero, Cliente, Efectivo, Cortesia;
        /// <summary>
        /// Order state ids, read from configuration by Of.
        /// </summary>
        public Guid Espera, Proceso, Facturada, Cancelada;

        public static async Task<Negocio> Of(ApiFactory api)
        {
            // Later calls skip the setup and return the same instance.
            if (negocio != null) return negocio;
            var n = new Negocio();
            (n.Caja, n.Sucursal) = await api.Sucursal("Sede Ordenes");
            // The state ids are read from the running app's configuration under its Status keys.
            var config = api.Services.GetRequiredService<IConfiguration>();
            (n.Espera, n.Proceso, n.Facturada, n.Cancelada) = (new Guid(config["StatusEspera"]), new Guid(config["StatusProcesada"]),
                new Guid(config["StatusFacturada"]), new Guid(config["StatusCancelada"]));

            // Types 1, 2 and 3 give a service, a cafeteria and a barbershop category, matching
            // CategoryType.
            n.Lavados = await n.Create("api/Categories", "Lavados", new { statu = true, type = 1, FK_SucursalId = n.Sucursal });
            n.Cafeteria = await n.Create("api/Categories", "Cafeteria", new { statu = true, type = 2, FK_SucursalId = n.Sucursal });
            n.Barberia = await n.Create("api/Categories", "Barberia", new { statu = true, type = 3, FK_SucursalId = n.Sucursal });
            n.LavadoGeneral = await n.Create("api/Products", "Lavado general", new { salePrice = 20000, FK_CategoryId = n.Lavados });
            // Lavado motor carries a GananciaFija of 12000; the washer report expects 12000 earned
            // on it rather than a share of its 30000 price.
            n.LavadoMotor = await n.Create("api/Products", "Lavado motor", new { salePrice = 30000, GananciaFija = 12000, FK_CategoryId = n.Lavados });
            // Only Gaseosa is marked as inventory, with a barcode, so it is the product whose
            // stock the tests follow.
            n.Gaseosa = await n.Create("api/Products", "Gaseosa", new { salePrice = 3000, barcode = "7701", is_inventory = true, FK_CategoryId = n.Cafeteria });
            n.Corte = await n.Create("api/Products", "Corte", new { salePrice = 25000, FK_CategoryId = n.Barberia });
            // An entrance of 100 units gives Gaseosa its opening stock.
            await n.Caja.PostAsJsonAsync("api/Entrances", new { FK_StatesId = n.Espera, FK_SucursalId = n.Sucursal, EntranceDetails = new[] { new { FK_ProductId = n.Gaseosa, amount = 100 } } });

            n.Cubiculo = await n.Create("api/Cubiculos", "Cubiculo 1", new { FK_SucursalId = n.Sucursal });
            // Person fields shared by the washer, the barber and the client.
            var persona = new { lastName = "Prueba", identification = 1, phone = 300, FK_SucursalId = n.Sucursal };
            n.Lavador = await n.Create("api/WashMans", "Lavador", persona);
            n.Barbero = await n.Create("api/Barbers", "Barbero", new { persona.lastName, persona.identification, persona.phone, porc = 40, FK_SucursalId = n.Sucursal });
            // The client needs a document type, made here with only a name.
            var cedula = await n.Create("api/DocumentTypes", "Cedula", new { });
            n.Cliente = await n.Create("api/Clients", "Cliente", new { persona.lastName, identification = 900, FK_idtypeIdentification = cedula });
            n.Efectivo = await n.Create("api/PaymentMethods", "Efectivo", new { });
            n.Cortesia = await n.Create("api/PaymentMethods", "Cortesia", new { });
            // Stored in the static field so that the next Of call returns it.
            return negocio = n;
        }

        // POSTs the fields with the name, then finds the new record's id in the list at the same url.
        public async Task<Guid> Create(string url, string name, object fields)
        {
            // Turns the anonymous object into a JSON object so that the name can be added to it.
            var body = JsonSerializer.SerializeToNode(fields).AsObject();
            body["name"] = name;
            await Caja.PostAsJsonAsync(url, body);
            // Names must be unique in the list, because IdOf uses Single.
            return await ApiFactory.IdOf(Caja, url, name);
        }

        /// <summary>
        /// One order line; the product key is spelled FK_ProductlId, the same key the order view
        /// returns.
        /// </summary>
        public static object Detalle(Guid producto, int amount) => new { FK_ProductlId = producto, amount };

        /// <summary>
        /// Places an order in this branch, always in the waiting state, with an optional cubicle,
        /// washer, barber, payment method and plate.
        /// </summary>
        public async Task<Guid> Orden(int type, object[] detalles, Guid? cubiculo = null, Guid? lavador = null, Guid? barbero = null, Guid? pago = null, string placa = null)
        {
            var response = await Caja.PostAsJsonAsync("api/Orders", new
            {
                FK_SucursalId = Sucursal, FK_CubiculoId = cubiculo, FK_WashManId = lavador, FK_barber = barbero, FK_PaymentMethodId = pago,
                FK_StatesId = Espera, placa, Type = type, DetailOrders = detalles
            });
            // The response body's id is the new order's Guid.
            return (await response.Json()).GetProperty("id").GetGuid();
        }

        /// <summary>
        /// Moves an order to a state; the url is spelled UdpateStatusOrder.
        /// </summary>
        public Task<HttpResponseMessage> Estado(Guid orden, Guid estado) =>
            Caja.PostAsJsonAsync("api/Orders/UdpateStatusOrder", new { IdOrder = orden, IdStatus = estado });

        public async Task<JsonElement> Get(string url) => await (await Caja.GetAsync(url)).Json();

        public async Task<JsonElement> Post(string url, object body) => await (await Caja.PostAsJsonAsync(url, body)).Json();

        // Plates come from the gate with the Basic credentials of the branch's user.
        public async Task Placa(ApiFactory api, string placa)
        {
            // A separate client with no bearer token, because the gate authenticates with Basic
            // instead.
            var gate = api.CreateClient();
            // The user name and password are the ones Sucursal gave the Sede Ordenes branch user.
            gate.DefaultRequestHeaders.Authorization = new("Basic", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("sedeordenes:clave")));
            await gate.PostAsJsonAsync("api/Placas", new { placa });
        }

        /// <summary>
        /// The current stock is read as the product's amount.
        /// </summary>
        public async Task<int> Stock(Guid producto) => (await Caja.Data($"api/Products/{producto}")).GetProperty("amount").GetInt32();
    }
}
