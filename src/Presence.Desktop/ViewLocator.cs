/*
 * Maps a ReactiveUI view model to a new view instance with its DataContext set.
 */
using System;
using Presence.Desktop.ViewModels;
using Presence.Desktop.Views;
using ReactiveUI;

namespace Presence.Desktop
{
    public class ViewLocator : IViewLocator
    {
        /// <summary>
        /// The contract argument is ignored, and any view model type not listed here throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public IViewFor ResolveView<T>(T viewModel, string contract = null) => viewModel switch
        {
            StartViewModel context => new StartView { DataContext = context },
            GroupViewModel context => new GroupView { DataContext = context },
            PresenceViewModel context => new PresenceView { DataContext = context },
            _ => throw new ArgumentOutOfRangeException(nameof(viewModel))
        };
    }
}
