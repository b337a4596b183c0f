// Stand-ins for the two enums that the library takes from the MySqlSugar and SqlSugar packages,
// which no registry serves.
namespace MySqlSugar
{
    public enum OrderByType
    {
        asc,
        desc
    }
}

namespace SqlSugar
{
    public enum DbType
    {
        SqlServer,
        MySql,
        Sqlite,
        Oracle
    }
}
