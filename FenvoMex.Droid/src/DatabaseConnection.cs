/*
 * Gives the app its Android SQLite connection through the Forms DependencyService. Each
 * DbConnection call opens a new connection to FenvoMex.db3 in the app's personal folder.
 */
using System.IO;
using SQLite;
using Xamarin.Forms;

[assembly: Dependency(typeof(FenvoMex.Droid.DatabaseConnection))]
namespace FenvoMex.Droid
{
   public class DatabaseConnection : IDatabaseConnection
   {
      public SQLiteConnection DbConnection()
      {
         var documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
         return new SQLiteConnection(Path.Combine(documentsPath, "FenvoMex.db3"));
      }
   }
}
