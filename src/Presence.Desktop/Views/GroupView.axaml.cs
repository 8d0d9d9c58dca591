/*
 * Avalonia user control bound to a GroupViewModel through ReactiveUI; its constructor joins view
 * activation and loads its XAML layout.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.ReactiveUI;
using ReactiveUI;
using Presence.Desktop.ViewModels;

namespace Presence.Desktop.Views;

public partial class GroupView : ReactiveUserControl<GroupViewModel>
{
    public GroupView()
    {
        // Anything added to disposables here is disposed when the view deactivates.
        this.WhenActivated(disposables => { });
        AvaloniaXamlLoader.Load(this);
    }
}
