/*
 * Display model of a user in a group list; only IsSelected raises change notifications for bound
 * views.
 */
using ReactiveUI;
using System;

namespace Presence.Desktop.Models
{
    public  class UserPresenter : ReactiveObject
    {
        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => this.RaiseAndSetIfChanged(ref _isSelected, value);
        }


        public Guid Guid { get; set; }
        public string Name { get; set; }
        public GroupPresenter Group { set; get; }
    }
}
