/*
 * Opens a SQLite connection to a database file in the personal folder and creates the Device and
 * DrarofenRegistration tables if needed.
 */
using SQLite;
using System;
using System.IO;
using Zenriria.Model;

namespace Zenriria.DAL
{
    public class BaseDAL
    {
        protected SQLiteConnection Connection { get; set; }
        /// <summary>
        /// Static, so every instance and subclass serializes its database calls on one lock, even
        /// though each instance opens its own connection.
        /// </summary>
        protected static object locker = new object();

        public BaseDAL()
        {
            Connection = new SQLiteConnection(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "AanUit.db"), false);
            lock (locker)
            {
                Connection.CreateTable<Device>();
                Connection.CreateTable<DrarofenRegistration>();
            }
        }

       
    }
}
