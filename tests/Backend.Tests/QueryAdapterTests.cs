/*
 * Checks that the SQLite and Oracle clients run the same query chain against one SQLite file and
 * give the same results. The chain covers joins, lambda and text filters with named parameters,
 * ordering, projections, and Max or Min. Each call to Students creates a new database file in the
 * temp folder with two schools and six students, one with no school. It returns a queryable over
 * Student from the chosen client, and both clients get that file's connection string.
 */
using System;
using System.Data.SQLite;
using System.IO;
using SqlSugarRepository;
using Xunit;

namespace Backend.Tests
{
    public class Student
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Age { get; set; }
        /// <summary>
        /// Nullable so the sixth student's NULL school can be read; the default-join and
        /// null-filter checks rely on that row.
        /// </summary>
        public int? SchoolId { get; set; }
    }

    public class School
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// The Oracle adapter and the SQLite wrapper, each through its client, over
    /// one small SQLite file.
    /// </summary>
    public class QueryAdapterTests
    {
        public static readonly TheoryData<string> Engines = new TheoryData<string> { "sqlite", "oracle" };

        private static ISugarQueryable<Student> Students(string engine)
        {
            // A new file per call, so no test sees rows another test made.
            string connectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid().ToString("N") + ".db");
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                new SQLiteCommand(
                    "CREATE TABLE School (Id INTEGER, Name TEXT);" +
                    "INSERT INTO School VALUES (1, 'North'), (2, 'South');" +
                    "CREATE TABLE Student (Id INTEGER, Name TEXT, Age INTEGER, SchoolId INTEGER);" +
                    "INSERT INTO Student VALUES (1, 'Ann', 10, 1), (2, 'Bob', 12, 1), (3, 'Cid', 15, 2), (4, 'Dan', 17, 2), (5, 'Eve', 19, 2), (6, 'Fay', 8, NULL);",
                    connection).ExecuteNonQuery();
            }
            return engine == "oracle" ? new OracleClient(connectionString).Queryable<Student>() : new SqliteClient(connectionString).Queryable<Student>();
        }

        private static string Prefix(string engine)
        {
            // The parameter marker in text filters: ':' for the oracle client and '@' for SQLite.
            return engine == "oracle" ? ":" : "@";
        }

        [Theory, MemberData(nameof(Engines))]
        public void JoinWhereOrderThenMaxAndMin(string engine)
        {
            int olderThan = 14;
            // Joined rows older than 14 are Cid 15, Dan 17 and Eve 19, all at South. The text
            // filter then drops Id 5 (Eve), leaving Max 17, Min 15 and the name maximum Dan.
            // olderThan is a captured local, so its value must be read from the closure.
            ISugarQueryable<Student> query = Students(engine)
                .JoinTable<School>((s, sc) => s.SchoolId == sc.Id)
                .Where<School>((s, sc) => s.Age > olderThan && s.Name != null)
                .Where<School>("sc.Name = " + Prefix(engine) + "school AND s.Id <> " + Prefix(engine) + "skip", new { school = "South", skip = 5 })
                .OrderBy<School>((s, sc) => s.Age, OrderByType.desc);

            Assert.Equal(17, query.Max<int>("s.Age"));
            Assert.Equal(15, query.Min<int>("s.Age"));
            Assert.Equal("Dan", query.Select((Student s, School sc) => new { Pupil = s.Name, Years = s.Age }).Max<string>("Pupil"));
        }

        [Theory, MemberData(nameof(Engines))]
        public void JoinTypeAndSelectTextReachTheEngine(string engine)
        {
            // With no join type the row without a school is kept, so the minimum is Fay's 8, as a
            // left join gives. JoinType.INNER drops her, leaving Ann's 10.
            Assert.Equal(8, Students(engine).JoinTable<School>((s, sc) => s.SchoolId == sc.Id).Min<int>("s.Age"));
            Assert.Equal(10, Students(engine).JoinTable<School>((s, sc) => s.SchoolId == sc.Id, JoinType.INNER).Min<int>("s.Age"));
            // A two-type filter works without JoinTable. s.SchoolId == null must become IS NULL,
            // since = NULL matches no row in SQL, so only Fay remains under the alias Pupil.
            Assert.Equal("Fay", Students(engine).Where<School>((s, sc) => s.SchoolId == null).Select<string>("s.Name AS Pupil").Min<string>("Pupil"));
        }
    }
}
