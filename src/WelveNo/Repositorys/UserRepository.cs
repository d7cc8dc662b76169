/*
 * Looks up, checks, updates and creates User rows. Username lookups come in two forms: load the
 * entity and map it with AutoMapper, or project to UserDTOView inside the query with ProjectTo.
 * Login answers with a boolean query. Add writes a user together with its UserSucursals links in a
 * single transaction.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Microsoft.EntityFrameworkCore;
using WelveNo.Dtos;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace WelveNo.Repositorys
{
    public class UserRepository : GenericRepository<User>, IUserRepository
    {
        private readonly InventoryContext _Context;
        public readonly IMapper _mapper;
        public UserRepository(InventoryContext sportsContext, IMapper mapper) : base(sportsContext)
        {
            _mapper = mapper;
            _Context = sportsContext;
        }

        public async Task<UserDTOView> GetUser(string user)
        {
            // Loads the full entity first, so the mapping to UserDTOView runs in memory.
            var data = await _Context.users.Where(x => x.UserName == user).FirstOrDefaultAsync();

           var da =_mapper.Map<UserDTOView>(data);

            return da;
        }

        public async Task<UserDTOView> GetUserName(string user)
        {
            // ProjectTo turns the mapping into the SQL select, and the Where then filters on the
            // DTO's UserName; the result is null when no user matches.
            var users = await _Context.users.ProjectTo<UserDTOView>(_mapper.ConfigurationProvider).Where(x => x.UserName == user).FirstOrDefaultAsync();
            return users;
        }

        public bool Login(User user)
        {
            // True only when a row matches both name and password and has Statu set. An inactive
            // user gets the same false as a wrong password.
            return _Context.users.Any(x => x.UserName == user.UserName && x.Password == user.Password && x.Statu == true); ;
        }

        public async Task<User> GetUser1(string user)
        {
            var data = await _Context.users.Where(x => x.UserName == user).FirstOrDefaultAsync();

            return data;
        }

        public async Task<UserDTOView> GetUser2(string user)
        {
            var users = await _Context.users.ProjectTo<UserDTOView>(_mapper.ConfigurationProvider).Where(x => x.UserName == user).FirstOrDefaultAsync();

            return users;
        }

        public async Task Update1(User user)
        {
            // Setting the state attaches the entity if it is not tracked and marks every column
            // for update, not just the changed ones.
            _Context.Entry(user).State = EntityState.Modified;
            await _Context.SaveChangesAsync();
        }

        public async Task Add(User user)
        {
            // Groups the user insert and all link inserts, so a failure in any of them leaves none
            // of them saved.
            var transaction = _Context.Database.BeginTransaction();

            try
            {

                _Context.users.Add(user);

                // user.UserSucursals must not be null, or the loop throws before anything is
                // saved; each link gets the new user's name as its foreign key.
                foreach (var d in user.UserSucursals)
                {
                    d.FK_SucursalId = d.FK_SucursalId;
                    d.FK_Username = user.UserName;
                    _Context.UserSucursales.Add(d);
                }
                await _Context.SaveChangesAsync();
                transaction.Commit();
            }
            catch (Exception e)
            {
                // Undoes the partial work before the error goes back to the caller.
                transaction.Rollback();

                throw e;

            }
        }


    }
}
