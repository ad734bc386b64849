using System;
using DevExpress.Xpo;

namespace Alrizo.Baza
{
    /// <summary>
    /// An XPO collection of one persistent class that loads nothing from the database: it holds
    /// only the objects added to it (orders picked for a printout, work reports being entered).
    /// </summary>
    public class XPEmptyCollection : XPCollection
    {
        public XPEmptyCollection(Type objType) : this(Session.DefaultSession, objType)
        {
        }

        public XPEmptyCollection(Session session, Type objType) : base(session, objType, false)
        {
        }
    }
}
