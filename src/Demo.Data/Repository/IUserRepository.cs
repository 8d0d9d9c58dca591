/*
 * Data-layer contract for creating single UserDao rows, deleting them by Guid and updating them.
 */
using System;
using Demo.Data.RemoteData.RemoteDataBase;

namespace Demo.Data.Repository
{
    public interface IUserRepository
    {
        bool CreateUser(UserDao user);
        bool RemoveUserByGuid(Guid guid);
        UserDao UpdateUser(UserDao user);
    }
}
