using System;
using System.Linq;
using Zenriria.Model;

namespace Zenriria.DAL
{
    public class RegistrationDAL : BaseDAL
    {

        /// <summary>
        /// saves DrarofenRegistration into the database
        /// </summary>
        /// <param name="registration"></param>
        public void Insert(DrarofenRegistration registration)
        {
            lock (locker)
            {
                Connection.Insert(registration);
            }
        }


        /// <summary>
        /// updates DrarofenRegistration
        /// </summary>
        /// <param name="registration"></param>
        public void Update(DrarofenRegistration registration)
        {
            lock (locker)
            {
                Connection.Update(registration);
            }
        }

        /// <summary>
        /// deletes the saved DrarofenRegistration
        /// </summary>
        public void Clear()
        {
            lock (locker)
            {
                Connection.DeleteAll<DrarofenRegistration>();
            }
        }

        /// <summary>
        /// deletes the given DrarofenRegistration
        /// </summary>
        /// <param name="registration"></param>
        public void Delete(DrarofenRegistration registration)
        {
            lock (locker)
            {
                Connection.Delete(registration);
            }
        }

        /// <summary>
        /// gets the stored drarofenregistration
        /// </summary>
        /// <returns></returns>
        public DrarofenRegistration Get()
        {
            lock (locker)
            {
                var item = Connection.Table<DrarofenRegistration>();
                if (item.Count() > 0)
                {
                    return item.ElementAt(0);
                }
                else return null;
            }
        }
    }
}
