// Stand-in for the OLE DB parameter types the callers set (values as in OLE DB).
namespace OleDbSqlite
{
    public enum OleDbType
    {
        Empty = 0,
        Integer = 3,
        Double = 5,
        Date = 7,
        Boolean = 11,
        Variant = 12,
    }
}
