using System;
using System.Linq;
using Scheduler.Api.Models;
using Scheduler.Client.Models;
using Scheduler.Core.Services;
using Xunit;

namespace Alrizo.Tests.Foundation
{
    public class SchedulerTests
    {
        private static readonly DateTime Day = new DateTime(2024, 3, 4);

        private static ScheduleDTO OneResource(TimeSpan freeTime, params int[] operationIds)
        {
            var dto = new ScheduleDTO();
            var resource = new ResourceDTO { Id = 1, Name = "M1" };
            resource.FreeIntervals.Add(new IntervalDTO { Start = Day.AddHours(8), End = Day.AddHours(8).Add(freeTime) });
            dto.Resources.Add(resource);
            foreach (var id in operationIds)
            {
                var operation = new OperationDTO { Id = id, SingleOperationTime = TimeSpan.FromHours(2), SingleUnitAmount = 1, Amount = 1 };
                operation.AvailableResources.Add(new OperationResourceDTO { ResourceId = 1, OperationId = id });
                var task = new TaskDTO { Description = "task " + id };
                task.OperationsForTask.Add(operation);
                dto.Tasks.Add(task);
            }
            return dto;
        }

        [Fact]
        public void TwoTasksOnOneResourceDoNotOverlap()
        {
            var service = new ScheduleService();
            var schedule = service.LoadOldSchedule(OneResource(TimeSpan.FromHours(8), 1, 2));
            service.CalculateSchedule(schedule);
            var result = service.GetScheduleResult(schedule);

            var intervals = result.Tasks.SelectMany(t => t.OperationsForTask).SelectMany(o => o.Assignments)
                .Select(a => a.Interval).OrderBy(i => i.Start).ToList();
            Assert.Equal(2, intervals.Count);
            Assert.All(result.Tasks, t => Assert.True(t.FullyAssigned && t.CalculatedStartTime.HasValue));
            Assert.All(intervals, i => Assert.Equal(TimeSpan.FromHours(2), i.End - i.Start));
            Assert.True(intervals[0].End <= intervals[1].Start);
            Assert.True(intervals[0].Start >= Day.AddHours(8) && intervals[1].End <= Day.AddHours(16));
        }

        [Fact]
        public void OperationThatDoesNotFitTheFreeTimeStaysUnassigned()
        {
            var service = new ScheduleService();
            var schedule = service.LoadOldSchedule(OneResource(TimeSpan.FromHours(3), 1, 2));
            service.CalculateSchedule(schedule);

            var failed = Assert.Single(schedule.CalculatedOperationsWithErrors);
            Assert.Equal(Scheduler.Core.Models.Enums.ErrorTypeForOperationScheduling.CouldNotFindFreeInterval, failed.ErrorType);
            Assert.Single(schedule.CalculatedOperationsAssigments);
            Assert.Single(schedule.Tasks, t => !t.FullyAssigned);
        }
    }
}
