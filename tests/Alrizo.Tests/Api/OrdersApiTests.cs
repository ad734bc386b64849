using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Api.Controllers;
using Alrizo.Objects;
using Alrizo.Objects.Data.Core;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Xunit;

namespace Alrizo.Tests.Api
{
    public class OrdersApiTests : IDisposable
    {
        private readonly SqliteConnection _connection;

        public OrdersApiTests()
        {
            _connection = new SqliteConnection("DataSource=:memory:");
            _connection.Open();
            using (var context = NewContext())
            {
                context.Database.EnsureCreated();
                context.Orders.AddRange(
                    new Order { Id = "A1", Status = OrderStatusType.Submitted, UpdatedAt = DateTime.UtcNow,
                        LineGroups = new List<LineGroup> { new LineGroup { LineItems = new List<LineItem> { new LineItem(), new LineItem() } } } },
                    new Order { Id = "A2", Status = OrderStatusType.InProgress, UpdatedAt = DateTime.UtcNow, FulfillmentType = OrderFulfillmentType.Pickup,
                        PickupInfo = new PickupInfo() },
                    new Order { Id = "A3", Status = OrderStatusType.Completed, UpdatedAt = DateTime.UtcNow.AddDays(-3) });
                context.SaveChanges();
            }
        }

        public void Dispose() => _connection.Dispose();

        private AlrizoContext NewContext() =>
            new AlrizoContext(new DbContextOptionsBuilder<AlrizoContext>().UseSqlite(_connection).Options);

        private static OrdersController Controller(AlrizoContext context, bool testMode) =>
            new OrdersController(context, Options.Create(new UISettings { TestMode = testMode }));

        [Fact]
        public void GetListsOpenOrdersWithTheirItems()
        {
            using (var context = NewContext())
            {
                var state = Controller(context, false).Get().Value;

                Assert.Equal(new[] { "A1", "A2" }, state.Orders.Select(o => o.Id).OrderBy(i => i));
                Assert.Equal(2, state.Orders.Single(o => o.Id == "A1").Items.Count);
                Assert.Equal(DateTimeKind.Utc, state.Orders[0].UpdatedAt.Kind);
            }
        }

        [Fact]
        public void GetByUnknownIdIsRefused()
        {
            using (var context = NewContext())
            {
                Assert.IsType<BadRequestResult>(Controller(context, false).Get("X9").Result);
            }
        }

        [Fact]
        public void CountsPendingAndInProgressOrders()
        {
            using (var context = NewContext())
            {
                var counts = Controller(context, false).GetCounts().Value;

                Assert.Equal(1, counts.Pending);
                Assert.Equal(1, counts.InProgress);
            }
        }

        [Fact]
        public void StatusRequestInTestModeChangesTheOrder()
        {
            using (var context = NewContext())
            {
                var result = Controller(context, true).Put("A2", new OrderStatusChangeRequest
                    { AppKey = "app", AppRef = "A2", Status = OrderStatusType.Confirmed, WaitTimeInMinutes = 15, Message = "ok" });
                Assert.IsType<NoContentResult>(result);
            }
            using (var context = NewContext())
            {
                var order = Controller(context, false).Get("A2").Value;

                Assert.Equal(OrderStatusType.Confirmed, order.Status);
                Assert.Equal("ok", order.StatusHistory.Single().Reason);
                Assert.True(order.PickupInfo.EstimatedAt > DateTime.UtcNow.AddMinutes(10));
            }
        }

        [Fact]
        public void StatusRequestIsStoredAndASecondOneWaitsForTheAnswer()
        {
            var request = new OrderStatusChangeRequest { AppKey = "app", AppRef = "A1", Status = OrderStatusType.Received };
            using (var context = NewContext())
            {
                Assert.IsType<NoContentResult>(Controller(context, false).Put("A1", request));
            }
            using (var context = NewContext())
            {
                Assert.IsType<BadRequestResult>(Controller(context, false).Put("A1", request));

                var state = Controller(context, false).Get().Value;
                Assert.Equal(OrderStatusType.Received, state.StatusChangeRequests.Single().Status);
                Assert.Equal(OrderStatusType.Submitted, state.Orders.Single(o => o.Id == "A1").Status);
            }
        }

        [Fact]
        public void RequestThatTheOrderHasReachedIsCleanedAway()
        {
            using (var context = NewContext())
            {
                Controller(context, false).Put("A1", new OrderStatusChangeRequest { AppKey = "app", AppRef = "A1", Status = OrderStatusType.Confirmed });
                context.Orders.Find("A1").Status = OrderStatusType.Confirmed;
                context.SaveChanges();
            }
            using (var context = NewContext())
            {
                Assert.Empty(Controller(context, false).Get().Value.StatusChangeRequests);
            }
        }
    }
}
