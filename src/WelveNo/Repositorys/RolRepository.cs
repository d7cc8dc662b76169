/*
 * Reads and edits the permission links of roles, on top of the generic repository's Rol
 * operations, through the shared InventoryContext. GetId flattens one role's RolesPermissions into
 * view DTOs that carry the permission name. addPermission and PermissionRolDelete each save
 * straight away, and GetPermissionsRol finds a single link by its key.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using WelveNo.Dtos.Rol;
using System.Threading.Tasks;
using WelveNo.model;
using WelveNo.Repositorys.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System;

namespace WelveNo.Repositorys
{
    public class RolRepository : GenericRepository<Rol>, IRolRepository
    {
        private readonly InventoryContext _context;
        private readonly IMapper _mapper;
        public RolRepository(InventoryContext inventoryContext, IMapper mapper) : base(inventoryContext)
        {
            _context = inventoryContext;
            _mapper = mapper;
        }

        public async Task<object> GetId(Guid Id)
        {

               // Filters roles by key before flattening their links, so an unknown Id yields an
               // empty list rather than null; active is set to true on every row whatever is
               // stored.
               var data = await _context.Roles.Include(r => r.RolesPermissions).Where(x => x.id == Id).SelectMany(r => r.RolesPermissions).Select(rp => new RolPermissionDTOView
               {
                   id = rp.id,
                   FK_PermissionId = rp.FK_PermissionId,
                   FK_RoleId = rp.id,
                   namePermission = rp.Permissions.name,
                   active = true
               }).ToListAsync(); 
            
            return data;
        } 

        public async Task addPermission(RolesPermissions rolPer)
        {
            // SaveChangesAsync writes every pending change tracked by this context, not only this
            // new link.
            _context.RolesPermissions.Add(rolPer);
            await _context.SaveChangesAsync();
        }

        public async Task PermissionRolDelete(RolesPermissions rolesPermissions)
        {
            _context.RolesPermissions.Remove(rolesPermissions);
            await _context.SaveChangesAsync();
        }

        public async Task<RolesPermissions> GetPermissionsRol(Guid id)
        {
            // Find returns an already tracked entity without a query, otherwise it reads the
            // database; it gives null when no link has this key.
            return _context.RolesPermissions.Find(id);
        }
    }
}
