/*
 * Domain-level contract for listing groups with their students and for emptying a group.
 */
using System.Collections.Generic;
using Demo.Domain.Models;

namespace Demo.Domain.UseCase
{
    public interface IGroupUseCase
    {
        IEnumerable<Group> GetAllGroupsWithUsers();
        void RemoveUsersByGroup(int groupId);
    }
}
