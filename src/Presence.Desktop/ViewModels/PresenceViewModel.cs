/*
 * Routable attendance page whose only command returns to the start page by pushing a new start
 * page onto the host's router.
 */
using ReactiveUI;
using System.Reactive;

namespace Presence.Desktop.ViewModels
{
    public class PresenceViewModel : ViewModelBase, IRoutableViewModel
    {
        public string UrlPathSegment { get; }
        public IScreen HostScreen { get; }

        // Команда для кнопки "Назад"
        public ReactiveCommand<Unit, Unit> GoBackCommand { get; }

        /// <summary>
        /// Keeps the host screen so the back command can reach its router.
        /// </summary>
        public PresenceViewModel(IScreen hostScreen)
        {
            HostScreen = hostScreen;

            // Команда для возврата назад
            GoBackCommand = ReactiveCommand.Create(() =>
            {
                HostScreen.Router.Navigate.Execute(new StartViewModel(HostScreen)); // Возврат на главное окно
            });

        }
    }
}
