/*
 * Headless UI test that goes from the start screen to groups and to presence and back, checking
 * which view the RoutedViewHost shows after each click.
 */
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.LogicalTree;
using Avalonia.ReactiveUI;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Presence.Desktop;
using Presence.Desktop.ViewModels;
using Presence.Desktop.Views;
using Xunit;

namespace Presence.Tests
{
    public class NavigationTests
    {
        /// <summary>
        /// Runs the command of the only button with that caption in the current view instead of
        /// sending a pointer click. It then flushes the dispatcher so navigation finishes before
        /// Content is read. Single throws when no button or several buttons match.
        /// </summary>
        private static object Click(Window window, string text)
        {
            var host = window.GetVisualDescendants().OfType<RoutedViewHost>().Single();
            var button = ((Control)host.Content).GetLogicalDescendants().OfType<Button>().Single(it => (string)it.Content == text);
            button.Command.Execute(button.CommandParameter);
            Dispatcher.UIThread.RunJobs();
            return host.Content;
        }

        [AvaloniaFact]
        public void StartScreenOpensGroupsAndPresenceAndBack()
        {
            // Как в App: окно с MainWindowViewModel над провайдером, собранным App
            var window = new MainWindow { DataContext = new MainWindowViewModel(App.ServiceProvider) };
            window.Show();
            // Lets the host resolve the first view before it is checked.
            Dispatcher.UIThread.RunJobs();

            Assert.IsType<StartView>(window.GetVisualDescendants().OfType<RoutedViewHost>().Single().Content);
            Assert.IsType<GroupView>(Click(window, "Открыть Группы"));
            Assert.IsType<StartView>(Click(window, "Назад"));
            Assert.IsType<PresenceView>(Click(window, "Открыть Посещаемость"));
            Assert.IsType<StartView>(Click(window, "Назад"));
        }
    }
}
