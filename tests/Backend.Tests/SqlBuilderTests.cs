/*
 * Checks the text a SqlBuilder produces, built from each of four clients, either directly or
 * through a DbRepository wrapping that client. Append and AppendFormat must simply concatenate.
 * Given text holding four marker parameters, each client must rewrite only the marker for its own
 * engine and leave the other three as written.
 */
using SqlSugarRepository;
using Xunit;
using static b3c5uQbiQqmUmk1YWwP.ResourceLookup;

namespace Backend.Tests
{
    /// <summary>
    /// SQL text built for the engine of each client.
    /// </summary>
    public class SqlBuilderTests
    {
        /// <summary>
        /// Order matters: client i is paired with markers[i] in the marker test.
        /// </summary>
        private static readonly ISqlSugarClient[] Clients = { new SqlServerClient(), new SqlSugarClientAdapter(), new SqliteClient(""), new OracleClient("") };

        [Fact]
        public void GivesBackTheAppendedAndFormattedText()
        {
            foreach (ISqlSugarClient client in Clients)
            {
                foreach (SqlBuilder builder in new[] { new SqlBuilder(client), new SqlBuilder(new DbRepository(client)) })
                {
                    builder.Append("SELECT * FROM Student");
                    builder.AppendFormat(" WHERE Id = {0} AND Name = '{1}'", 5, "Ann");
                    Assert.Equal("SELECT * FROM Student WHERE Id = 5 AND Name = 'Ann'", builder.ToString());
                }
            }
        }

        [Fact]
        public void EachClientResolvesTheMarkerOfItsOwnEngine()
        {
            string[] markers = { "@s" + Sla8iaY2ch(40050), "@m" + Sla8iaY2ch(40100), "@l" + Sla8iaY2ch(40074), "@o" + Sla8iaY2ch(40124) };
            for (int i = 0; i < markers.Length; i++)
            {
                // Each marker ends with an underscore and then the lookup-40150 text. The expected
                // result keeps the underscore and drops that text only for the matching client.
                markers[i] += "_" + Sla8iaY2ch(40150);
            }
            string text = "SELECT * FROM t WHERE d > " + string.Join(" OR d > ", markers);
            for (int i = 0; i < Clients.Length; i++)
            {
                foreach (SqlBuilder builder in new[] { new SqlBuilder(Clients[i]), new SqlBuilder(new DbRepository(Clients[i])) })
                {
                    builder.Append(text);
                    Assert.Equal(text.Replace(markers[i], markers[i].Replace(Sla8iaY2ch(40150), "")), builder.ToString());
                }
            }
        }
    }
}
