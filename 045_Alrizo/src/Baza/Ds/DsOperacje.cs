using System;
using System.Data;

namespace Alrizo.Baza.Ds
{
    /// <summary>
    /// Typed data set of the operations list of orders (form Operacje): one table Operacje with a
    /// row per operation of a production sub-order (order and full numbers, sub-order, product,
    /// operation, Tpz, total Tj, operation type).
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.ToolboxItem(true)]
    public class DsOperacje : DataSet
    {
        public DsOperacje()
        {
            DataSetName = "DsOperacje";
            Operacje = new OperacjeDataTable();
            Tables.Add(Operacje);
        }

        protected DsOperacje(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            Operacje = (OperacjeDataTable)Tables["Operacje"];
        }

        public OperacjeDataTable Operacje { get; private set; }

        public class OperacjeDataTable : TypedTableBase<OperacjeRow>
        {
            public OperacjeDataTable()
            {
                TableName = "Operacje";
                Columns.Add("Nr zlecenia", typeof(string));
                Columns.Add("Nr pełny", typeof(string));
                Columns.Add("Podzlecenie", typeof(string));
                Columns.Add("Kod produktu", typeof(string));
                Columns.Add("Nazwa produktu", typeof(string));
                Columns.Add("Kod operacji", typeof(string));
                Columns.Add("Nazwa operacji", typeof(string));
                Columns.Add("Tpz", typeof(decimal));
                Columns.Add("Tj", typeof(decimal));
                Columns.Add("Typ", typeof(string));
            }

            public OperacjeRow NewOperacjeRow() { return (OperacjeRow)NewRow(); }

            public void AddOperacjeRow(OperacjeRow row) { Rows.Add(row); }

            public OperacjeRow this[int index] { get { return (OperacjeRow)Rows[index]; } }

            protected override Type GetRowType() { return typeof(OperacjeRow); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OperacjeRow(builder); }
        }

        public class OperacjeRow : DataRow
        {
            internal OperacjeRow(DataRowBuilder rb) : base(rb) { }

            public string Nr_zlecenia { get { return (string)this["Nr zlecenia"]; } set { this["Nr zlecenia"] = value; } }
            public string Nr_pełny { get { return (string)this["Nr pełny"]; } set { this["Nr pełny"] = value; } }
            public string Podzlecenie { get { return (string)this["Podzlecenie"]; } set { this["Podzlecenie"] = value; } }
            public string Kod_produktu { get { return (string)this["Kod produktu"]; } set { this["Kod produktu"] = value; } }
            public string Nazwa_produktu { get { return (string)this["Nazwa produktu"]; } set { this["Nazwa produktu"] = value; } }
            public string Kod_operacji { get { return (string)this["Kod operacji"]; } set { this["Kod operacji"] = value; } }
            public string Nazwa_operacji { get { return (string)this["Nazwa operacji"]; } set { this["Nazwa operacji"] = value; } }
            public decimal Tpz { get { return (decimal)this["Tpz"]; } set { this["Tpz"] = value; } }
            public decimal Tj { get { return (decimal)this["Tj"]; } set { this["Tj"] = value; } }
            public string Typ { get { return this.IsNull("Typ") ? "" : (string)this["Typ"]; } set { this["Typ"] = value; } }
        }
    }
}
