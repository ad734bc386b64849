using System;
using System.Linq;
using Alrizo.TorraTec.Design.Statistics;
using Alrizo.TorraTec.Simulation;
using Xunit;

namespace Alrizo.Tests.TorraTecDesign
{
    public class StatExpressionHelperTests
    {
        [Fact]
        public void ColumnExpressionOfAStatisticIsWrappedInTheRowMethodOfTheProject()
        {
            var project = new DesignProject(new MetaService().Own(typeof(ILot), "MyLot"));
            var columns = new[] { Tuple.Create("Qty", "System.Int32"), Tuple.Create("Yield", "System.Double") };

            var code = StatExpressionHelper.GetHeaderCode(project, "LotStat", StatExpressionHelper.GetMoveVars(project), "ISimEntity entity")
                + StatExpressionHelper.GetColumnsCode(project, columns, "Yield", "Yield", "System.Double")
                + "Qty * 0.5"
                + StatExpressionHelper.GetFooterCode(project);

            Assert.Contains("using Fab.DataModel;", code);
            Assert.Contains("namespace Fab {", code);
            Assert.Contains("public void fGetRow(StatSheet<Fab.DataModel.LotStat> sheet, ISimEntity entity) {", code);
            Assert.Contains("Fab.DataModel.MyLot lot = (Fab.DataModel.MyLot) hb.Sample;", code);
            Assert.Contains("int Qty;", code);
            Assert.DoesNotContain("double Yield;", code);
            Assert.Contains("double Yield = " + Environment.NewLine + "Qty * 0.5;}}}", code);
            // The footer closes what the header leaves open.
            Assert.Equal(code.Count(c => c == '{'), code.Count(c => c == '}'));
        }

        [Fact]
        public void WithoutAnOwnLotClassTheLotIsTheLibraryInterface()
        {
            var project = new DesignProject(new MetaService());

            var vars = StatExpressionHelper.GetEqpVars(project);

            Assert.Contains("ILot lot = (ILot) hb.Sample;", vars);
            Assert.Contains("AoEquipment eqp ;", vars);
        }
    }
}
