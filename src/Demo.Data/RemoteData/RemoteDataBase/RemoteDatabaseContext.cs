/*
 * Maps groups and their students to PostgreSQL tables through EF Core. A group owns its users
 * through the required GroupId foreign key, and UserDao has no navigation back to the group. Each
 * new context instance checks the schema in its constructor and creates it if it is missing.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace Demo.Data.RemoteData.RemoteDataBase
{
    public class GroupDao
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<UserDao> Users { get; set; }
    }

    public class UserDao
    {
        public Guid Guid { get; set; }
        public string FIO { get; set; }
        public int GroupId { get; set; }
    }

    public class RemoteDatabaseContext : DbContext
    {
        public DbSet<GroupDao> Groups { get; set; }
        public DbSet<UserDao> Users { get; set; }

        // Создаёт таблицы при первом запуске, если их нет
        public RemoteDatabaseContext() => Database.EnsureCreated();

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder) =>
            optionsBuilder.UseNpgsql("Host=localhost;Database=presence;Username=postgres;Password=postgres");

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // UserDao has no Id property, so its Guid key is declared here; GroupDao's Id is found
            // by convention.
            modelBuilder.Entity<UserDao>().HasKey(user => user.Guid);
            modelBuilder.Entity<GroupDao>().HasMany(group => group.Users).WithOne().HasForeignKey(user => user.GroupId);
        }
    }
}
