/*
 * Base for the business-logic classes: a static platform Environment shared by all, a device store
 * per instance, and UserToken, which returns the stored device's token or null.
 */
using Zenriria.DAL;
using Zenriria.Model;
using System;

namespace Zenriria.BL
{
    public class BaseBL
    {
        public static IEnvironment Environment { get; set; }

        protected DeviceDAL DeviceDAL { get; set; }
        public BaseBL()
        {
            DeviceDAL = new DeviceDAL();
        }

        public string UserToken
        {
            get
            {
                var device = DeviceDAL.Get();

                if (device == null)
                {
                    return null;
                }

                return device.UserToken;
            }
        }

    }
}
