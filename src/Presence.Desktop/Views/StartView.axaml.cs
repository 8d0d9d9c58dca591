/*
 * User control for StartViewModel whose constructor only loads the XAML markup.
 */
using Avalonia.Markup.Xaml;
using Avalonia.ReactiveUI;
using Presence.Desktop.ViewModels;

namespace Presence.Desktop.Views;

public partial class StartView : ReactiveUserControl<StartViewModel>
{
    public StartView()
    {
        AvaloniaXamlLoader.Load(this);
    }
}
