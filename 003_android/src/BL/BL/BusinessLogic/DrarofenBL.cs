using System;
using System.Threading.Tasks;
using Zenriria.DAL;
using Zenriria.Model;
using Zenriria.Drarofen;

namespace Zenriria.BL
{
    /// <summary>
    /// Drarofen business logic interface constructs.
    /// </summary>
    public class DrarofenBL
    {
        /// <summary>
        /// Gets or sets the drarofen application.
        /// </summary>
        /// <value>The drarofen application.</value>
        public DrarofenApplication DrarofenApplication
        {
            get;
            set;
        }
        /// <summary>
        /// Gets the app version.
        /// </summary>
        /// <value>The app version.</value>
        public string AppVersion
        {
            get;
            set;
        }
        /// <summary>
        /// Gets the system version.
        /// </summary>
        /// <value>The system version.</value>
        public string SystemVersion
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the registration sal.
        /// </summary>
        /// <value>The registration sal.</value>
        public RegistrationSAL RegistrationSAL { get; set;}
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Zenriria.BL.DrarofenBL"/> class.
        /// </summary>
        public DrarofenBL (IEnvironment environment, string appVersion, string systemVersion)
        {
            this.DrarofenApplication = environment.GetDrarofenApplication ();
            this.AppVersion = appVersion;
            this.SystemVersion = systemVersion;
            this.RegistrationSAL = new RegistrationSAL ();
        }

        /// <summary>
        /// Get location information
        /// </summary>
        /// <remarks>
        /// This will use only gets the registration exist in DB.
        /// </remarks>
        /// <returns>Ip Information.</returns>
        public async Task<IpInformation> GetLocationInformation()
        {
            // User may use the app without register therefore add anonymous registration here.
            var registration = GetRegistration();
            if (registration == null)
            {
                registration = new DrarofenRegistration();
            }
            var claimset = CreateClaimSet(this.DrarofenApplication, registration, this.AppVersion, this.SystemVersion);
            var header = CreateHeader();
            var ipInformation = await RegistrationSAL.LocationInformation(DrarofenApplication, claimset, header);
            return ipInformation;
        }

        /// <summary>
        /// Execute the heartbeat to the specified action.
        /// </summary>
        /// <remarks>
        /// This will register a new app in registrationresult if the DB did not have a registration. 
        /// Otherwise it will only send heartbeat to service if its not the same day as last sync.
        /// </remarks>
        /// <returns>True if registered
        /// False if SalException AA009 the devices already exist register
        /// False if new registration and heart beat already sent today there are todays registered version will be returned.</returns>
        public async Task<bool> Execute(RegistrationData registrationData)
        {
            var registration = GetRegistration();
            bool isNew = false;
            if (registration == null)
            {
                registration = new DrarofenRegistration();
                isNew = true;
               
            }
            // if not new but we dont have a action then we dont want to register twice a day
            if (!isNew && string.IsNullOrEmpty(registrationData.Action))
            {
                if (registration.DayLastSync.AddDays(1)>DateTime.Now)
                {
                    return false;
                }
            }
            var claimSet = CreateClaimSet(this.DrarofenApplication, registration, this.AppVersion, this.SystemVersion);
            var header = CreateHeader();
            var identifier = await this.RegistrationSAL.Register(DrarofenApplication, claimSet, header, registrationData);
            // ServiceStack could return a ResposeStatus object e.g. if the device is already registered we dont want to save
            // no clientid identifier.
            if (string.IsNullOrEmpty(identifier))
            {
                return false;
            }
            registration.Identifier = identifier;
            SaveRegistration(registration, isNew);
            return true;
        }

        /// <summary>
        /// Creates the claim set.
        /// </summary>
        /// <returns>The claim set.</returns>
        /// <param name="application">Application.</param>
        /// <param name="registration">Registration.</param>
        /// <param name="appVersion">App version.</param>
        /// <param name="systemVersion">System version.</param>
        private static RequestClaimSet CreateClaimSet(DrarofenApplication application, DrarofenRegistration registration, string appVersion, string systemVersion)
        {
            var issuedAt = DateTime.Now;
            var claimset = new RequestClaimSet
            {
                AppVersion = appVersion,
                OsVersion = systemVersion,
                Client = registration.Identifier,
                IssuedAt = issuedAt.ConvertToUnixTimestamp(),
                Expires = issuedAt.AddHours(1.0).ConvertToUnixTimestamp(),
                App = application.PublicKey
            };
            return claimset;
        }

        /// <summary>
        /// Creates the header.
        /// </summary>
        /// <returns>The header.</returns>
        private static RequestHeader CreateHeader()
        {
            return new RequestHeader
            {
                Algorithm = "HS512",
                Type = "jwt"
            };
        }

        /// <summary>
        /// Saves the heartbeat date and identifier in drarofenRegistration DB.
        /// </summary>
        /// <param name="registration">Registration.</param>
        /// <param name="isNew">Whether the registration is new.</param>
        private void SaveRegistration(DrarofenRegistration registration, bool isNew = true)
        {
            var databaseinterface = new RegistrationDAL();
            registration.DayLastSync = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            if (isNew)
            {
                databaseinterface.Insert(registration);
            }
            else
            {
                databaseinterface.Update(registration);
            }
        }

        /// <summary>
        /// Gets the registration.
        /// </summary>
        /// <returns>The registration.</returns>
        private DrarofenRegistration GetRegistration()
        {
            var databaseinterface = new RegistrationDAL();
            return databaseinterface.Get();
        }
    }
}
