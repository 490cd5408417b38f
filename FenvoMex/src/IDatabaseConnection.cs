/*
 * Contract for anything that hands out a SQLite connection on request.
 */
using SQLite;

namespace FenvoMex
{
    public interface IDatabaseConnection
    {
        SQLiteConnection DbConnection();

    }

}
