/*
 * Domain group as the app shows it, holding its students as User objects.
 */
using System.Collections.Generic;

namespace Demo.Domain.Models
{
    public class Group
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public IEnumerable<User> Users { get; set; }
    }
}
