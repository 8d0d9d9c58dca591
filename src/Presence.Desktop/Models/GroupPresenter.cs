/*
 * Display model of a group: its id, name and the users shown under it.
 */
using System.Collections.Generic;
using Demo.Domain.Models;


namespace Presence.Desktop.Models
{
    public  class GroupPresenter
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public IEnumerable<UserPresenter> users { get; set; } = null;

    }
}
