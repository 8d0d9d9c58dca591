/*
 * Start page of the navigation flow, with commands that open the group and attendance pages or
 * push a new start page. The group page is built by hand from use cases taken from the
 * application's service provider. Each page receives the same host screen, so all of them navigate
 * through one router.
 */
using Demo.Data.Repository;
using Demo.Domain.UseCase;
using Microsoft.Extensions.DependencyInjection;
using ReactiveUI;
using System.Reactive;


namespace Presence.Desktop.ViewModels
{
    public class StartViewModel: ViewModelBase, IRoutableViewModel
    {


        // Скрин. Отслеживает навигацию и запускает нужное сообщение
        public IScreen HostScreen { get; }

        public string UrlPathSegment => "start";


        // Команды
        public ReactiveCommand<Unit, Unit> OpenGroupCommand { get; }
        public ReactiveCommand<Unit, Unit> OpenPresenceCommand { get; }
        public ReactiveCommand<Unit, Unit> GoBackCommand { get; }


        // Конструктор StartViewModel
        public StartViewModel(IScreen hostScreen)
        {
            HostScreen = hostScreen;



            OpenGroupCommand = ReactiveCommand.Create(() =>
            {
                // GetRequiredService throws unless both use cases are registered in
                // App.ServiceProvider, as AddCommonService registers them, before this command
                // runs.
                HostScreen.Router.Navigate.Execute(new GroupViewModel
                    (App.ServiceProvider.GetRequiredService<IGroupUseCase>(),
                    App.ServiceProvider.GetRequiredService<IUserUseCase>(),  HostScreen));
            });

            OpenPresenceCommand = ReactiveCommand.Create(() =>
            {
                HostScreen.Router.Navigate.Execute(new PresenceViewModel(HostScreen)); // Переход к PresenceViewModel
            });

            GoBackCommand = ReactiveCommand.Create(() =>
            {
                HostScreen.Router.Navigate.Execute(new StartViewModel(HostScreen));
            });
        }

      
    }
}
