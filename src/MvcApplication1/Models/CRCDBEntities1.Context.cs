/*
 * Entity Framework context for the Content table, built from the connection string named
 * CRCDBEntities1.
 */
namespace MvcApplication1.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public class CRCDBEntities1 : DbContext
    {
        public CRCDBEntities1()
            : base("name=CRCDBEntities1")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here stops Code First from building the model, so the mapping must come
            // from that connection string.
            throw new UnintentionalCodeFirstException();
        }
        
        public DbSet<Content> Contents { get; set; }
    }
}
