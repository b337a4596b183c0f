/*
 * Collects SQL text through Append and AppendFormat, and on ToString rewrites one "@name"
 * parameter token, chosen by a per-database looked-up key, by removing text that matches a
 * looked-up pattern. The database kind is fixed at construction and read only in ToString.
 */
using System;
using System.Text;
using SqlSugar;
using System.Linq;
using System.Text.RegularExpressions;
using b3c5uQbiQqmUmk1YWwP;

namespace SqlSugarRepository
{
	/// <summary>
	/// Lambda语句组装类
	/// </summary>
	public class SqlBuilder
	{
		private StringBuilder _WhereSql = new StringBuilder();
		/// <summary>
		/// Stays null when the client type matches none of the four checks, so ToString then
		/// returns the text unchanged.
		/// </summary>
		private DbType? _DbType = null;
		public void Append(string sql)
		{
			_WhereSql.Append(sql);
		}
		public void AppendFormat(string sql, params object[] args)
		{
			_WhereSql.AppendFormat(sql, args);
		}
		public override string ToString()
		{
			string whereSql = _WhereSql.ToString();
			string pattern = @"@\w+";
			// Text without any "@word" token, or a database kind outside the four cases, is
			// returned exactly as built.
			if (Regex.IsMatch(whereSql, pattern))
			{
				var matches = Regex.Matches(whereSql, pattern).Cast<Match>().Select(it => it.Value).ToArray();
				switch (_DbType)
				{
					case DbType.MySql:
						whereSql = ResolveFragment(LookupText(40100), whereSql, matches);
						break;
					case DbType.Oracle:
						whereSql = ResolveFragment(LookupText(40124), whereSql, matches);
						break;
					case DbType.SqlServer:
						whereSql = ResolveFragment(LookupText(40050), whereSql, matches);
						break;
					case DbType.Sqlite:
						whereSql = ResolveFragment(LookupText(40074), whereSql, matches);
						break;

				}
			}
			return whereSql;
		}

		private static string ResolveFragment(string key, string sql, string[] matches)
		{
			// SingleOrDefault throws if two tokens contain the key; with none, the second lookup
			// is tried, and failing that the whole clause is used.
			string fragment = matches.Where(it => it.Contains(key)).SingleOrDefault();
			if (fragment == null)
			{
				fragment = matches.Where(it => it.Contains(LookupText(40190))).SingleOrDefault();
			}
			if (fragment == null)
			{
				fragment = sql;
			}
			if (fragment == null)
			{
				return sql;
			}
			// Every match of the looked-up pattern is removed from the fragment, not just the first,
			// and the cleaned fragment takes its place in the clause.
			return sql.Replace(fragment, Regex.Replace(fragment, LookupText(40150), ""));
		}

		private static string LookupText(int id)
		{
			return ResourceLookup.Sla8iaY2ch(id);
		}

		public SqlBuilder(DbRepository db)
		{
			_DbType = db._Db.DbType;
		}
		public SqlBuilder(ISqlSugarClient db)
		{
			if (db is SqlServerClient)
			{
				_DbType = DbType.SqlServer;
			}
			else if (db is SqlSugarClientAdapter)
			{
				_DbType = DbType.MySql;
			}
			else if (db is SqliteClient)
			{
				_DbType = DbType.Sqlite;
			}
			else if (db is OracleClient)
			{
				_DbType = DbType.Oracle;
			}
		}

		/// <summary>
		/// Private, so callers must construct through one of the database-taking constructors.
		/// </summary>
		private SqlBuilder()
		{
		}
	}
}
