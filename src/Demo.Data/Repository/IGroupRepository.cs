/*
 * Data-layer contract for reading groups with their users and for emptying one group.
 */
using System.Collections.Generic;
using Demo.Data.RemoteData.RemoteDataBase;

namespace Demo.Data.Repository
{
    public interface IGroupRepository
    {
        IEnumerable<GroupDao> GetAllGroupsWithUsers();
        void RemoveUsersByGroup(int groupId);
    }
}
