// Stand-in for the query building of the OracleSugar and SQLiteSugar packages, which no registry
// serves; both engines' Queryable<T> share it. Written from the library's adapters only: it turns
// their lambdas and SQL text into SQL and runs it on SQLite through System.Data.SQLite.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace SugarEngine
{
    /// <summary>
    /// One query being built: its table, joins, conditions, order and select list, and the values
    /// of its parameters. A table's name is its type's name and its alias is the name of the
    /// lambda parameter that stands for it; columns are property names.
    /// </summary>
    public class QueryBuilder
    {
        private readonly string connectionString;
        private readonly char parameterPrefix;
        private readonly string tableName;
        private string tableAlias;
        private readonly List<string> joins = new List<string>();
        private readonly List<string> conditions = new List<string>();
        private readonly List<string> orders = new List<string>();
        private string selectList;
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public QueryBuilder(string connectionString, char parameterPrefix, string tableName)
        {
            this.connectionString = connectionString;
            this.parameterPrefix = parameterPrefix;
            this.tableName = tableName;
        }

        /// <summary>
        /// Joins the table of the lambda's last parameter ON the lambda's body.
        /// </summary>
        public void Join(LambdaExpression expression, string joinKeyword)
        {
            NameTable(expression);
            ParameterExpression joined = expression.Parameters.Last();
            joins.Add(joinKeyword + " JOIN " + joined.Type.Name + " " + joined.Name + " ON " + Translate(expression.Body));
        }

        public void Where(LambdaExpression expression)
        {
            NameTable(expression);
            conditions.Add(Translate(expression.Body));
        }

        /// <summary>
        /// The text is taken as it is; whereObj's properties bind its parameters by name.
        /// </summary>
        public void Where(string whereString, object whereObj)
        {
            conditions.Add("(" + whereString + ")");
            if (whereObj == null)
            {
                return;
            }
            foreach (PropertyInfo property in whereObj.GetType().GetProperties())
            {
                parameters[parameterPrefix + property.Name] = property.GetValue(whereObj, null);
            }
        }

        public void OrderBy(LambdaExpression expression, string direction)
        {
            NameTable(expression);
            orders.Add(Translate(expression.Body) + " " + direction);
        }

        public void Select(string selectValue)
        {
            selectList = selectValue;
        }

        /// <summary>
        /// A member gives one column; new { ... } and new T { ... } give a column for each member,
        /// named as that member.
        /// </summary>
        public void Select(LambdaExpression expression)
        {
            NameTable(expression);
            Expression body = expression.Body;
            if (body is NewExpression created && created.Members != null)
            {
                selectList = string.Join(", ", created.Arguments.Select((argument, i) => Translate(argument) + " AS " + created.Members[i].Name));
            }
            else if (body is MemberInitExpression initialized)
            {
                selectList = string.Join(", ", initialized.Bindings.Cast<MemberAssignment>().Select(binding => Translate(binding.Expression) + " AS " + binding.Member.Name));
            }
            else
            {
                selectList = Translate(body);
            }
        }

        /// <summary>
        /// Runs function(fieldName) over the query built so far, or over its projection once a
        /// select list is set, and converts the value to TResult; no value gives default(TResult).
        /// </summary>
        public TResult Aggregate<TResult>(string function, string fieldName)
        {
            string aggregate = "SELECT " + function + "(" + fieldName + ") ";
            string sql = selectList == null ? aggregate + FromClause() : aggregate + "FROM (" + QueryText() + ")";
            object value;
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    command.Parameters.AddWithValue(parameter.Key, parameter.Value);
                }
                connection.Open();
                value = command.ExecuteScalar();
            }
            if (value == null || value is DBNull)
            {
                return default(TResult);
            }
            Type type = Nullable.GetUnderlyingType(typeof(TResult)) ?? typeof(TResult);
            return (TResult)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private string QueryText()
        {
            string order = orders.Count == 0 ? "" : " ORDER BY " + string.Join(", ", orders);
            return "SELECT " + (selectList ?? "*") + " " + FromClause() + order;
        }

        private string FromClause()
        {
            string from = "FROM " + tableName + (tableAlias == null ? "" : " " + tableAlias);
            foreach (string join in joins)
            {
                from += " " + join;
            }
            return conditions.Count == 0 ? from : from + " WHERE " + string.Join(" AND ", conditions);
        }

        private void NameTable(LambdaExpression expression)
        {
            if (tableAlias == null)
            {
                tableAlias = expression.Parameters[0].Name;
            }
        }

        private string Translate(Expression node)
        {
            switch (node.NodeType)
            {
                case ExpressionType.Convert:
                case ExpressionType.ConvertChecked:
                    return Translate(((UnaryExpression)node).Operand);
                case ExpressionType.Not:
                    return "NOT " + Translate(((UnaryExpression)node).Operand);
                case ExpressionType.AndAlso:
                    return Binary(node, "AND");
                case ExpressionType.OrElse:
                    return Binary(node, "OR");
                case ExpressionType.Equal:
                    return Binary(node, "=");
                case ExpressionType.NotEqual:
                    return Binary(node, "<>");
                case ExpressionType.LessThan:
                    return Binary(node, "<");
                case ExpressionType.LessThanOrEqual:
                    return Binary(node, "<=");
                case ExpressionType.GreaterThan:
                    return Binary(node, ">");
                case ExpressionType.GreaterThanOrEqual:
                    return Binary(node, ">=");
                case ExpressionType.MemberAccess when ((MemberExpression)node).Expression is ParameterExpression table:
                    return table.Name + "." + ((MemberExpression)node).Member.Name;
                default:
                    return AddParameter(node);
            }
        }

        /// <summary>
        /// A comparison with null becomes IS NULL or IS NOT NULL.
        /// </summary>
        private string Binary(Expression node, string sqlOperator)
        {
            BinaryExpression binary = (BinaryExpression)node;
            string left = Translate(binary.Left);
            string right = Translate(binary.Right);
            if ((left == "NULL" || right == "NULL") && (sqlOperator == "=" || sqlOperator == "<>"))
            {
                return (left == "NULL" ? right : left) + (sqlOperator == "=" ? " IS NULL" : " IS NOT NULL");
            }
            return "(" + left + " " + sqlOperator + " " + right + ")";
        }

        /// <summary>
        /// Evaluates a part of the lambda that names no table, such as a captured variable, and
        /// binds its value as a parameter.
        /// </summary>
        private string AddParameter(Expression node)
        {
            object value = node is ConstantExpression constant ? constant.Value : Expression.Lambda(node).Compile().DynamicInvoke();
            if (value == null)
            {
                return "NULL";
            }
            string name = parameterPrefix + "p" + parameters.Count;
            parameters[name] = value;
            return name;
        }
    }
}
