/*
 * Checks the domain use cases end to end against PostgreSQL, with each test working only on groups
 * it creates. Groups and Users are resolved from the test's provider on each access. Listed
 * reloads every group and picks one by ID, so each call reflects the current stored state.
 */
using System;
using System.Linq;
using Demo.Domain.Models;
using Demo.Domain.UseCase;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Presence.Tests
{
    public class UseCaseTests
    {
        private readonly IServiceProvider _provider = TestData.NewProvider();
        private IGroupUseCase Groups => _provider.GetRequiredService<IGroupUseCase>();
        private IUserUseCase Users => _provider.GetRequiredService<IUserUseCase>();

        /// <summary>
        /// Single throws if the group is not in the listing.
        /// </summary>
        private Group Listed(int groupId) => Groups.GetAllGroupsWithUsers().Single(group => group.ID == groupId);

        [Fact]
        public void GetAllGroupsWithUsersListsEachGroupWithItsUsers()
        {
            var groupId = TestData.NewGroup("Иванов", "Петров");
            // Passing no names gives a group with no users, whose Users must come back empty
            // rather than null.
            var emptyGroupId = TestData.NewGroup();

            var group = Listed(groupId);
            Assert.Equal(new[] { "Иванов", "Петров" }, group.Users.Select(user => user.FIO).OrderBy(fio => fio));
            // Every listed user must point back to its own group.
            Assert.All(group.Users, user => Assert.Equal(groupId, user.Group.ID));
            Assert.Empty(Listed(emptyGroupId).Users);
        }

        [Fact]
        public void RemoveUsersByGroupDeletesOnlyThatGroupsUsers()
        {
            var groupId = TestData.NewGroup("Иванов", "Петров");
            var otherGroupId = TestData.NewGroup("Сидоров");
            // Lists once before removing, so the removal is checked after a read through the same
            // provider.
            Listed(groupId);

            Groups.RemoveUsersByGroup(groupId);

            Assert.Empty(Listed(groupId).Users);
            Assert.Empty(TestData.StoredFios(groupId));
            Assert.Equal(new[] { "Сидоров" }, TestData.StoredFios(otherGroupId));
        }

        [Fact]
        public void CreateUserBuiltAsImportStoresItWithANewGuid()
        {
            var groupId = TestData.NewGroup("Иванов");
            var group = Listed(groupId);

            // Built as an import would build it: the Guid is left empty, and a new Group carries
            // only ID and Name.
            Assert.True(Users.CreateUser(new User { FIO = "Новиков", Group = new Group { ID = group.ID, Name = group.Name } }));
            Assert.True(Users.CreateUser(new User { FIO = "Орлов", Group = new Group { ID = group.ID, Name = group.Name } }));

            var users = Listed(groupId).Users.ToList();
            Assert.Equal(new[] { "Иванов", "Новиков", "Орлов" }, users.Select(user => user.FIO).OrderBy(fio => fio));
            // One Guid comes from NewGroup and two from CreateUser, and all three are non-empty
            // and distinct.
            Assert.Equal(3, users.Select(user => user.Guid).Where(guid => guid != Guid.Empty).Distinct().Count());

            // Занятый Guid: ошибка, но следующий студент всё равно сохраняется
            Assert.ThrowsAny<Exception>(() => Users.CreateUser(new User { Guid = users[0].Guid, FIO = "Дубль", Group = new Group { ID = group.ID } }));
            // This succeeds only because CreateUser detached the failed insert above in its
            // finally block.
            Assert.True(Users.CreateUser(new User { FIO = "Павлов", Group = new Group { ID = group.ID, Name = group.Name } }));
            // The rejected duplicate is not stored.
            Assert.Equal(new[] { "Иванов", "Новиков", "Орлов", "Павлов" }, TestData.StoredFios(groupId));
        }

        [Fact]
        public void RemoveUserByGuidDeletesTheUserAndIsFalseForAnUnknownGuid()
        {
            var groupId = TestData.NewGroup("Иванов", "Петров");
            var ivanov = Listed(groupId).Users.Single(user => user.FIO == "Иванов");

            Assert.True(Users.RemoveUserByGuid(ivanov.Guid));
            // The row is already gone, so no row is affected and the result is false.
            Assert.False(Users.RemoveUserByGuid(ivanov.Guid));
            Assert.False(Users.RemoveUserByGuid(Guid.NewGuid()));
            Assert.Equal(new[] { "Петров" }, Listed(groupId).Users.Select(user => user.FIO));
        }

        [Fact]
        public void UpdateUserAfterListingStoresTheFioAndIsNullForAnUnknownGuid()
        {
            var groupId = TestData.NewGroup("Иванов");
            var user = Listed(groupId).Users.Single();

            // A fresh User carrying only the Guid, the FIO and the group ID is enough to update
            // the row.
            var updated = Users.UpdateUser(new User { Guid = user.Guid, FIO = "Иванова", Group = new Group { ID = groupId } });

            // UpdateUser returns the object it was given.
            Assert.Equal("Иванова", updated.FIO);
            Assert.Equal(new[] { "Иванова" }, Listed(groupId).Users.Select(it => it.FIO));
            Assert.Equal("Петрова", Users.UpdateUser(new User { Guid = user.Guid, FIO = "Петрова", Group = new Group { ID = groupId } }).FIO);
            // An unknown Guid updates nothing and yields null.
            Assert.Null(Users.UpdateUser(new User { Guid = Guid.NewGuid(), FIO = "Никто", Group = new Group { ID = groupId } }));
            // Only the last successful update remains stored.
            Assert.Equal(new[] { "Петрова" }, TestData.StoredFios(groupId));
        }
    }
}
