// EF Core database of the web API's orders.
using Microsoft.EntityFrameworkCore;

namespace Alrizo.Objects.Data.Core
{
    public class AlrizoContext : DbContext
    {
        public AlrizoContext(DbContextOptions<AlrizoContext> options) : base(options)
        {
        }

        public DbSet<Order> Orders { get; set; }
        public DbSet<OrderStatusChangeRequest> OrderStatusChangeRequests { get; set; }
        public DbSet<OrderStatusChangeResponse> OrderStatusChangeResponses { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<OrderStatusChangeRequest>().HasKey(r => new { r.AppKey, r.AppRef });
            modelBuilder.Entity<OrderStatusChangeResponse>().HasKey(r => new { r.AppKey, r.AppRef });
            modelBuilder.Entity<Order>().Ignore(o => o.Items);
        }
    }
}
