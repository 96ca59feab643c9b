/*
 * Integration tests for AdpCommand against a PostgreSQL database reached through the Npgsql
 * provider. xUnit builds a new instance for each test, so the constructor recreates table
 * adp_test_item with rows (1 uno), (2 due), (3 tre) before every test, and Dispose drops it
 * afterwards. The tests cover the execute methods, named and auto-named parameters, transactions,
 * Connection and Transaction set through IDbCommand, the static audit events and the AdpType
 * mapping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Advanced.Data.Interfaces;
using Advanced.Data.Provider;
using Xunit;

namespace DvrDesign.Tests.AdvancedDataProvider
{
    public class AdpCommandTests : IDisposable
    {
        /// <summary>
        /// The DVRDESIGN_DB environment variable overrides the local default, so the tests can
        /// point at another server without changing code.
        /// </summary>
        static readonly string Cs = Environment.GetEnvironmentVariable("DVRDESIGN_DB")
            ?? "Host=localhost;Port=5432;Database=dvrdesign;Username=dvrdesign;Password=dvrdesign";

        readonly AdpConnection conn;

        public AdpCommandTests()
        {
            // DefaultProvider is static, so it is set before the first AdpConnection is built and
            // stays in force for every connection in the process.
            AdpConnection.DefaultProvider = AdpProvider.CreateProvider("Npgsql");
            conn = new AdpConnection(Cs);
            // Dropping first lets the CREATE succeed even if a previous run left the table behind;
            // the three inserted rows are the data every assertion below counts on.
            new AdpCommand("DROP TABLE IF EXISTS adp_test_item; CREATE TABLE adp_test_item (id integer PRIMARY KEY, name varchar(40));" +
                " INSERT INTO adp_test_item VALUES (1, 'uno'), (2, 'due'), (3, 'tre')", conn).ExecuteNonQuery();
        }

        public void Dispose()
        {
            // Dropping the table here keeps rows inserted by one test from reaching the next test.
            new AdpCommand("DROP TABLE IF EXISTS adp_test_item", conn).ExecuteNonQuery();
            conn.Close();
        }

        long Count()
        {
            // PostgreSQL returns count(*) as bigint, which arrives as a long, hence the cast.
            return (long)new AdpCommand("SELECT count(*) FROM adp_test_item", conn).ExecuteScalar();
        }

        [Fact]
        public void ExecuteNonQuery_WithConnectionString_RunsWithParameters()
        {
            // This command is given the connection string rather than conn, so it runs on a
            // connection of its own; the test closes that connection through cmd.Connection once
            // the update is done.
            AdpCommand cmd = new AdpCommand("UPDATE adp_test_item SET name = @name WHERE id > @id", Cs);
            // The three-argument CreateParameter sets name, type and size and leaves the value to
            // be assigned; the two-argument form below sets the value directly.
            cmd.CreateParameter("name", DbType.String, 40).Value = "molti";
            cmd.CreateParameter("id", 1);
            // The filter id > 1 matches rows 2 and 3, so two rows are reported as affected.
            Assert.Equal(2, cmd.ExecuteNonQuery());
            cmd.Connection.Close();
            // The check reads through the test's own connection, which shows that the update is
            // visible outside the command's connection.
            Assert.Equal("molti", new AdpCommand("SELECT name FROM adp_test_item WHERE id = 3", conn).ExecuteScalar());
        }

        [Fact]
        public void ExecuteScalar_ReturnsFirstValue()
        {
            AdpCommand cmd = new AdpCommand("SELECT name FROM adp_test_item WHERE id = @id", conn);
            cmd.CreateParameter("id", 2);
            Assert.Equal("due", cmd.ExecuteScalar());
        }

        [Fact]
        public void ExecuteReader_ReadsRows()
        {
            AdpCommand cmd = new AdpCommand("SELECT id, name FROM adp_test_item WHERE id >= @id ORDER BY id", conn);
            cmd.CreateParameter("id", 2);
            List<string> names = new List<string>();
            // Columns are read once by ordinal and once through GetOrdinal; with id >= 2 the
            // concatenated id and name give "2due" and "3tre" in ORDER BY order.
            using (IAdpDataReader reader = cmd.ExecuteReader())
                while (reader.Read())
                    names.Add(reader.GetInt32(0) + reader.GetString(reader.GetOrdinal("name")));
            Assert.Equal(new[] { "2due", "3tre" }, names);
        }

        [Fact]
        public void ExecuteDataSet_And_ExecuteDataTable_FillTables()
        {
            AdpCommand cmd = new AdpCommand("SELECT id, name FROM adp_test_item WHERE id <> @id ORDER BY id", conn);
            cmd.CreateParameter("id", 2);
            // The filter id <> 2 leaves rows 1 and 3, so Rows[1] of the named table is "tre";
            // without a name the result is found at Tables[0].
            DataSet ds = cmd.ExecuteDataSet("voci");
            Assert.Equal("tre", ds.Tables["voci"].Rows[1]["name"]);
            Assert.Equal(2, cmd.ExecuteDataSet().Tables[0].Rows.Count);
            Assert.Equal(2, cmd.ExecuteDataTable().Rows.Count);
            Assert.Equal("uno", cmd.ExecuteDataTable("voci").Rows[0]["name"]);
        }

        [Fact]
        public void ExecuteDataTable_WithoutResultSet_Throws()
        {
            AdpCommand cmd = new AdpCommand("UPDATE adp_test_item SET name = 'x' WHERE id = 0", conn);
            // An UPDATE produces no result set, so asking ExecuteDataTable for a table leads to
            // IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => cmd.ExecuteDataTable());
        }

        [Theory]
        [InlineData(true, 4)]
        [InlineData(false, 3)]
        public void Transaction_CommitKeepsAndRollbackDiscards(bool commit, long expected)
        {
            // Inside the transaction the count is 4; afterwards a commit keeps the inserted row
            // (4) and a rollback removes it (3).
            AdpTransaction tx = conn.BeginTransaction();
            AdpCommand cmd = new AdpCommand("INSERT INTO adp_test_item (id, name) VALUES (@id, @name)", conn, tx);
            cmd.CreateParameter("id", 4);
            cmd.CreateParameter("name", "quattro");
            cmd.ExecuteNonQuery();
            // The count is run with tx so it can see the row that has not been committed yet.
            Assert.Equal(4L, (long)new AdpCommand("SELECT count(*) FROM adp_test_item", conn, tx).ExecuteScalar());
            if (commit) tx.Commit(); else tx.Rollback();
            Assert.Equal(expected, Count());
        }

        [Fact]
        public void ConnectionAndTransaction_SetThroughIDbCommand_RunTheStatementThere()
        {
            // A second connection with its own transaction: if the insert had run on conn instead,
            // it would not have been rolled back and the count would be 4.
            AdpConnection altra = new AdpConnection(Cs);
            altra.Open();
            AdpTransaction tx = altra.BeginTransaction();
            IDbCommand cmd = new AdpCommand("INSERT INTO adp_test_item (id, name) VALUES (4, 'quattro')", conn);
            cmd.Connection = altra;
            cmd.Transaction = tx;
            cmd.ExecuteNonQuery();
            tx.Rollback();
            altra.Close();
            Assert.Equal(3L, Count());
        }

        [Fact]
        public void AuditEvents_FireOnceWithParameters_UnnamedOnesAutoNamed()
        {
            List<string> log = new List<string>();
            // The events are static, so every subscription is removed in the finally block;
            // otherwise the handlers would stay attached and write to this log during other tests.
            AdpCommand.ExecuteQueryEventHandler ins = (s, e) => log.Add("I " + e.Parameters["param1"] + " " + e.Parameters["param2"] + " " + e.User);
            AdpCommand.ExecuteQueryEventHandler upd = (s, e) => log.Add("U " + e.Parameters["id"] + " " + e.SqlQuery);
            AdpCommand.ExecuteQueryEventHandler del = (s, e) => log.Add("D " + e.Parameters.Count);
            AdpCommand.ExecuteInsert += ins;
            AdpCommand.ExecuteUpdate += upd;
            AdpCommand.ExecuteDelete += del;
            try
            {
                // CreateParameter() without a name gives auto-named parameters param1 and param2,
                // in creation order, which match the placeholders in the SQL.
                AdpCommand insert = new AdpCommand("INSERT INTO adp_test_item (id, name) VALUES (@param1, @param2)", conn);
                insert.CreateParameter().Value = 5;
                insert.CreateParameter().Value = "cinque";
                Assert.Equal(1, insert.ExecuteNonQuery());

                AdpCommand update = new AdpCommand("UPDATE adp_test_item SET name = 'x' WHERE id = @id RETURNING name", conn);
                update.CreateParameter("id", 5);
                // RETURNING makes the UPDATE produce a result set; running it through
                // ExecuteDataTable still raises ExecuteUpdate, as the expected log shows.
                Assert.Equal("x", update.ExecuteDataTable().Rows[0][0]);

                AdpCommand delete = new AdpCommand("DELETE FROM adp_test_item WHERE id = @id", conn);
                delete.CreateParameter("id", 5);
                delete.ExecuteNonQuery();
                // A SELECT raises none of the three events, so the log holds exactly three
                // entries; e.User matches Environment.UserName.
                new AdpCommand("SELECT count(*) FROM adp_test_item", conn).ExecuteScalar();
            }
            finally
            {
                AdpCommand.ExecuteInsert -= ins;
                AdpCommand.ExecuteUpdate -= upd;
                AdpCommand.ExecuteDelete -= del;
            }
            Assert.Equal(new[] { "I 5 cinque " + Environment.UserName,
                "U 5 UPDATE adp_test_item SET name = 'x' WHERE id = @id RETURNING name", "D 1" }, log);
        }

        [Fact]
        public void AuditEvent_FiresBeforeTheStatement_EvenWhenItFails()
        {
            int fired = 0;
            AdpCommand.ExecuteQueryEventHandler ins = (s, e) => fired++;
            AdpCommand.ExecuteInsert += ins;
            try
            {
                // Id 1 already exists, so the insert breaks the primary key and throws; the count
                // of 1 shows that the event was raised before the statement ran.
                AdpCommand insert = new AdpCommand("INSERT INTO adp_test_item (id, name) VALUES (@id, 'doppio')", conn);
                insert.CreateParameter("id", 1);
                Assert.ThrowsAny<System.Data.Common.DbException>(() => insert.ExecuteNonQuery());
            }
            finally
            {
                AdpCommand.ExecuteInsert -= ins;
            }
            Assert.Equal(1, fired);
        }

        [Fact]
        public void AdpType_SetsDbTypeByName_ProviderWithoutSqlOrOracleTypeRejectsOthers()
        {
            // The cast to AdpParameter gives access to AdpType. Date maps to DbType.Date and reads
            // back unchanged, while NVarChar is rejected with ArgumentException on this provider.
            AdpParameter parameter = (AdpParameter)new AdpCommand("SELECT 1", conn).CreateParameter();
            parameter.AdpType = AdpType.Date;
            Assert.Equal(DbType.Date, parameter.DbType);
            Assert.Equal(AdpType.Date, parameter.AdpType);
            Assert.Throws<ArgumentException>(() => parameter.AdpType = AdpType.NVarChar);
        }
    }
}
