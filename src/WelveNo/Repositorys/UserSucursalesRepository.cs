/*
 * Lists the UserSucursales links of one username as view DTOs. AutoMapper builds the projection
 * into the query itself, so only the mapped columns are read.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Microsoft.EntityFrameworkCore;
using WelveNo.Dtos;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace WelveNo.Repositorys
{
    public class UserSucursalesRepository : GenericRepository<UserSucursales>, IUserSucursalesRepository
    {
        private readonly InventoryContext _context;
        public readonly IMapper _mapper;
        public UserSucursalesRepository(InventoryContext inventoryContext, IMapper mapper) : base(inventoryContext)
        {
            _context = inventoryContext;
            _mapper = mapper;
        }

        public List<UserSucursalesDTOView> GetAll2(string user)
        {
            // The filter is applied to the projected FK_Username; an unknown or null user gives an
            // empty list.
            return _context.UserSucursales.ProjectTo<UserSucursalesDTOView>(_mapper.ConfigurationProvider).Where(x => x.FK_Username == user).ToList();
        }
    }
}
