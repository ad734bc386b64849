using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Api.Controllers;
using Alrizo.Objects;
using Alrizo.Objects.Data.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Xunit;

namespace Alrizo.Tests.SqlServer
{
    public class ApiSqlServerTests
    {
        [Fact]
        public void ZamowieniaApiNaSqlServerzeLiczyIZmieniaStatus()
        {
            var opcje = new DbContextOptionsBuilder<AlrizoContext>().UseSqlServer(SerwerSql.Polaczenie(SerwerSql.NowaBaza("Api"))).Options;
            using (var kontekst = new AlrizoContext(opcje))
            {
                kontekst.Database.EnsureCreated();
                kontekst.Orders.AddRange(
                    new Order { Id = "A1", Status = OrderStatusType.Submitted, UpdatedAt = DateTime.UtcNow,
                        LineGroups = new List<LineGroup> { new LineGroup { LineItems = new List<LineItem> { new LineItem(), new LineItem() } } } },
                    new Order { Id = "A2", Status = OrderStatusType.InProgress, UpdatedAt = DateTime.UtcNow, FulfillmentType = OrderFulfillmentType.Pickup,
                        PickupInfo = new PickupInfo() });
                kontekst.SaveChanges();
            }
            using (var kontekst = new AlrizoContext(opcje))
            {
                var liczby = new OrdersController(kontekst, Options.Create(new UISettings())).GetCounts().Value;
                Assert.Equal(1, liczby.Pending);
                Assert.Equal(1, liczby.InProgress);
                Assert.Equal(2, new OrdersController(kontekst, Options.Create(new UISettings())).Get().Value.Orders.Single(o => o.Id == "A1").Items.Count);
            }
            using (var kontekst = new AlrizoContext(opcje))
            {
                new OrdersController(kontekst, Options.Create(new UISettings { TestMode = true })).Put("A2", new OrderStatusChangeRequest
                    { AppKey = "app", AppRef = "A2", Status = OrderStatusType.Confirmed, WaitTimeInMinutes = 15, Message = "ok" });
            }
            using (var kontekst = new AlrizoContext(opcje))
            {
                var zamowienie = new OrdersController(kontekst, Options.Create(new UISettings())).Get("A2").Value;
                Assert.Equal(OrderStatusType.Confirmed, zamowienie.Status);
                Assert.Equal("ok", zamowienie.StatusHistory.Single().Reason);
            }
        }
    }
}
