/*
 * User control for PresenceViewModel that registers an empty ReactiveUI activation block, then
 * loads its XAML markup.
 */
using Avalonia.Markup.Xaml;
using Avalonia.ReactiveUI;
using Presence.Desktop.ViewModels;
using ReactiveUI;

namespace Presence.Desktop.Views;

public partial class PresenceView : ReactiveUserControl<PresenceViewModel>
{
    public PresenceView()
    {
        this.WhenActivated(disposables => { });
        AvaloniaXamlLoader.Load(this);
    }
}
