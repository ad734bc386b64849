// Answers of the web API's orders controller.
using System.Collections.Generic;

namespace Alrizo.Objects
{
    public class OrdersState
    {
        public List<Order> Orders { get; set; }
        public List<OrderStatusChangeRequest> StatusChangeRequests { get; set; }
        public List<OrderStatusChangeResponse> StatusChangeResponses { get; set; }
    }

    public class OrderCounts
    {
        public int Pending { get; set; }
        public int InProgress { get; set; }
    }
}
