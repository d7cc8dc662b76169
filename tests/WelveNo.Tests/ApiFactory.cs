using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using MySqlConnector;
using Xunit;

namespace WelveNo.Tests
{
    // The real Program against a test database on the local MariaDB, dropped and made again for each run.
    public class ApiFactory : WebApplicationFactory<Program>
    {
        const string Servidor = "Server=127.0.0.1;Port=3306;User=welveno;Password=welveno";

        public ApiFactory()
        {
            using var con = new MySqlConnection(Servidor);
            con.Open();
            new MySqlCommand("DROP DATABASE IF EXISTS welveno_test", con).ExecuteNonQuery();
            // On Kestrel, as the program runs: a request has the local address that AuditFilter looks up.
            UseKestrel(0);
        }

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            builder.UseSetting("ConnectionStrings:CadenaMysql", Servidor + ";Database=welveno_test");
        }

        public async Task<HttpClient> Login(string user = "admin", string password = "admin")
        {
            var client = CreateClient();
            var response = await client.PostAsJsonAsync("api/Users/Login", new { UserName = user, Password = password });
            var token = (await response.Json()).GetProperty("token").GetString();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return client;
        }

        // A new branch and a user of it, logged in: the token carries the branch.
        public async Task<(HttpClient client, Guid sucursal)> Sucursal(string name)
        {
            var admin = await Login();
            await admin.PostAsJsonAsync("api/Sucursales", new { name });
            var sucursal = await IdOf(admin, "api/Sucursales/SucursalesALL", name);
            var rol = await IdOf(admin, "api/Roles", "Administrador");
            var user = name.Replace(" ", "").ToLower();
            await admin.PostAsJsonAsync("api/Users/Registro", new
            {
                Name = name, UserName = user, LastName = "Prueba", Email = $"{user}@welveno.co", Password = "clave", fk_idrol = rol,
                UserSucursals = new[] { new { FK_SucursalId = sucursal } }
            });
            return (await Login(user, "clave"), sucursal);
        }

        // POST answers no id: the record is found by its name in the list the url gives.
        public static async Task<Guid> IdOf(HttpClient client, string url, string name)
        {
            return (await client.Data(url)).EnumerateArray().Single(x => x.GetProperty("name").GetString() == name).GetProperty("id").GetGuid();
        }
    }

    public static class JsonRespuesta
    {
        public static async Task<JsonElement> Json(this HttpResponseMessage response) =>
            JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;

        public static async Task<JsonElement> Data(this HttpClient client, string url) => (await (await client.GetAsync(url)).Json()).GetProperty("data");

        public static async Task<List<string>> Names(this HttpClient client, string url) =>
            (await client.Data(url)).EnumerateArray().Select(x => x.GetProperty("name").GetString()).ToList();
    }

    [CollectionDefinition("api")]
    public class ApiCollection : ICollectionFixture<ApiFactory> { }
}
