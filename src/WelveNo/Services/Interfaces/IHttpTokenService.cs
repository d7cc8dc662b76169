/*
 * Supplies callers with a user name string and a list of branch Guids.
 */
namespace WelveNo.Services.Interfaces
{
    public interface IHttpTokenService
    {
        List<Guid> ObtenerSucursalesUsuario();
        string ObtenerUsuario();
    }
}
