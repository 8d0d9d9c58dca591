/*
 * Writes single users through the shared context: inserts go through SaveChanges, while deletes
 * and updates run as direct SQL statements matched by Guid.
 */
using System;
using System.Linq;
using Demo.Data.RemoteData.RemoteDataBase;
using Microsoft.EntityFrameworkCore;

namespace Demo.Data.Repository
{
    // Изменения идут мимо трекера контекста: контекст живёт всё время работы программы
    public class SQLUserRepositoryImpl : IUserRepository
    {
        private readonly RemoteDatabaseContext _context;

        public SQLUserRepositoryImpl(RemoteDatabaseContext context) => _context = context;

        public bool CreateUser(UserDao user)
        {
            _context.Users.Add(user);
            try
            {
                return _context.SaveChanges() > 0;
            }
            finally
            {
                // This runs even when SaveChanges throws, for example on a Guid that is already
                // taken. A failed entity left in the Added state would be retried by every later
                // SaveChanges.
                _context.Entry(user).State = EntityState.Detached;
            }
        }

        /// <summary>
        /// Uses the affected-row count: true once, then false when the Guid is already gone or was
        /// never stored.
        /// </summary>
        public bool RemoveUserByGuid(Guid guid) =>
            _context.Users.Where(user => user.Guid == guid).ExecuteDelete() > 0;

        /// <summary>
        /// Writes only FIO and GroupId. Returns the passed object without reading it back, or null
        /// when no row has that Guid.
        /// </summary>
        public UserDao UpdateUser(UserDao user) =>
            _context.Users.Where(it => it.Guid == user.Guid)
                .ExecuteUpdate(setters => setters.SetProperty(it => it.FIO, user.FIO).SetProperty(it => it.GroupId, user.GroupId)) > 0
                ? user : null;
    }
}
