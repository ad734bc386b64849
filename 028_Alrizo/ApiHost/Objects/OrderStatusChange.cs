// Status changes of orders asked for through the web API (PUT api/orders/statusrequest/{id}), their answers and the order's history.
using System;

namespace Alrizo.Objects
{
    public enum OrderStatusChangeRequestSource
    {
        PointOfSale
    }

    public class OrderStatusChangeRequest
    {
        public string AppKey { get; set; }
        public string AppRef { get; set; }
        public OrderStatusType Status { get; set; }
        public string Message { get; set; }
        public int WaitTimeInMinutes { get; set; }
        public string PosUserId { get; set; }
        public string PosUserName { get; set; }
        public bool RequestSent { get; set; }
    }

    public class OrderStatusChangeResponse
    {
        public string AppKey { get; set; }
        public string AppRef { get; set; }
    }

    public class OrderStatusHistoryItem
    {
        public int Id { get; set; }
        public OrderStatusType Status { get; set; }
        public DateTime CreatedAt { get; set; }
        public string Reason { get; set; }
        public string PosUserId { get; set; }
        public string PosUserName { get; set; }
        public OrderStatusChangeRequestSource Source { get; set; }
    }
}
