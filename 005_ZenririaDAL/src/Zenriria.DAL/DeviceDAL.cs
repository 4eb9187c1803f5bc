using System;
using System.Linq;
using Zenriria.Model;

namespace Zenriria.DAL
{
    public class DeviceDAL : BaseDAL
    {

        /// <summary>
        /// saves device into the database
        /// </summary>
        /// <param name="device"></param>
        public void Insert(Device device)
        {
            lock (locker)
            {
                Connection.Insert(device);
            }
        }


        /// <summary>
        /// updates device
        /// </summary>
        /// <param name="device"></param>
        public void Update(Device device)
        {
            lock (locker)
            {
                Connection.Update(device);
            }
        }

        /// <summary>
        /// deletes the saved device
        /// </summary>
        public void Clear()
        {
            lock (locker)
            {
                Connection.DeleteAll<Device>();
            }
        }

        /// <summary>
        /// deletes the given device
        /// </summary>
        /// <param name="device"></param>
        public void Delete(Device device)
        {
            lock (locker)
            {
                Connection.Delete(device);
            }
        }

        /// <summary>
        /// gets the stored device
        /// </summary>
        /// <returns></returns>
        public Device Get()
        {
            lock (locker)
            {
                var item = Connection.Table<Device>();
                if (item.Count() > 0)
                {
                    return item.ElementAt(0);
                }
                else return null;
            }
        }
    }
}
