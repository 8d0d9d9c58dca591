/*
 * Starts the desktop app. It builds the DI container, then resolves the database context once so
 * the schema exists before any view needs it, then opens the main window with a view model over
 * that container.
 */
using System;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Demo.Data.RemoteData.RemoteDataBase;
using Microsoft.Extensions.DependencyInjection;
using Presence.Desktop.DI;
using Presence.Desktop.ViewModels;
using Presence.Desktop.Views;

namespace Presence.Desktop
{
    public partial class App : Application
    {
        /// <summary>
        /// Stays null until OnFrameworkInitializationCompleted runs; NavigationTests reads it to
        /// build its own window.
        /// </summary>
        public static IServiceProvider ServiceProvider { get; private set; }

        public override void Initialize() => AvaloniaXamlLoader.Load(this);

        public override void OnFrameworkInitializationCompleted()
        {
            var serviceCollection = new ServiceCollection();
            serviceCollection.AddCommonService();
            ServiceProvider = serviceCollection.BuildServiceProvider();
            ServiceProvider.GetRequiredService<RemoteDatabaseContext>(); // создаёт базу и таблицы, если их нет

            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                desktop.MainWindow = new MainWindow { DataContext = new MainWindowViewModel(ServiceProvider) };
            }

            base.OnFrameworkInitializationCompleted();
        }
    }
}
