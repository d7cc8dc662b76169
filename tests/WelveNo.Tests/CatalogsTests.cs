/*
 * Tests of the catalog endpoints over HTTP: users, branches, payment methods and document types,
 * roles, permissions and states, and barbers and cubicles. The tests that need a branch make their
 * own through ApiFactory.Sucursal. That helper names the branch's user after the branch,
 * lower-cased and with spaces removed, so each branch name used here must stay unique in the
 * database. That database is shared with every other class in the api collection.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Xunit;

namespace WelveNo.Tests
{
    [Collection("api")]
    public class CatalogsTests(ApiFactory api)
    {
        [Fact]
        public async Task ManageUsers()
        {
            // The user made here is sedeusuarios, the name the later requests use in their paths.
            var (_, sucursal) = await api.Sucursal("Sede Usuarios");
            var admin = await api.Login();
            // api/Users answers a bare array rather than an object holding data, so Json is read
            // here instead of Data.
            var usuarios = await (await admin.GetAsync("api/Users")).Json();
            Assert.Contains(usuarios.EnumerateArray(), x => x.GetProperty("userName").GetString() == "admin");
            var usuario = await (await admin.GetAsync("api/Users/sedeusuarios")).Json();
            // The lookup is by user name in the path; Sucursal registered this user with the
            // Administrador role.
            Assert.Equal("Administrador", usuario.GetProperty("nameRol").GetString());

            // The update is addressed by user name and sends a new password along with the new
            // name and last name.
            var cambio = await admin.PutAsJsonAsync("api/Users/sedeusuarios", new
            {
                Name = "Marta", LastName = "Lopez", Email = "marta@welveno.co", Password = "nueva", Statu = true, fk_idrol = usuario.GetProperty("fk_idrol").GetGuid()
            });
            Assert.Equal(HttpStatusCode.OK, cambio.StatusCode);
            Assert.Equal("Marta", (await (await admin.GetAsync("api/Users/sedeusuarios")).Json()).GetProperty("name").GetString());
            // The new password must log in and yield a token the API accepts, while the old one
            // must now be refused with 400.
            var marta = await api.Login("sedeusuarios", "nueva");
            Assert.Equal(HttpStatusCode.OK, (await marta.GetAsync("api/States")).StatusCode);
            var vieja = await api.CreateClient().PostAsJsonAsync("api/Users/Login", new { UserName = "sedeusuarios", Password = "clave" });
            Assert.Equal(HttpStatusCode.BadRequest, vieja.StatusCode);
            // Registering a second user under a user name that already exists must be rejected.
            var repetido = await admin.PostAsJsonAsync("api/Users/Registro", new
            {
                Name = "Otra", UserName = "sedeusuarios", LastName = "Lopez", Email = "otra@welveno.co", Password = "otra", fk_idrol = usuario.GetProperty("fk_idrol").GetGuid()
            });
            Assert.Equal(HttpStatusCode.BadRequest, repetido.StatusCode);
        }

        [Fact]
        public async Task ManageBranches()
        {
            var (caja, sede) = await api.Sucursal("Sede Sucursales");
            var admin = await api.Login();
            // The branch user's plain list holds only its own branch, while SucursalesALL also
            // shows a branch no user is tied to.
            Assert.Equal(["Sede Sucursales"], await caja.Names("api/Sucursales"));
            await admin.PostAsJsonAsync("api/Sucursales", new { name = "Sede Libre" });
            Assert.Contains("Sede Libre", await caja.Names("api/Sucursales/SucursalesALL"));

            var libre = await ApiFactory.IdOf(admin, "api/Sucursales/SucursalesALL", "Sede Libre");
            Assert.Equal(HttpStatusCode.OK, (await admin.PutAsJsonAsync($"api/Sucursales/{libre}", new { name = "Sede Libre 2" })).StatusCode);
            var editada = await admin.Data($"api/Sucursales/{libre}");
            Assert.Equal("Sede Libre 2", editada.GetProperty("name").GetString());
            // The edited record must still report a creation date of today.
            Assert.Equal(DateTime.Today, editada.GetProperty("dateCreation").GetDateTime().Date);
            Assert.Equal(HttpStatusCode.OK, (await admin.DeleteAsync($"api/Sucursales/{libre}")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await admin.GetAsync($"api/Sucursales/{libre}")).StatusCode);

            // A cubicle tied to the branch must block its deletion. The delete then answers a
            // message instead of removing the branch, and the branch stays readable.
            await caja.PostAsJsonAsync("api/Cubiculos", new { name = "Cubiculo Sucursales", FK_SucursalId = sede });
            var enUso = await (await admin.DeleteAsync($"api/Sucursales/{sede}")).Json();
            Assert.StartsWith("No se puede eliminar la sucursal", enUso.GetProperty("msg").GetString());
            Assert.Equal(HttpStatusCode.OK, (await admin.GetAsync($"api/Sucursales/{sede}")).StatusCode);
        }

        [Theory]
        [InlineData("api/PaymentMethods")]
        [InlineData("api/DocumentTypes")]
        public async Task ManagePaymentMethodsAndDocumentTypes(string url)
        {
            var admin = await api.Login();
            // url[4..] drops the api/ prefix, giving names such as PaymentMethods nuevo.
            var name = url[4..] + " nuevo";
            Assert.Equal(HttpStatusCode.OK, (await admin.PostAsJsonAsync(url, new { name })).StatusCode);
            var id = await ApiFactory.IdOf(admin, url, name);
            // The update also sends statu true, and the name gains a 2 suffix.
            Assert.Equal(HttpStatusCode.OK, (await admin.PutAsJsonAsync($"{url}/{id}", new { name = name + " 2", statu = true })).StatusCode);
            Assert.Equal(name + " 2", (await admin.Data($"{url}/{id}")).GetProperty("name").GetString());
            Assert.Equal(HttpStatusCode.OK, (await admin.DeleteAsync($"{url}/{id}")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await admin.GetAsync($"{url}/{id}")).StatusCode);
            // A second delete of the same id must also give 404.
            Assert.Equal(HttpStatusCode.NotFound, (await admin.DeleteAsync($"{url}/{id}")).StatusCode);
        }

        [Fact]
        public async Task ListPermissionsRolesAndStates()
        {
            var admin = await api.Login();
            Assert.Contains("Administrador", await admin.Names("api/Roles"));
            Assert.Equal(JsonValueKind.Array, (await admin.Data("api/Permissions")).ValueKind);
            // A fixed state id must resolve to the state named En espera, while a random id must
            // give 404.
            var espera = await admin.Data("api/States/08db6e07-1d5b-4779-8c19-39fdf27e519e");
            Assert.Equal("En espera", espera.GetProperty("name").GetString());
            Assert.Equal(HttpStatusCode.NotFound, (await admin.GetAsync($"api/States/{Guid.NewGuid()}")).StatusCode);
        }

        /// <summary>
        /// The same checks run for barbers and cubicles. activo names the field that turns a record
        /// off: statu for barbers, status for cubicles.
        /// </summary>
        [Theory]
        [InlineData("api/Barbers", "Barbersucursal", "statu")]
        [InlineData("api/Cubiculos", "CubiculoSucursal", "status")]
        public async Task ManageBarbersAndCubicles(string url, string porSucursal, string activo)
        {
            var (caja, sucursal) = await api.Sucursal("Sede " + porSucursal);
            var (_, otra) = await api.Sucursal("Sede Otra " + porSucursal);
            // One body shape, with person fields and a branch id, is posted to both urls.
            JsonObject Body(string name, Guid sede) => new() { ["name"] = name, ["lastName"] = "Prueba", ["identification"] = 1, ["phone"] = 300, ["porc"] = 40, ["FK_SucursalId"] = sede };
            // Two records go to the test's branch and one to the other branch.
            foreach (var (name, sede) in new[] { ("Uno", sucursal), ("Dos", sucursal), ("Ajeno", otra) })
            {
                Assert.Equal(HttpStatusCode.OK, (await caja.PostAsJsonAsync(url, Body(name, sede))).StatusCode);
            }
            // The plain list is scoped to the caller's branch, so Ajeno is absent; Order() sorts
            // the names so that only membership is checked.
            Assert.Equal(["Dos", "Uno"], (await caja.Names(url)).Order());

            var dos = await ApiFactory.IdOf(caja, url, "Dos");
            // The edit sends the full body again, adds an alias and turns the record off.
            var apagado = Body("Dos", sucursal);
            apagado["alias"] = "D";
            apagado[activo] = false;
            Assert.Equal(HttpStatusCode.OK, (await caja.PutAsJsonAsync($"{url}/{dos}", apagado)).StatusCode);
            // The per-branch url filters by the idSucursal query, not by the caller. The
            // turned-off Dos drops out of the own branch's list, and the other branch's list still
            // answers Ajeno to this user.
            Assert.Equal(["Uno"], await caja.Names($"{url}/{porSucursal}?idSucursal={sucursal}"));
            Assert.Equal(["Ajeno"], await caja.Names($"{url}/{porSucursal}?idSucursal={otra}"));

            Assert.Equal("Dos", (await caja.Data($"{url}/{dos}")).GetProperty("name").GetString());
            Assert.Equal(HttpStatusCode.OK, (await caja.DeleteAsync($"{url}/{dos}")).StatusCode);
            // The deleted id must then give 404.
            Assert.Equal(HttpStatusCode.NotFound, (await caja.GetAsync($"{url}/{dos}")).StatusCode);
        }
    }
}
