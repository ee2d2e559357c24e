/*
 * Gives index-based access to the selected option's services. The list is kept by reference, and
 * an index out of range throws. The working-hours methods read each service's schedule on its own
 * clock, UTC plus UtcOffset, against the current UTC time or a time the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXVEVO.SupportAssistant.Engine.Contact
{
    /// <summary>
    /// The services of the selected contact option, read by index.
    /// </summary>
    public class ServiceInfo
    {
        private List<ServiceDetail> _services;

        public ServiceInfo(List<ServiceDetail> services)
        {
            _services = services;
        }

        public string GetFee(int index)
        {
            return _services[index].Fee;
        }

        public string GetPhoneNumber(int index)
        {
            return _services[index].PhoneNumber;
        }

        public string GetWorkingHours(int index)
        {
            return _services[index].WorkingHours;
        }

        public string GetServiceUrl(int index)
        {
            return _services[index].ServiceUrl;
        }

        public string GetChannelName(int index)
        {
            return _services[index].ChannelName;
        }

        public string GetCompanyID(int index)
        {
            return _services[index].CompanyID;
        }

        public bool IsInsideWorkingHours(int index)
        {
            // Open means at least one minute is left, so an all-day service on an open day is
            // always inside.
            return GetRemainingOpenTime(index) > 0;
        }

        public int GetRemainingOpenTime(int index)
        {
            return GetRemainingOpenTime(index, DateTime.UtcNow);
        }

        /// <summary>
        /// Minutes on the service's clock: 1440 for an all-day service on an open day; while open,
        /// the minutes left until CloseTime, a part minute counted whole; otherwise 0.
        /// </summary>
        public int GetRemainingOpenTime(int index, DateTime utcNow)
        {
            ServiceDetail service = _services[index];
            // An offset of 120 turns 10:30 UTC into 12:30 on the service's clock, and the day is
            // taken from that shifted time.
            DateTime serviceTime = utcNow.AddMinutes(service.UtcOffset);

            // Day names are trimmed and compared case-sensitively with DayOfWeek names, so
            // "Monday, Friday" works but "monday" never matches.
            if (!string.IsNullOrEmpty(service.Days) &&
                !service.Days.Split(',').Any(day => day.Trim() == serviceTime.DayOfWeek.ToString()))
            {
                return 0;
            }

            int open = ToMinutes(service.OpenTime);
            int close = ToMinutes(service.CloseTime);
            // An all-day service returns 1440 whatever the time, instead of the minutes left until
            // midnight.
            if (open == 0 && close == 1440)
            {
                return 1440;
            }

            double now = serviceTime.TimeOfDay.TotalMinutes;
            // The close time is exclusive and the window cannot wrap past midnight. With
            // 09:00–17:00 (540–1020), 16:59:30 is 1019.5 and gives ceil(0.5) = 1, while 17:00 or
            // 08:59 gives 0.
            if (now >= open && now < close)
            {
                return (int)Math.Ceiling(close - now);
            }

            return 0;
        }

        private static int ToMinutes(string time)
        {
            // "24:00" gives 1440; text without a colon, or with non-numeric parts, throws.
            string[] parts = time.Split(':');
            return int.Parse(parts[0]) * 60 + int.Parse(parts[1]);
        }
    }
}
