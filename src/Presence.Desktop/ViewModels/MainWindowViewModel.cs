/*
 * Root navigation screen: it holds the router and navigates to the start page as soon as it is
 * constructed.
 */
using ReactiveUI;
using System;
using System.Reactive;


namespace Presence.Desktop.ViewModels
{
    public class MainWindowViewModel : ViewModelBase, IScreen
    {
        public RoutingState Router { get; } = new RoutingState();

        public MainWindowViewModel(IServiceProvider serviceProvider)
        {
            var startViewModel = new StartViewModel(this);
            Router.Navigate.Execute(startViewModel);
        }
    }
}
