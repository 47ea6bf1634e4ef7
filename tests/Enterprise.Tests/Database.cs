/*
 * Test fixture that creates a PostgreSQL database with a random name on the server given by
 * ERP_DB, or else the default connection. It points Dmo at that database, loads the plugins from
 * the test folder, runs the installer and signs in. As a collection fixture of "db", one instance
 * is shared by every class in that collection. Dispose drops the database again.
 */
using System;
using System.IO;
using System.Reflection;
using FendaVan.WebPluginFramework;
using FendaVan.WebPluginFramework.Install;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Npgsql;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>A fresh database for the test run, set up as the host sets it up, with a signed-in user.</summary>
    public class Database : IDisposable
    {
        /// <summary>
        /// The hex GUID makes the name lowercase letters, digits and underscores, so it needs no
        /// quoting in CREATE or DROP.
        /// </summary>
        public readonly string Name = "erp_test_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        private readonly string server;
        public readonly SetupResult Setup;

        public Database()
        {
            server = Environment.GetEnvironmentVariable("ERP_DB") ?? Dmo.DefaultConnectionString;
            // Connects through the server string itself, because the new database does not exist
            // yet.
            using (var c = new NpgsqlConnection(server)) { c.Open(); new NpgsqlCommand("CREATE DATABASE " + Name, c).ExecuteNonQuery(); }
            Dmo.ConnectionString = new NpgsqlConnectionStringBuilder(server) { Database = Name }.ConnectionString;
            Host.WebWorker.LoadPlugins(AppDomain.CurrentDomain.BaseDirectory);
            Setup = Installer.Setup(Console.Out);
            Host.WebWorker.SignIn("tester", "*");
        }

        public void Dispose()
        {
            // PostgreSQL refuses to drop a database that still has open connections, so pooled
            // ones are cleared first.
            NpgsqlConnection.ClearAllPools();
            using (var c = new NpgsqlConnection(server)) { c.Open(); new NpgsqlCommand("DROP DATABASE IF EXISTS " + Name, c).ExecuteNonQuery(); }
        }

        /// <summary>Runs work in a committed transaction.</summary>
        public static void Write(Action<IDmoSession> work)
        {
            // Commit runs only after work returns.
            using (var tc = new TransactionContext()) { work(tc.Session); tc.Commit(); }
        }
    }

    /// <summary>
    /// Binds the "db" collection name used by the test classes to the Database fixture.
    /// </summary>
    [CollectionDefinition("db")]
    public class DatabaseCollection : ICollectionFixture<Database> { }
}
