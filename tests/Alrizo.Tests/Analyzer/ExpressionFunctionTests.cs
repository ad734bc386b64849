using System;
using System.Collections.Generic;
using System.Data;
using Alrizo.Task.Analyzer;
using Xunit;

namespace Alrizo.Tests.Analyzer
{
    public class ExpressionFunctionTests
    {
        [Fact]
        public void TableAggregateSumsTheExpressionOverTheRowsThatPassTheFilter()
        {
            var parts = new DataTable("Parts");
            parts.Columns.Add("Qty", typeof(int));
            parts.Columns.Add("Price", typeof(int));
            parts.Rows.Add(2, 3);
            parts.Rows.Add(5, 4);
            parts.Rows.Add(7, 10);
            var expression = new Expression("Total") { Text = "Sum(parts, a.Qty > 2, \"a.Qty * a.Price\")" };

            var result = expression.Eval(new Dictionary<string, object> { ["parts"] = parts });

            Assert.Equal(90.0, Convert.ToDouble(result.Value));
        }

        [Fact]
        public void SelectTableKeepsEachValueInItsColumnWhateverTheOrderOfTheNames()
        {
            var parts = new DataTable("Parts");
            parts.Columns.Add("Qty", typeof(int));
            parts.Columns.Add("Price", typeof(int));
            parts.Rows.Add(2, 30);
            var expression = new Expression("Selected") { Text = "SelectTable(parts, Qty > 0, \"Price\", \"Qty\")" };

            var table = (DataTable)expression.Eval(new Dictionary<string, object> { ["parts"] = parts }).Value;

            Assert.Equal(2, table.Rows[0]["Qty"]);
            Assert.Equal(30, table.Rows[0]["Price"]);
        }
    }
}
