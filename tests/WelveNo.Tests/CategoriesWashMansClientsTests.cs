/*
 * Tests of categories, washers and clients over HTTP. Categories and washers are made under a new
 * branch and one other branch, so the plain lists can be checked to show only the caller's branch.
 * Clients are handled by the admin client, with a document type made first. Each test checks edits
 * and deletes, and that Guid.Empty used as an id is refused with 400.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Xunit;

namespace WelveNo.Tests
{
    [Collection("api")]
    public class CategoriesWashMansClientsTests(ApiFactory api)
    {
        [Fact]
        public async Task ManageCategories()
        {
            var (caja, sucursal) = await api.Sucursal("Sede Categorias");
            var (_, otra) = await api.Sucursal("Sede Categorias Otra");
            // Types 1 and 2 are the Servicio and Cafeteria values of CategoryType; the third
            // category belongs to the other branch.
            await caja.PostAsJsonAsync("api/Categories", new { name = "Lavado", statu = true, type = 1, FK_SucursalId = sucursal });
            await caja.PostAsJsonAsync("api/Categories", new { name = "Bebidas", statu = true, type = 2, FK_SucursalId = sucursal });
            await caja.PostAsJsonAsync("api/Categories", new { name = "Bebidas de otra", statu = true, type = 2, FK_SucursalId = otra });
            // The plain list hides the other branch's category and comes back as Bebidas then
            // Lavado, the reverse of creation order.
            Assert.Equal(["Bebidas", "Lavado"], await caja.Names("api/Categories"));
            // The per-branch url with this branch's id gives the same two.
            Assert.Equal(["Bebidas", "Lavado"], await caja.Names($"api/Categories/CategorySucursal?idSucursal={sucursal}"));

            var bebidas = await ApiFactory.IdOf(caja, "api/Categories", "Bebidas");
            Assert.Equal(HttpStatusCode.OK, (await caja.PutAsJsonAsync($"api/Categories/{bebidas}", new { name = "Cafe", statu = true, type = 2, FK_SucursalId = sucursal })).StatusCode);
            // Bebidas is renamed and then deleted, leaving only Lavado.
            Assert.Equal(HttpStatusCode.OK, (await caja.DeleteAsync($"api/Categories/{bebidas}")).StatusCode);
            Assert.Equal(["Lavado"], await caja.Names("api/Categories"));
            Assert.Equal(HttpStatusCode.BadRequest, (await caja.GetAsync($"api/Categories/{Guid.Empty}")).StatusCode);

            var lavado = await ApiFactory.IdOf(caja, "api/Categories", "Lavado");
            // A product under the type 1 category Lavado must appear among the branch's services.
            await caja.PostAsJsonAsync("api/Products", new { name = "Lavado sencillo", salePrice = 20000, FK_CategoryId = lavado });
            var servicios = (await caja.Data($"api/Products/ProductSucursalServices?idSucursal={sucursal}"));
            // The services view groups products by category: one category entry whose products
            // list holds the new product.
            Assert.Equal("Lavado sencillo", servicios.EnumerateArray().Single().GetProperty("products").EnumerateArray().Single().GetProperty("name").GetString());
            // Only a type 1 category holds a product, so the cafeteria list must be empty.
            Assert.Empty(await caja.Names($"api/Products/CafeteriaSucursalProduct?idSucursal={sucursal}"));
        }

        [Fact]
        public async Task ManageWashMans()
        {
            var (caja, sucursal) = await api.Sucursal("Sede Lavadores");
            var (_, otra) = await api.Sucursal("Sede Lavadores Otra");
            // Two washers go to this branch and one to the other.
            foreach (var (name, id) in new[] { ("Pedro", sucursal), ("Juan", sucursal), ("Ajeno", otra) })
            {
                await caja.PostAsJsonAsync("api/WashMans", new { name, lastName = "Gomez", identification = 1, phone = 300, FK_SucursalId = id });
            }
            // Only this branch's washers appear, as Juan then Pedro, the reverse of creation
            // order.
            Assert.Equal(["Juan", "Pedro"], await caja.Names("api/WashMans"));

            var juan = await ApiFactory.IdOf(caja, "api/WashMans", "Juan");
            // Setting statu to false must drop Juan from the per-branch list while Pedro stays.
            await caja.PutAsJsonAsync($"api/WashMans/{juan}", new { name = "Juan", lastName = "Gomez", alias = "J", identification = 1, phone = 300, FK_SucursalId = sucursal, statu = false });
            Assert.Equal(["Pedro"], await caja.Names($"api/WashMans/WashMansucursal?idSucursal={sucursal}"));

            var pedro = await ApiFactory.IdOf(caja, "api/WashMans", "Pedro");
            var vista = (await caja.Data($"api/WashMans/{pedro}"));
            // The view carries the branch name, in a field spelled nameSucural, and today's
            // creation date.
            Assert.Equal("Sede Lavadores", vista.GetProperty("nameSucural").GetString());
            Assert.Equal(DateTime.Today, vista.GetProperty("dateCreation").GetDateTime().Date);
            Assert.Equal(HttpStatusCode.OK, (await caja.DeleteAsync($"api/WashMans/{pedro}")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await caja.GetAsync($"api/WashMans/{pedro}")).StatusCode);
            // Guid.Empty as the id of a delete must be refused with 400.
            Assert.Equal(HttpStatusCode.BadRequest, (await caja.DeleteAsync($"api/WashMans/{Guid.Empty}")).StatusCode);
        }

        [Fact]
        public async Task ManageClients()
        {
            var admin = await api.Login();
            await admin.PostAsJsonAsync("api/DocumentTypes", new { name = "Cedula de clientes" });
            var cedula = await ApiFactory.IdOf(admin, "api/DocumentTypes", "Cedula de clientes");
            await admin.PostAsJsonAsync("api/Clients", new { identification = 101, name = "Laura", lastName = "Diaz", FK_idtypeIdentification = cedula, phone = 300 });
            // Mario is made without a phone; the edit adds one and changes his last name.
            await admin.PostAsJsonAsync("api/Clients", new { identification = 102, name = "Mario", lastName = "Ruiz", FK_idtypeIdentification = cedula });

            var mario = await ApiFactory.IdOf(admin, "api/Clients", "Mario");
            Assert.Equal(HttpStatusCode.OK, (await admin.PutAsJsonAsync($"api/Clients/{mario}", new { identification = 102, name = "Mario", lastName = "Rubio", FK_idtypeIdentification = cedula, phone = 311 })).StatusCode);
            var vista = (await admin.Data($"api/Clients/{mario}"));
            // identificationName joins the identification, name and last name, here as 102 - Mario
            // Rubio.
            Assert.Equal("102 - Mario Rubio", vista.GetProperty("identificationName").GetString());
            Assert.Equal(311, vista.GetProperty("phone").GetInt64());

            var laura = await ApiFactory.IdOf(admin, "api/Clients", "Laura");
            Assert.Equal(HttpStatusCode.OK, (await admin.DeleteAsync($"api/Clients/{laura}")).StatusCode);
            // After the delete, Laura is gone from the client list.
            Assert.DoesNotContain("Laura", await admin.Names("api/Clients"));
            // A put to Guid.Empty must be refused with 400 even with a valid body.
            Assert.Equal(HttpStatusCode.BadRequest, (await admin.PutAsJsonAsync($"api/Clients/{Guid.Empty}", new { identification = 1, name = "X", lastName = "Y", FK_idtypeIdentification = cedula })).StatusCode);
        }
    }
}
