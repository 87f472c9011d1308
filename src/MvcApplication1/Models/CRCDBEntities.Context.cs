namespace MvcApplication1.Models
{
    using System.Data.Entity;

    public class CRCDBEntities : DbContext
    {
        public CRCDBEntities()
            : base("name=CRCDBEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<User>().HasRequired(x => x.Role).WithMany(x => x.Users).HasForeignKey(x => x.RID);
        }

        public DbSet<User> Users { get; set; }
        public DbSet<Role> Roles { get; set; }
    }
}
