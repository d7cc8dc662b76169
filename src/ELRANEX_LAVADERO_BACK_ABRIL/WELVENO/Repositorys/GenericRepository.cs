/*
 * Provides create, read, update and delete operations for any entity class over InventoryContext.
 * Add, Delete and Update each save changes immediately instead of batching them. Delete reuses
 * GetById, which looks up the key with FindAsync.
 */
using Microsoft.EntityFrameworkCore;
using WelveNo.Repositorys.Interfaces;
using System.Linq.Expressions;

namespace WelveNo.Repositorys
{
    public class GenericRepository<TEntity> : IGenericRepository<TEntity> where TEntity : class
    {
        private InventoryContext _context;

        public GenericRepository(InventoryContext context)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
        }

        public virtual async Task Add(TEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }
            await _context.AddAsync(entity);
            await _context.SaveChangesAsync();
        }

        public async Task Delete(Guid Id)
        {
            // A missing Id raises InvalidOperationException instead of returning quietly.
            var entity = await GetById(Id) ?? throw new InvalidOperationException($"Entity with ID {Id} not found.");
            _context.Set<TEntity>().Remove(entity);
            await _context.SaveChangesAsync();
        }

        public virtual IEnumerable<TEntity> GetAll()
        {
            // Returns at most 200 rows, with no ordering applied.
            return _context.Set<TEntity>().Take(200).ToList();
        }

        public virtual async Task<TEntity?> GetById(Guid Id)
        {
            var x = await _context.Set<TEntity>().FindAsync(Id);
            return x;
        }

        public async Task<TEntity> Update(TEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // Marking the whole entry Modified makes the save write every mapped column, not only
            // the changed ones.
            _context.Entry(entity).State = EntityState.Modified;
            await _context.SaveChangesAsync();
            return entity;
        }
    }
}
