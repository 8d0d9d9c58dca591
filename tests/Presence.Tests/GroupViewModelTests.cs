/*
 * Drives GroupViewModel against the real database. Each test stores its own group through
 * TestData, opens a view model over a fresh provider, selects that group, and checks both the
 * Users list and the stored rows. Names reads Users in displayed order, so the sort tests compare
 * exact sequences.
 */
using System;
using System.Linq;
using Demo.Domain.UseCase;
using Microsoft.Extensions.DependencyInjection;
using Presence.Desktop.ViewModels;
using Xunit;

namespace Presence.Tests
{
    // GroupViewModel так, как его создаёт StartViewModel.OpenGroupCommand
    public class GroupViewModelTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own provider.
        /// </summary>
        private readonly IServiceProvider _provider = TestData.NewProvider();

        private GroupViewModel Open() => new GroupViewModel(_provider.GetRequiredService<IGroupUseCase>(),
            _provider.GetRequiredService<IUserUseCase>(), new MainWindowViewModel(_provider));

        /// <summary>
        /// Single throws if the newly stored group is missing from Groups, so selecting it also
        /// checks the listing.
        /// </summary>
        private GroupViewModel Choose(int groupId)
        {
            var viewModel = Open();
            viewModel.SelectedGroupItem = viewModel.Groups.Single(group => group.Id == groupId);
            return viewModel;
        }

        private static string[] Names(GroupViewModel viewModel) => viewModel.Users.Select(user => user.Name).ToArray();

        [Fact]
        public void ChoosingAGroupListsItsStudents()
        {
            var groupId = TestData.NewGroup("Борисова", "Андреев", "Волков");
            // A second group whose student must not show up in the chosen group's list.
            TestData.NewGroup("Чужой");

            var viewModel = Choose(groupId);
            // The names are sorted before comparing, since the unsorted order is not fixed here.
            Assert.Equal(new[] { "Андреев", "Борисова", "Волков" }, Names(viewModel).OrderBy(name => name));
            // ComboBox показывает выбранную группу, только пока она есть в Groups
            Assert.Contains(viewModel.SelectedGroupItem, viewModel.Groups);
        }

        [Fact]
        public void SortOrdersTheListByFioBothWaysAndBack()
        {
            var viewModel = Choose(TestData.NewGroup("Борисова", "Андреев", "Волков"));
            // The order before any sorting, kept to check that "no sort" restores it.
            var stored = Names(viewModel);

            // The sort mode is picked by the string value given to SelectedSecondItem.
            viewModel.SelectedSecondItem = "name sort";
            Assert.Equal(new[] { "Андреев", "Борисова", "Волков" }, Names(viewModel));
            viewModel.SelectedSecondItem = "name sort rev";
            Assert.Equal(new[] { "Волков", "Борисова", "Андреев" }, Names(viewModel));
            viewModel.SelectedSecondItem = "no sort";
            Assert.Equal(stored, Names(viewModel));
        }

        [Fact]
        public void RemoveUsersByGroupEmptiesTheChosenGroupOnly()
        {
            var groupId = TestData.NewGroup("Андреев", "Борисова");

            // With no group selected, the command must leave the stored students alone.
            Open().ButtonRemoveUsersByGroup.Execute().Subscribe();
            Assert.Equal(2, TestData.StoredFios(groupId).Count);

            var viewModel = Choose(groupId);
            viewModel.ButtonRemoveUsersByGroup.Execute().Subscribe();
            Assert.Empty(viewModel.Users);
            Assert.Empty(TestData.StoredFios(groupId));
        }

        [Fact]
        public void RemoveSelectedUsersDeletesThemAndTheyStayGoneAfterSorting()
        {
            var groupId = TestData.NewGroup("Андреев", "Борисова", "Волков");
            var viewModel = Choose(groupId);

            // Removes two of the three students; the parameter is the list of items to delete.
            viewModel.RemoveSelectedUsersCommand.Execute(viewModel.Users.Where(user => user.Name != "Борисова").ToList()).Subscribe();
            Assert.Equal(new[] { "Борисова" }, Names(viewModel));
            // Sorting again must not bring the removed students back.
            viewModel.SelectedSecondItem = "name sort";
            Assert.Equal(new[] { "Борисова" }, Names(viewModel));
            Assert.Equal(new[] { "Борисова" }, TestData.StoredFios(groupId));
        }

        [Fact]
        public void UpdateUserFioStoresTheNewFioAndIgnoresEmptyText()
        {
            var groupId = TestData.NewGroup("Андреев");
            var viewModel = Choose(groupId);

            // Text that is only whitespace must leave the stored FIO unchanged.
            viewModel.NewFIO = " ";
            viewModel.UpdateUserFIOCommand.Execute(viewModel.Users.Single()).Subscribe();
            Assert.Equal(new[] { "Андреев" }, TestData.StoredFios(groupId));

            viewModel.NewFIO = "Андреев Пётр";
            viewModel.UpdateUserFIOCommand.Execute(viewModel.Users.Single()).Subscribe();
            Assert.Equal(new[] { "Андреев Пётр" }, Names(viewModel));
            // After the update, the selected group must still be one of the items in Groups.
            Assert.Contains(viewModel.SelectedGroupItem, viewModel.Groups);
            Assert.Equal(new[] { "Андреев Пётр" }, TestData.StoredFios(groupId));
        }
    }
}
