/*
 * Domain-level contract for creating, deleting and updating a single student.
 */
using System;
using Demo.Domain.Models;

namespace Demo.Domain.UseCase
{
    public interface IUserUseCase
    {
        bool CreateUser(User user);
        bool RemoveUserByGuid(Guid guid);
        User UpdateUser(User user);
    }
}
