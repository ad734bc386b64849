// Services and pipeline of the web API host.
using Alrizo.Objects;
using Alrizo.Objects.Data.Core;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Alrizo.Api
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        public void ConfigureServices(IServiceCollection services)
        {
            services.AddDbContext<AlrizoContext>(o => o.UseSqlServer(Configuration.GetConnectionString("Alrizo")));
            services.Configure<UISettings>(Configuration.GetSection("UISettings"));
            services.AddMvcCore().AddJsonFormatters().SetCompatibilityVersion(CompatibilityVersion.Version_2_1);
        }

        public void Configure(IApplicationBuilder app)
        {
            // the orders' tables, which EF Core makes in a database that has no tables yet
            using (var scope = app.ApplicationServices.CreateScope())
            {
                scope.ServiceProvider.GetRequiredService<AlrizoContext>().Database.EnsureCreated();
            }
            app.UseMvc();
        }
    }
}
