// Parts of an Order that the web API loads with it (Include in OrdersController): one table each.
using System;
using System.Collections.Generic;

namespace Alrizo.Objects
{
    public class OrderSettings
    {
        public int Id { get; set; }
    }

    public class Surcharge
    {
        public int Id { get; set; }
    }

    public class Tax
    {
        public int Id { get; set; }
    }

    public class Tip
    {
        public int Id { get; set; }
    }

    public class Payment
    {
        public int Id { get; set; }
    }

    public class Coupon
    {
        public int Id { get; set; }
    }

    public class LineGroup
    {
        public int Id { get; set; }
        public List<LineItem> LineItems { get; set; }
    }

    public class LineItem
    {
        public int Id { get; set; }
        public List<LineModifier> LineModifiers { get; set; }
    }

    public class LineModifier
    {
        public int Id { get; set; }
    }

    public class ContactInfo
    {
        public int Id { get; set; }
    }

    public class Address
    {
        public int Id { get; set; }
    }

    public class PickupInfo
    {
        public int Id { get; set; }
        public DateTime? EstimatedAt { get; set; }
        public ContactInfo ContactInfo { get; set; }
    }

    public class DineInInfo
    {
        public int Id { get; set; }
        public DateTime? EstimatedAt { get; set; }
        public ContactInfo ContactInfo { get; set; }
    }

    public class DeliveryInfo
    {
        public int Id { get; set; }
        public DateTime? EstimatedAt { get; set; }
        public ContactInfo ContactInfo { get; set; }
        public Address Address { get; set; }
    }
}
