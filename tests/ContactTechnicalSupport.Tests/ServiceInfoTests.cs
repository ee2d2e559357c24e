/*
 * Checks ServiceInfo's working-hours arithmetic with one ServiceDetail at a time: a UTC moment
 * shifted by UtcOffset minutes must fall on a listed day between OpenTime and CloseTime to give
 * the minutes left, and otherwise gives 0.
 */
using System;
using System.Collections.Generic;
using IXVEVO.SupportAssistant.Engine.Contact;
using Xunit;

namespace ContactTechnicalSupport.Tests
{
    public class ServiceInfoTests
    {
        // 2026-12-14 is a Monday.
        private static DateTime Utc(int hour, int minute)
        {
            // Every moment falls on the same fixed Monday and is marked UTC, so only the time of
            // day varies.
            return new DateTime(2026, 12, 14, hour, minute, 0, DateTimeKind.Utc);
        }

        private static ServiceInfo Service(string days, string open, string close, int utcOffset)
        {
            return new ServiceInfo(new List<ServiceDetail>
            {
                new ServiceDetail { Days = days, OpenTime = open, CloseTime = close, UtcOffset = utcOffset }
            });
        }

        [Fact]
        public void AllDayServiceGivesAWholeDay()
        {
            // Only one minute of the day is left at 23:59, yet an all-day service is expected to
            // report the full 1440.
            Assert.Equal(1440, Service("", "00:00", "24:00", 0).GetRemainingOpenTime(0, Utc(23, 59)));
        }

        [Fact]
        public void OpenServiceGivesTheMinutesToClosingOnItsOwnClock()
        {
            // 15:30 UTC is 16:30 on a UTC+1 clock, 30 minutes before a 17:00 close.
            ServiceInfo service = Service("Monday,Tuesday", "08:00", "17:00", 60);
            Assert.Equal(30, service.GetRemainingOpenTime(0, Utc(15, 30)));
            // On the service's clock this is 17:30, already past closing.
            Assert.Equal(0, service.GetRemainingOpenTime(0, Utc(16, 30)));
        }

        [Fact]
        public void ClosedServiceGivesNone()
        {
            ServiceInfo service = Service("Monday", "08:00", "17:00", 0);
            Assert.Equal(0, service.GetRemainingOpenTime(0, Utc(7, 59)));
            // The closing minute itself counts as closed.
            Assert.Equal(0, service.GetRemainingOpenTime(0, Utc(17, 0)));
            // A day later is Tuesday, which Days does not list.
            Assert.Equal(0, service.GetRemainingOpenTime(0, Utc(12, 0).AddDays(1)));
            // A negative offset moves Monday 00:30 UTC back to Sunday.
            Assert.Equal(0, Service("Monday", "00:00", "24:00", -60).GetRemainingOpenTime(0, Utc(0, 30)));
        }

        [Fact]
        public void IsInsideWorkingHoursFollowsTheRemainingTime()
        {
            // IsInsideWorkingHours takes no moment, so both services here give the same answer at
            // any time of day.
            Assert.True(Service("", "00:00", "24:00", 0).IsInsideWorkingHours(0));
            Assert.False(Service("", "00:00", "00:00", 0).IsInsideWorkingHours(0));
        }
    }
}
