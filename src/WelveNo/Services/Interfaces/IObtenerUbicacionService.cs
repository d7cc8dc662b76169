/*
 * Asynchronously maps an IP address string to a DatosIPDTO.
 */
using WelveNo.Dtos.City;

namespace WelveNo.Services.Interfaces
{
    public interface IObtenerUbicacionService
    {
        Task<DatosIPDTO> GetUbicacion(string ip);
    }
}
