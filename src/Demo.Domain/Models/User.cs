/*
 * Domain student whose Group points back to the group that owns it.
 */
using System;

namespace Demo.Domain.Models
{
    public class User
    {
        public Guid Guid { get; set; }
        public string FIO { get; set; }
        public Group Group { get; set; }
    }
}
