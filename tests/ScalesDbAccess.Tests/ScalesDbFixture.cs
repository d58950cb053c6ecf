/*
 * Builds a fresh Firebird database for the tests. It overwrites any file at the connection string,
 * then runs the schema script scales.sql from the output directory followed by seed rows, in one
 * batch. Graph, Text and the graph times are public so tests can compare what ScalesData returns
 * with what was stored.
 */
using System;
using System.IO;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;

namespace ScalesDbAccess.Tests
{
    // A fresh database on the Firebird server: db/scales.sql and a few rows of the registration journal and events.
    public class ScalesDbFixture
    {
        /// <summary>
        /// Five seconds apart.
        /// </summary>
        public static readonly DateTime GraphTime1 = new DateTime(2026, 11, 2, 8, 10, 0);
        public static readonly DateTime GraphTime2 = new DateTime(2026, 11, 2, 8, 10, 5);
        /// <summary>
        /// Holds a double quote, tab, backslash and newline but no single quote, so it fits a
        /// single-quoted SQL literal unescaped.
        /// </summary>
        public const string Text = "say \"hi\"\tC:\\scales\n";

        /// <summary>
        /// SCALES_TEST_DB overrides the local default.
        /// </summary>
        public readonly string ConnectionString = Environment.GetEnvironmentVariable("SCALES_TEST_DB")
            ?? "DataSource=localhost;Database=/tmp/scales_test.fdb;User=SYSDBA;Password=masterkey";

        /// <summary>
        /// Layout: a 4-byte int count (2), two 4-byte float weights, then two 8-byte OLE Automation
        /// dates, 28 bytes in all, in the machine's byte order.
        /// </summary>
        public readonly byte[] Graph = BitConverter.GetBytes(2)
            .Concat(BitConverter.GetBytes(100.5f)).Concat(BitConverter.GetBytes(200f))
            .Concat(BitConverter.GetBytes(GraphTime1.ToOADate())).Concat(BitConverter.GetBytes(GraphTime2.ToOADate()))
            .ToArray();

        public ScalesDbFixture()
        {
            // Written as a Firebird hex binary literal, two hex digits per byte.
            string graph = "x'" + Convert.ToHexString(Graph) + "'";
            // Rows 2 and 3 omit COMP and GRAPHIC_VES. Events 1 and 3 share FIRMA "Alpha" so the
            // date range decides the filter result.
            string rows =
                "insert into SP_TYPEVENTS_REG values (1, 'Weighing');\n" +
                "insert into SP_EVENTS_REG values (1, 'Calibration', 1);\n" +
                "insert into SP_EVENTS_REG values (2, 'Zero', 1);\n" +
                "insert into SP_REG (CODE, \"DATE\", \"TIME\", EVENS_REG, COMMENTS, COMP, DATETIME_UPDATE, GRAPHIC_VES)" +
                " values (1, '2026-11-02', '08:00:00', 1, 'first check', '" + Text + "', '2026-11-02 08:00:00.125', " + graph + ");\n" +
                "insert into SP_REG (CODE, \"DATE\", \"TIME\", EVENS_REG, COMMENTS, DATETIME_UPDATE)" +
                " values (2, '2026-11-30', '18:00:00', 2, 'second check', '2026-11-30 18:00:00');\n" +
                "insert into SP_REG (CODE, \"DATE\", \"TIME\", EVENS_REG, COMMENTS, DATETIME_UPDATE)" +
                " values (3, '2026-12-01', '10:00:00', 1, 'third check', '2026-12-01 10:00:00');\n" +
                "insert into EVENTS (CODE, \"DATE\", \"TIME\", FIRMA, DOC_NUMB, DATETIME_UPDATE, GRAPHIC_VES)" +
                " values (1, '2026-11-02', '08:10:00', 'Alpha', '" + Text + "', '2026-11-02 08:15:00.125', " + graph + ");\n" +
                "insert into EVENTS (CODE, \"DATE\", \"TIME\", FIRMA, DATETIME_UPDATE)" +
                " values (2, '2026-11-30', '18:10:00', 'Beta', '2026-11-30 18:15:00');\n" +
                "insert into EVENTS (CODE, \"DATE\", \"TIME\", FIRMA, DATETIME_UPDATE)" +
                " values (3, '2026-12-01', '10:10:00', 'Alpha', '2026-12-01 10:15:00');\n";

            FbConnection.CreateDatabase(ConnectionString, overwrite: true);
            using (FbConnection conn = new FbConnection(ConnectionString))
            {
                // The seed rows follow the schema so their tables exist first; Parse splits the
                // text into statements.
                FbScript script = new FbScript(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scales.sql")) + rows);
                script.Parse();
                FbBatchExecution batch = new FbBatchExecution(conn);
                batch.AppendSqlStatements(script);
                batch.Execute();
            }
        }
    }
}
