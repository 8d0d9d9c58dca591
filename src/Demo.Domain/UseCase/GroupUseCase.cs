/*
 * Turns repository groups into domain groups and passes group-wide removal straight through to the
 * repository.
 */
using System.Collections.Generic;
using System.Linq;
using Demo.Data.Repository;
using Demo.Domain.Models;

namespace Demo.Domain.UseCase
{
    public class GroupUseCase : IGroupUseCase
    {
        private readonly IGroupRepository _repositoryGroupImpl;

        public GroupUseCase(IGroupRepository repositoryGroupImpl) => _repositoryGroupImpl = repositoryGroupImpl;

        public IEnumerable<Group> GetAllGroupsWithUsers() =>
            _repositoryGroupImpl.GetAllGroupsWithUsers().Select(groupDao =>
            {
                var group = new Group { ID = groupDao.Id, Name = groupDao.Name };
                // Each user's Group is the group built just above, so a listed group and its users
                // reference each other. A null Users stays null.
                group.Users = groupDao.Users?.Select(user => new User { Guid = user.Guid, FIO = user.FIO, Group = group }).ToList();
                return group;
            }).ToList();

        public void RemoveUsersByGroup(int groupId) => _repositoryGroupImpl.RemoveUsersByGroup(groupId);
    }
}
