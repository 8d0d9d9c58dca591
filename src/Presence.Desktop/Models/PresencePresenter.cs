/*
 * Display model of one attendance mark: the user, date, lesson number and whether they attended.
 */
using System;

namespace Presence.Desktop.Models
{
    public class PresencePresenter
    {
        public int UserGuid { get; set; }
        public bool IsAttendance { get; set; }
        public DateOnly Date { get; set; }
        public int LessonNumber { get; set; }

        public UserPresenter user { get; set; }
    }
}
