/*
 * Implements group reads and bulk user deletion over the shared RemoteDatabaseContext.
 */
using System.Collections.Generic;
using System.Linq;
using Demo.Data.RemoteData.RemoteDataBase;
using Microsoft.EntityFrameworkCore;

namespace Demo.Data.Repository
{
    public class SQLGroupRepositoryImpl : IGroupRepository
    {
        private readonly RemoteDatabaseContext _context;

        public SQLGroupRepositoryImpl(RemoteDatabaseContext context) => _context = context;

        /// <summary>
        /// No-tracking keeps the long-lived context from holding the listed rows; groups come
        /// ordered by Id, each with its users loaded.
        /// </summary>
        public IEnumerable<GroupDao> GetAllGroupsWithUsers() =>
            _context.Groups.AsNoTracking().Include(group => group.Users).OrderBy(group => group.Id).ToList();

        /// <summary>
        /// Sends one DELETE to the database and bypasses the tracker; an unknown groupId deletes
        /// nothing and raises no error.
        /// </summary>
        public void RemoveUsersByGroup(int groupId) =>
            _context.Users.Where(user => user.GroupId == groupId).ExecuteDelete();
    }
}
