/*
 * Registers the database context, the group and user repositories, the use cases and the group
 * view model in a dependency-injection container through one extension method.
 */
using Demo.Data.Repository;
using Demo.Data.RemoteData.RemoteDataBase;
using Demo.Domain.UseCase;
using Microsoft.Extensions.DependencyInjection;
using Presence.Desktop.ViewModels;

namespace Presence.Desktop.DI
{
    public static class ServiceCollectionExtensions
    {
        public static void AddCommonService(this IServiceCollection collection)
        {
            collection.AddDbContext<RemoteDatabaseContext>();

            // Repositories are singletons shared for the app's lifetime, while use cases and the
            // view model are transient.
            collection.AddSingleton<IGroupRepository, SQLGroupRepositoryImpl>();
            collection.AddSingleton<IUserRepository, SQLUserRepositoryImpl>();

            collection.AddTransient<IGroupUseCase, GroupUseCase>();
            collection.AddTransient<IUserUseCase, UserUseCase>();

            collection.AddTransient<GroupViewModel>();
        }
    }
}
