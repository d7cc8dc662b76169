/*
 * Client repository with no members of its own; its constructor only hands the context to
 * GenericRepository<Client>.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;

using Microsoft.EntityFrameworkCore;

using WelveNo.model;
using WelveNo.Repositorys.Interfaces;

namespace WelveNo.Repositorys
{
    public class ClientRepository : GenericRepository<Client>, IClientRepository
    {
        public ClientRepository (InventoryContext inventoryContext) : base(inventoryContext)
        {

        }


    }
}
