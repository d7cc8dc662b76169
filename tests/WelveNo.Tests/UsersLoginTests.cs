/*
 * Checks that a wrong password is refused, that a request without a token is refused, and that the
 * admin token gives access to the six states.
 */
using System.Net;
using System.Net.Http.Json;
using Xunit;

namespace WelveNo.Tests
{
    [Collection("api")]
    public class UsersLoginTests(ApiFactory api)
    {
        [Fact]
        public async Task LoginGivesATokenThatPassesAuthorize()
        {
            var client = api.CreateClient();
            var wrong = await client.PostAsJsonAsync("api/Users/Login", new { UserName = "admin", Password = "otra" });
            Assert.Equal(HttpStatusCode.BadRequest, wrong.StatusCode);
            // The refusal body reports failure through isExitoso.
            Assert.False((await wrong.Json()).GetProperty("isExitoso").GetBoolean());

            Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("api/States")).StatusCode);

            var admin = await api.Login();
            var states = await admin.GetAsync("api/States");
            Assert.Equal(HttpStatusCode.OK, states.StatusCode);
            // The states come inside "data"; six of them are expected to exist.
            Assert.Equal(6, (await states.Json()).GetProperty("data").GetArrayLength());
        }
    }
}
