/*
 * Lists the Sucursal rows linked to one username through UserSucursales, as view DTOs. The
 * username is kept as state on the instance, so setUser or the write-only User property must run
 * before GetAll2. Without that, the filter uses the field's default of null.
 */
using AutoMapper;
using WelveNo.Dtos;
using Microsoft.EntityFrameworkCore;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace WelveNo.Repositorys
{
    public class SucursalRepository : GenericRepository<Sucursal>, ISucursalRepository
    {
        /// <summary>
        /// Shared by setUser, User and GetAll2, and kept between calls on the same instance.
        /// </summary>
        private string user;
        private readonly InventoryContext _context;
        public readonly IMapper _mapper;
        public SucursalRepository(InventoryContext inventoryContext, IMapper mapper) : base(inventoryContext) 
        {
            _context = inventoryContext;
            _mapper = mapper;
        }
        public IEnumerable<SucursalDTOView> GetAll2()
        {
            // An inner join: a Sucursal without a link for this user is left out, and one with two
            // link rows for the user appears twice.
            var query = (from e in _context.Sucursales
                         join u in _context.UserSucursales
                         on e.id equals u.FK_SucursalId
                         where u.FK_Username == user
                         select new SucursalDTOView
                         {
                             id = e.id,
                             name = e.name,
                             statu = e.statu,
                             DateCreation = e.DateCreation
                         }).ToList();
            
            return query;
        }

        public void setUser(string user)
        {
            this.user = user;
        }

        /// <summary>
        /// Same effect as setUser; there is no getter, so the field can only be read through
        /// GetAll2.
        /// </summary>
        public string User
        {
            set { user = value; }
            
        }
    }
}
