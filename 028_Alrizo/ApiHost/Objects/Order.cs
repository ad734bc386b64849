// Orders served by the web API (Alrizo.Api.Controllers.OrdersController), stored through AlrizoContext.
using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Objects.Data.Core;

namespace Alrizo.Objects
{
    public enum OrderStatusType
    {
        Unknown,
        Submitted,
        Received,
        Confirmed,
        InProgress,
        Ready,
        OutForDelivery,
        Delayed,
        Completed,
        Rejected
    }

    public enum OrderFulfillmentType
    {
        Pickup,
        DineIn,
        Delivery
    }

    public class Order
    {
        public string Id { get; set; }
        public OrderStatusType Status { get; set; }
        public OrderFulfillmentType FulfillmentType { get; set; }
        public DateTime UpdatedAt { get; set; }

        public OrderSettings Settings { get; set; }
        public List<OrderStatusHistoryItem> StatusHistory { get; set; }
        public List<Surcharge> Surcharges { get; set; }
        public List<Tax> Taxes { get; set; }
        public List<Tip> Tips { get; set; }
        public List<Payment> Payments { get; set; }
        public List<Coupon> Coupons { get; set; }
        public List<LineGroup> LineGroups { get; set; }
        public PickupInfo PickupInfo { get; set; }
        public DineInInfo DineInInfo { get; set; }
        public DeliveryInfo DeliveryInfo { get; set; }

        /// <summary>All line items of the order (of every line group), filled by GetItems.</summary>
        public List<LineItem> Items { get; set; }

        /// <summary>Loads the line groups with their items where the query left them out and lists all items in Items.</summary>
        public void GetItems(AlrizoContext context)
        {
            var groups = context.Entry(this).Collection(o => o.LineGroups);
            if (!groups.IsLoaded)
            {
                groups.Load();
            }
            foreach (var group in LineGroups ?? new List<LineGroup>())
            {
                var lineItems = context.Entry(group).Collection(g => g.LineItems);
                if (!lineItems.IsLoaded)
                {
                    lineItems.Load();
                }
            }
            Items = (LineGroups ?? new List<LineGroup>()).SelectMany(g => g.LineItems ?? new List<LineItem>()).ToList();
        }

        /// <summary>Removes the status change requests of this order (AppRef = order id) that its status has already reached, with their responses.</summary>
        public void CleanRequest(AlrizoContext context)
        {
            var done = context.OrderStatusChangeRequests.Where(r => r.AppRef == Id && r.Status == Status).ToList();
            if (done.Count == 0)
            {
                return;
            }
            foreach (var request in done)
            {
                var response = context.OrderStatusChangeResponses.FirstOrDefault(r => r.AppKey == request.AppKey && r.AppRef == request.AppRef);
                if (response != null)
                {
                    context.OrderStatusChangeResponses.Remove(response);
                }
                context.OrderStatusChangeRequests.Remove(request);
            }
            context.SaveChanges();
        }

        /// <summary>Marks the times read from the database (which keeps no kind) as UTC.</summary>
        public void FixUTC()
        {
            UpdatedAt = DateTime.SpecifyKind(UpdatedAt, DateTimeKind.Utc);
            foreach (var item in StatusHistory ?? new List<OrderStatusHistoryItem>())
            {
                item.CreatedAt = DateTime.SpecifyKind(item.CreatedAt, DateTimeKind.Utc);
            }
            if (PickupInfo?.EstimatedAt != null)
            {
                PickupInfo.EstimatedAt = DateTime.SpecifyKind(PickupInfo.EstimatedAt.Value, DateTimeKind.Utc);
            }
            if (DineInInfo?.EstimatedAt != null)
            {
                DineInInfo.EstimatedAt = DateTime.SpecifyKind(DineInInfo.EstimatedAt.Value, DateTimeKind.Utc);
            }
            if (DeliveryInfo?.EstimatedAt != null)
            {
                DeliveryInfo.EstimatedAt = DateTime.SpecifyKind(DeliveryInfo.EstimatedAt.Value, DateTimeKind.Utc);
            }
        }
    }
}
