using System;
using System.Linq;
using Alrizo.Core.CustomFilterOperators;
using Alrizo.Core.Enums;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Xunit;

namespace Alrizo.Tests.Xpo
{
    /// <summary>A persistent class of the test: an event with a date.</summary>
    public class ZdarzenieTestowe : XPObject
    {
        public ZdarzenieTestowe(Session session) : base(session) { }
        public string Nazwa { get; set; }
        public DateTime? Data { get; set; }
    }

    // One class: the custom function registry is global, so these tests must not run side by side.
    public class GetWeekNumberOperatorTests : IDisposable
    {
        readonly UnitOfWork uow = new UnitOfWork(new SimpleDataLayer(new InMemoryDataStore()));

        public GetWeekNumberOperatorTests()
        {
            // 1 Jan 2023 is a Sunday.
            foreach (var (nazwa, data) in new[] { ("niedziela", new DateTime(2023, 1, 1)), ("poniedzialek", new DateTime(2023, 1, 2, 15, 30, 0)), ("nastepny", new DateTime(2023, 1, 9)) })
                new ZdarzenieTestowe(uow) { Nazwa = nazwa, Data = data };
            new ZdarzenieTestowe(uow) { Nazwa = "bez daty" };
            uow.CommitChanges();
        }

        public void Dispose()
        {
            CriteriaOperator.UnregisterCustomFunction(GetWeekNumberOperator.NAME);
            uow.Dispose();
        }

        string[] Wybrane(string kryterium)
        {
            using (var sesja = new Session(uow.DataLayer))
                return new XPCollection<ZdarzenieTestowe>(sesja, CriteriaOperator.Parse(kryterium)).Select(z => z.Nazwa).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void IsoWeekInCriterionPicksObjectsOfThatWeek()
        {
            CriteriaOperator.RegisterCustomFunction(new GetWeekNumberOperator(WeekCallendarType.isowk));

            // The Sunday before the first full week still belongs to the last week of 2022.
            Assert.Equal(new[] { "poniedzialek" }, Wybrane("GetWeekNumber([Data]) = 1"));
            Assert.Equal(new[] { "niedziela" }, Wybrane("GetWeekNumber([Data]) > 50"));
        }

        [Fact]
        public void WkWeekCountsTheWeekOfJanuaryFirstAsWeekOne()
        {
            CriteriaOperator.RegisterCustomFunction(new GetWeekNumberOperator(WeekCallendarType.wk));

            Assert.Equal(new[] { "niedziela" }, Wybrane("GetWeekNumber([Data]) = 1"));
            Assert.Equal(new[] { "poniedzialek" }, Wybrane("GetWeekNumber([Data]) = 2"));
        }

        [Fact]
        public void IsoWeekFollowsTheFirstFourDayRuleAtTheTurnOfTheYear()
        {
            var op = new GetWeekNumberOperator(WeekCallendarType.isowk);

            // 1 Jan 2020 is a Wednesday, so its week is week 1; so is Monday 30 Dec 2019.
            Assert.Equal(1, op.Evaluate(new DateTime(2020, 1, 1)));
            Assert.Equal(1, op.Evaluate(new DateTime(2019, 12, 30)));
        }

        [Fact]
        public void MissingDateGivesNoWeek()
        {
            var op = new GetWeekNumberOperator(WeekCallendarType.isowk);

            Assert.Null(op.Evaluate(new object[] { null }));
            Assert.Null(op.Evaluate());
        }

        [Fact]
        public void FormatWritesDatepartForSqlServerOnly()
        {
            var op = new GetWeekNumberOperator(WeekCallendarType.isowk);

            Assert.Equal("DATEPART( isowk, [DataPrzyjecia])", op.Format(typeof(MSSqlConnectionProvider), "[DataPrzyjecia]"));
            Assert.Throws<NotSupportedException>(() => op.Format(typeof(InMemoryDataStore), "[Data]"));
        }

        [Fact]
        public void LinqCallsTheOperatorThroughItsMethod()
        {
            var op = new GetWeekNumberOperator(WeekCallendarType.isowk);

            Assert.Equal(nameof(GetWeekNumberOperator.GetWeekNumber), op.GetMethodInfo().Name);
            Assert.Equal(typeof(int), op.ResultType(typeof(DateTime)));
        }
    }
}
