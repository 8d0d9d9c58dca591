/*
 * Shared test setup: a headless Avalonia app built from Program's builder, a DI provider assembled
 * like App's, and database helpers that each open and dispose their own context. All test classes
 * use one PostgreSQL database and run one after another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Headless;
using Demo.Data.RemoteData.RemoteDataBase;
using Microsoft.Extensions.DependencyInjection;
using Presence.Desktop;
using Presence.Desktop.DI;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(Presence.Tests.TestData))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Presence.Tests
{
    // Группа со студентами в PostgreSQL и провайдер, собранный как в App
    public static class TestData
    {
        /// <summary>
        /// Used by the AvaloniaTestApplication attribute: the app's own builder, run on the
        /// headless platform.
        /// </summary>
        public static AppBuilder BuildAvaloniaApp() => Program.BuildAvaloniaApp().UseHeadless(new AvaloniaHeadlessPlatformOptions());

        public static IServiceProvider NewProvider()
        {
            var services = new ServiceCollection();
            services.AddCommonService();
            return services.BuildServiceProvider();
        }

        public static int NewGroup(params string[] fios)
        {
            using var context = new RemoteDatabaseContext();
            // A Guid in the name keeps each group's name distinct. Users added through the
            // navigation get the group's GroupId on save, so NewGroup("A", "B") stores one group
            // row and two user rows.
            var group = new GroupDao { Name = "test " + Guid.NewGuid(), Users = fios.Select(fio => new UserDao { FIO = fio }).ToList() };
            context.Groups.Add(group);
            context.SaveChanges();
            return group.Id;
        }

        /// <summary>
        /// Reads straight from the database, bypassing the use cases, and sorts so that checks do
        /// not depend on row order.
        /// </summary>
        public static List<string> StoredFios(int groupId)
        {
            using var context = new RemoteDatabaseContext();
            return context.Users.Where(user => user.GroupId == groupId).Select(user => user.FIO).OrderBy(fio => fio).ToList();
        }
    }
}
