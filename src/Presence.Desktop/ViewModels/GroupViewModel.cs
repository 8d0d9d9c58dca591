/*
 * Backs the group management page. It loads all groups with their users from the group use case
 * into presenter objects and shows the chosen group's users in the chosen order. It also runs
 * commands that import, delete, rename and clear users. Subscriptions call SetUsers whenever the
 * selected group or sort option changes, and data-changing commands write through the use cases
 * and then call RefreshGroups. RefreshGroups replaces every presenter instance and reselects the
 * group by id, so SetUsers has to run afterwards to rebuild the visible list from the new
 * instances.
 */
using Avalonia.Controls;
using System.Reactive;
using Demo.Domain.UseCase;
using ReactiveUI;
using System.Collections.ObjectModel;
using Avalonia.Threading;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Presence.Desktop.Models;
using System.Linq;
using System.Reactive.Linq;
using System.IO;
using Demo.Domain.Models;
namespace Presence.Desktop.ViewModels
{
    public class GroupViewModel : ViewModelBase, IRoutableViewModel
    {
        // Сервисы
        private readonly IGroupUseCase _groupUseCase;
        private readonly IUserUseCase _userUseCase;

        // Наблюдаемые коллекции
        private readonly ObservableCollection<GroupPresenter> _groups;

        /// <summary>
        /// Users visible in the list: a copy of the selected group's users, rebuilt by SetUsers,
        /// while _groups holds the full loaded data.
        /// </summary>
        private readonly ObservableCollection<UserPresenter> _users;

        // Выбранная группа и пользователь
        private GroupPresenter _selectedGroupItem;

        // Второй ComboBox
        private readonly ObservableCollection<string> _secondComboBoxItems = new ObservableCollection<string> { "no sort", "name sort", "name sort rev" };

        /// <summary>
        /// Holds one of the SecondComboBoxItems strings; SetUsers matches it literally, so any
        /// other value, including null, keeps the loaded order.
        /// </summary>
        private string _selectedSecondItem;

        // Выбранный пользователь
        private UserPresenter _selectedUser;
        /// <summary>
        /// Multi-selection set; its Count feeds IsMultipleUsersSelected through the constructor's
        /// subscription.
        /// </summary>
        private ObservableCollection<UserPresenter> _selectedUsers = new ObservableCollection<UserPresenter>();
        private bool _isMultipleUsersSelected;

        public ObservableCollection<GroupPresenter> Groups => _groups;
        public ObservableCollection<UserPresenter> Users => _users;

        // Выбранная группа и пользователь
        public GroupPresenter SelectedGroupItem
        {
            get => _selectedGroupItem;
            set => this.RaiseAndSetIfChanged(ref _selectedGroupItem, value);
        }

        // Второй ComboBox
        public ObservableCollection<string> SecondComboBoxItems => _secondComboBoxItems;

        public string SelectedSecondItem
        {
            get => _selectedSecondItem;
            set => this.RaiseAndSetIfChanged(ref _selectedSecondItem, value);
        }

        // Выбранный пользователь
        public UserPresenter SelectedUser
        {
            get => _selectedUser;
            set => this.RaiseAndSetIfChanged(ref _selectedUser, value);
        }

        public ObservableCollection<UserPresenter> SelectedUsers
        {
            get => _selectedUsers;
            set => this.RaiseAndSetIfChanged(ref _selectedUsers, value);
        }

        public bool IsMultipleUsersSelected
        {
            get => _isMultipleUsersSelected;
            set => this.RaiseAndSetIfChanged(ref _isMultipleUsersSelected, value);
        }
        private string _newFIO;
        /// <summary>
        /// Text for the new name; UpdateUserFIO ignores blank values and clears this after a
        /// successful update.
        /// </summary>
        public string NewFIO
        {
            get => _newFIO;
            set => this.RaiseAndSetIfChanged(ref _newFIO, value);
        }
        /// <summary>
        /// Reads the first item of SelectedUsers, or null when none are selected.
        /// </summary>
        public UserPresenter SelectedUserForUpdate
        {
            get => SelectedUsers?.FirstOrDefault();
            set => this.RaiseAndSetIfChanged(ref _selectedUser, value);
        }
        // Команды
        public ReactiveCommand<Unit, Unit> ButtonRemoveUsersByGroup { get; }
        public ReactiveCommand<Unit, Unit> ImportStudentsCommand { get; }
        /// <summary>
        /// Receives the rows to delete as its parameter instead of reading SelectedUsers.
        /// </summary>
        public ReactiveCommand<IEnumerable<UserPresenter>, Unit> RemoveSelectedUsersCommand { get; }
        public ReactiveCommand<UserPresenter, Unit> UpdateUserFIOCommand { get; }
        public ReactiveCommand<Unit, Unit> GoBackCommand { get; }

        /// <summary>
        /// Groups are loaded before the subscriptions exist, and the default sort option is set
        /// after them so its subscription runs SetUsers.
        /// </summary>
        public GroupViewModel(IGroupUseCase groupUseCase, IUserUseCase userUseCase, IScreen hostScreen)
        {
            _groupUseCase = groupUseCase;
            _userUseCase = userUseCase;
            _groups = new ObservableCollection<GroupPresenter>();
            _users = new ObservableCollection<UserPresenter>();

            // Runs before anything is selected, so the remembered id is null, no group matches it
            // and SelectedGroupItem stays null.
            RefreshGroups();
            // WhenAnyValue emits the current value at once, so SetUsers also runs here; with no
            // group selected it returns immediately.
            this.WhenAnyValue(vm => vm.SelectedGroupItem)
             .Subscribe(group => {
                 SetUsers();
             });

            // Обработка выбора элемента второго ComboBox
            this.WhenAnyValue(vm => vm.SelectedSecondItem)
                .Subscribe(_ => SetUsers());

            // ObservableCollection raises change notification for Count, so two selected rows give
            // true and one gives false.
            this.WhenAnyValue(vm => vm.SelectedUsers.Count)
    .Subscribe(count => IsMultipleUsersSelected = count > 1);

            // Selects "no sort"; the change emits through the subscription above and calls
            // SetUsers.
            SelectedSecondItem = _secondComboBoxItems.First();

            // Инициализация команд
            ButtonRemoveUsersByGroup = ReactiveCommand.Create(RemoveUsersByGroup);
            // CreateFromTask keeps the command busy until the dialog closes and every line has
            // been processed.
            ImportStudentsCommand = ReactiveCommand.CreateFromTask(ImportStudents);
            RemoveSelectedUsersCommand = ReactiveCommand.Create<IEnumerable<UserPresenter>>(DeleteUsers);
            
            UpdateUserFIOCommand = ReactiveCommand.Create<UserPresenter>(UpdateUserFIO);
           
            HostScreen = hostScreen;
            // Pushes a new start page onto the router instead of popping back to an earlier one.
            GoBackCommand = ReactiveCommand.Create(() =>
            {
                HostScreen.Router.Navigate.Execute(new StartViewModel(HostScreen));
            });
        }

        /// <summary>
        /// Rebuilds Users from the group in _groups whose id matches the selection, so it reads the
        /// latest loaded instance. Example: with users named B and A, "name sort" gives A, B; "name
        /// sort rev" gives B, A; any other option keeps the order from the use case.
        /// </summary>
        private void SetUsers()
        {
            // With no group selected the list is left as it is, not cleared.
            if (SelectedGroupItem == null)
                return;

            // Cleared before the lookup, so a group whose users are null ends with an empty list.
            Users.Clear();
            var selectedGroup = _groups.FirstOrDefault(it => it.Id == SelectedGroupItem.Id);

            if (selectedGroup?.users == null)
                return;

            // OrderBy on strings uses the default culture-sensitive comparer.
            var sortedUsers = SelectedSecondItem switch
            {
                "name sort" => selectedGroup.users.OrderBy(user => user.Name),
                "name sort rev" => selectedGroup.users.OrderByDescending(user => user.Name),
                _ => selectedGroup.users
            };

            foreach (var user in sortedUsers)
            {
                Users.Add(user);
            }
        }

        // Методы выполнения команд
        private void RefreshGroups()
        {
            // Null when nothing is selected; then no reloaded group matches and the selection
            // stays empty.
            var selectedGroupId = SelectedGroupItem?.Id;
            _groups.Clear();
            // Fresh group and user presenters are built on each call, so references to earlier
            // presenters, such as selected users, no longer belong to Groups.
            foreach (var group in _groupUseCase.GetAllGroupsWithUsers())
            {
                // A null Users list from the use case stays null, which SetUsers treats as nothing
                // to show; each user gets its own group presenter with id and name but no users.
                GroupPresenter newGroup = new GroupPresenter
                {
                    Id = group.ID,
                    Name = group.Name,
                    users = group.Users?.Select(user => new UserPresenter
                    {
                        Name = user.FIO,
                        Guid = user.Guid,
                        Group = new GroupPresenter { Id = group.ID, Name = group.Name }

                    }).ToList()
                };

                _groups.Add(newGroup);
            }
            // Выбор переходит на новый экземпляр группы, иначе ComboBox его теряет
            SelectedGroupItem = _groups.FirstOrDefault(it => it.Id == selectedGroupId);
        }

        /// <summary>
        /// Clears all users of the selected group through the use case, then reloads and
        /// redisplays; nothing happens without a selection.
        /// </summary>
        private void RemoveUsersByGroup()
        {
            if (SelectedGroupItem == null) return;

            _groupUseCase.RemoveUsersByGroup(SelectedGroupItem.Id);
            RefreshGroups();
            SetUsers();

        }

        /// <summary>
        /// Creates one user per CSV data row in the selected group, taking the full name from the
        /// first comma-separated column after the header row.
        /// </summary>
        private async Task ImportStudents()
        {
            // Id is an int, so this is null only when no group is selected.
            if (SelectedGroupItem?.Id  is null)
                return;

            var openFileDialog = new OpenFileDialog
            {
                Filters = new List<FileDialogFilter>
                {
                    new FileDialogFilter
                    {
                        Name = "CSV Files",
                        Extensions = { "csv" }
                    }
                },
                AllowMultiple = false
            };

            var result = await openFileDialog.ShowAsync(new Window());
            // A null or empty result, as from a cancelled dialog, skips the import.
            if (result?.Length > 0)
            {
                var filePath = result[0];
                var lines = File.ReadAllLines(filePath);


                // Пропускаем первую строку
                foreach (var line in lines.Skip(1))
                {
                    var columns = line.Split(',');
                    if (columns.Length < 1) continue;

                    // Split always yields at least one element: "A B C,extra" gives the name "A B
                    // C", and a line without commas gives the whole line.
                    var fio = columns[0];
                    var newUser = new User
                    {
                        FIO = fio,
                        Group = new Group()
                        {
                            Name = SelectedGroupItem.Name,
                            ID = SelectedGroupItem.Id
                        }
                        
                    };
                    // Each successful creation reloads all groups and the visible list before the
                    // next line is read.
                    if (_userUseCase.CreateUser(newUser))
                    {
                        RefreshGroups();
                        SetUsers();
                    }
                }
            }
        }

        public string UrlPathSegment { get;  }
        public IScreen HostScreen { get; }

        /// <summary>
        /// Copies the input first so removing rows from Users cannot disturb enumeration when the
        /// caller passes Users itself; a row leaves the list only if the use case reports success.
        /// </summary>
        private void DeleteUsers(IEnumerable<UserPresenter> users)
        {
            if (users == null ) return;

            var usersToDelete = new List<UserPresenter>(users);
            foreach (var user in usersToDelete)
            {
                if (_userUseCase.RemoveUserByGuid(user.Guid))
                {
                    Users.Remove(user);
                }
            }
            RefreshGroups(); // иначе удалённые вернутся в список при смене сортировки
        }

        private void DeleteUser(UserPresenter user)
        {
            if ( user == null) return;

            if (_userUseCase.RemoveUserByGuid(user.Guid))
            {
                Users.Remove(user);
            }
        }

        /// <summary>
        /// Sets the presenter's Name at once, then sends a User with the same Guid, the new name
        /// and the selected group to the use case; on success it resets input and selection and
        /// reloads.
        /// </summary>
        private void UpdateUserFIO(UserPresenter user)
        {
            Console.WriteLine("start");

            if (user == null || string.IsNullOrWhiteSpace(NewFIO))
                return;

            user.Name = NewFIO;

          // Takes the group id and name from SelectedGroupItem rather than from the user's own
          // Group, so a group must be selected.
          var newUserModel = new User
            {
                Guid = user.Guid,
                FIO = NewFIO,
                Group = new Group
                {
                    ID = SelectedGroupItem.Id,
                    Name = SelectedGroupItem.Name
                }
            };

            // A null result is treated as failure and skips the reset below.
            var updatedUser = _userUseCase.UpdateUser(newUserModel);

            Console.WriteLine("end");
            if (updatedUser != null)
            {
                 NewFIO = string.Empty;
                // Selection is cleared before the reload because the selected presenters are about
                // to be replaced.
                SelectedUsers.Clear();
                SelectedUser = null;
                SelectedUserForUpdate = null;

                RefreshGroups(); // Перезагружаем группы и пользователей
                SetUsers();     // Обновляем список пользователей
            }
        }




    }
}
