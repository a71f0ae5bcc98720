/*
 * Flat data for one appointment: customer details, a date plus a separate time string, a reminder,
 * a remark and a status. These are plain auto-properties, and none of them raises a change
 * notification.
 */
using Brilatra.Core.Dto;
using System;

namespace Brilatra.Core.Models
{
    public class OrderInfoDto: BaseDto
    {
        public string Title { get; set; }
        public string CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string Sex { get; set; }

        public string PhoneNumber { get; set; }
        public string Birthday { get; set; }

        public DateTime AppointmentDate { get; set; }

        public string AppointmentTime { get; set; }

        public string Remind { get; set; }

        public string Remark { get; set; }

        public string Status { get; set; }
    }
}
