/*
 * User repository that adds lookups by user name as an entity or as a UserDTOView, a synchronous
 * boolean Login check, and a second update method.
 */
using WelveNo.Dtos;
using WelveNo.model;

namespace WelveNo.Repositorys.Interfaces
{
    public interface IUserRepository : IGenericRepository<User>
    {
        Task<UserDTOView> GetUserName(string user);
        bool Login(User user);
        Task<User> GetUser1(string user);
        Task<UserDTOView> GetUser2(string user);
        Task Update1(User user);
    }
}
