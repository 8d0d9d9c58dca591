/*
 * Maps domain users to UserDao and forwards each call to the user repository.
 */
using System;
using Demo.Data.RemoteData.RemoteDataBase;
using Demo.Data.Repository;
using Demo.Domain.Models;

namespace Demo.Domain.UseCase
{
    public class UserUseCase : IUserUseCase
    {
        private readonly IUserRepository _repositoryUserImpl;

        public UserUseCase(IUserRepository repositoryUserImpl) => _repositoryUserImpl = repositoryUserImpl;

        /// <summary>
        /// Only Group.ID is read, so Group must be non-null; Group.Name is ignored.
        /// </summary>
        private static UserDao ToDao(User user) => new UserDao { Guid = user.Guid, FIO = user.FIO, GroupId = user.Group.ID };

        public bool CreateUser(User user) => _repositoryUserImpl.CreateUser(ToDao(user));

        public bool RemoveUserByGuid(Guid guid) => _repositoryUserImpl.RemoveUserByGuid(guid);

        /// <summary>
        /// On success this returns the same object that was passed in, not data read back from the
        /// database.
        /// </summary>
        public User UpdateUser(User user) => _repositoryUserImpl.UpdateUser(ToDao(user)) == null ? null : user;
    }
}
