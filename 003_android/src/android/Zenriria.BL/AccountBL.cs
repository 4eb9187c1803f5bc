/*
 * Runs account and device-registration steps for the app. Most methods check their input first and
 * throw a ZenririaException with a specific code, then call the account service. Registration,
 * login and device validation also write the resulting device into the local device store. That
 * stored device supplies the UserToken that this and later instances pass to their service. The
 * service is built once per instance from the static Environment, so Environment must be assigned
 * before any instance is created.
 */
using Zenriria.Core;
using Zenriria.Core.Enumeration;
using Zenriria.Model;
using Zenriria.SAL;
using System;
using System.Threading.Tasks;

namespace Zenriria.BL
{
    public class AccountBL : BaseBL
    {
        /// <summary>
        /// Built once in the constructor; every service call in this class goes through it, using
        /// the token captured at that moment.
        /// </summary>
        private AccountSAL AccountSAL { get; set; }

        public AccountBL()
        {
            // Environment is a static property assigned elsewhere and must be set before
            // construction, or this line throws a NullReferenceException. UserToken is read from
            // the stored device now and is null when no device is stored.
            AccountSAL = new AccountSAL(Environment.GetPublicKey(), Environment.GetLanguage(), this.UserToken);
        }

        /// <summary>
        /// Checks run in a fixed order: name, email presence, then email format. An empty name is
        /// therefore reported even when the email is also missing, and no service call is made
        /// unless all three pass.
        /// </summary>
        public async Task<Device> CreateDeviceUser(RegisterDevice registerDevice)
        {
            if (String.IsNullOrEmpty(registerDevice.Name))
            {
                throw new ZenririaException()
                {
                    Code = ZenririaExceptionCode.enemptyAccountName,
                };
            }

            if (string.IsNullOrEmpty(registerDevice.EmailAddress))
            {
                throw new ZenririaException()
                {
                    Code = ZenririaExceptionCode.enmissingEmailAddress,
                };
            }

            if (!registerDevice.EmailAddress.ValidateEmail())
            {
                throw new ZenririaException()
                {

                    Code = ZenririaExceptionCode.einvalidateEmailAddress,
                };
            }

            var device = await this.AccountSAL.CreateDeviceUser(registerDevice);

            // A device is stored only when the service returned a non-empty ApplicationGuid.
            // Otherwise the local store is left as it was, but the device is still returned to the
            // caller.
            if (!String.IsNullOrEmpty(device.ApplicationGuid))
            {
                device.EmailAddress = registerDevice.EmailAddress;
                // The store is cleared before the insert, so the old record is dropped before the
                // new one is written.
                DeviceDAL.Clear();
                DeviceDAL.Insert(device);
            }

            return device;
        }

        /// <summary>
        /// Follows the same flow as CreateDeviceUser without the name check: validate the email,
        /// call the service, and store the device only when it carries an ApplicationGuid.
        /// </summary>
        public async Task<Device> LoginUser(LoginUser loginUser)
        {
            if (String.IsNullOrEmpty(loginUser.EmailAddress))
            {
                throw new ZenririaException()
                {
                    Code = ZenririaExceptionCode.enmissingEmailAddress,
                };
            }

            if (!loginUser.EmailAddress.ValidateEmail())
            {
                throw new ZenririaException()
                {

                    Code = ZenririaExceptionCode.einvalidateEmailAddress,
                };
            }

            var device = await this.AccountSAL.LoginUser(loginUser);

            if (!String.IsNullOrEmpty(device.ApplicationGuid))
            {
                device.EmailAddress = loginUser.EmailAddress;
                DeviceDAL.Clear();
                DeviceDAL.Insert(device);
            }

            return device;
        }

        public async Task<BaseResult> SyncApplicationGuidAndDevice(Device device)
        {
            // The local record is updated before the service call, so it stays changed even if the
            // call throws.
            DeviceDAL.Update(device);
            return await this.AccountSAL.SyncApplicationGuidAndDevice(device);
        }

        /// <summary>
        /// Builds a device from the given guid and this platform's device type, asks the service
        /// for its user token and email, and makes that device the stored one.
        /// </summary>
        public async Task<Device> ValidateDeviceSocialLogin(string guid)
        {
            var device = new Device();
            device.ApplicationGuid = guid;
            device.DeviceType = BaseModel.Environment.GetDeviceType();

            var validateDevice = await this.AccountSAL.GetUserKeyByDevice(device);
            device.UserToken = validateDevice.UserToken;
            device.EmailAddress = validateDevice.EmailAddress;

            DeviceDAL.Clear();
            DeviceDAL.Insert(device);
            return device;
        }

        /// <summary>
        /// Returns null without a service call when nothing is stored. Otherwise only the token of
        /// the stored device is refreshed and saved, and the caller receives the service's device
        /// object, not the stored one.
        /// </summary>
        public async Task<Device> ValidateDevice()
        {
            var device = DeviceDAL.Get();

            if (device == null)
            {
                return null;
            }

            var validateDevice = await this.AccountSAL.GetUserKeyByDevice(device);

            device.UserToken = validateDevice.UserToken;
            DeviceDAL.Update(device);

            return validateDevice;
        }

        public Device GetDevice()
        {
            return DeviceDAL.Get();
        }

        public void SetDevice(Device device)
        {
            DeviceDAL.Update(device);
        }

        /// <summary>
        /// Clears the store and writes a device built from fixed literal values. Because that
        /// record sets no UserToken, later instances read a null token from it.
        /// </summary>
        public void SetAccountTemp()
        {
            var device = new Device();
            device.ApplicationGuid = "YOUR_APPLICATION_GUID";
            device.DeviceType = BaseModel.Environment.GetDeviceType();
            device.EmailAddress = "test.user@mail.example";
            device.DeviceToken = "test";
            device.Version = "1.0.5";

            DeviceDAL.Clear();
            DeviceDAL.Insert(device);
        }

        public async Task<Account> SetAccount(Account account)
        {
            // Whitespace-only names are rejected here, unlike the IsNullOrEmpty check in
            // CreateDeviceUser.
            if (String.IsNullOrWhiteSpace(account.Name))
            {
                throw new ZenririaException()
                {
                    Code = ZenririaExceptionCode.enemptyAccountName,
                };
            }

            // The current account is fetched first and only its Name is changed, so every other
            // field is sent back as the service returned it. This costs two service calls.
            var userAccount = await GetAccount();
            userAccount.Name = account.Name;

            return await this.AccountSAL.SetAccount(userAccount);
        }

        public async Task<BaseResult> AddEmailAddress(string emailAddress)
        {
            if (string.IsNullOrEmpty(emailAddress))
            {
                throw new ZenririaException()
                {
                    Code = ZenririaExceptionCode.enmissingEmailAddress,
                };
            }

            if (!emailAddress.ValidateEmail())
            {
                throw new ZenririaException()
                {

                    Code = ZenririaExceptionCode.einvalidateEmailAddress,
                };
            }

            return await this.AccountSAL.AddEmailAddress(new AddEmailAddress()
            {
                EmailAddress = emailAddress,
            });
        }

        /// <summary>
        /// Only the new address is validated; the old one is taken from emailAddressEdit as it is.
        /// </summary>
        public async Task<BaseResult> EditEmailAddress(AccountEmailAddress emailAddressEdit, string emailAddress)
        {
            if (string.IsNullOrEmpty(emailAddress))
            {
                throw new ZenririaException()
                {
                    Code = ZenririaExceptionCode.enmissingEmailAddress,
                };
            }

            if (!emailAddress.ValidateEmail())
            {
                throw new ZenririaException()
                {

                    Code = ZenririaExceptionCode.einvalidateEmailAddress,
                };
            }

            var item = new EditEmailAddress()
            {
                OldEmailAddress = emailAddressEdit.EmailAddress,
                NewEmailAddress = emailAddress,
            };



            return await this.AccountSAL.EditEmailAddress(item);
        }

        public async Task<BaseResult> RemoveEmailAddress(AccountEmailAddress emailAddress)
        {
            // Only a null object is rejected; its EmailAddress is passed on unchecked.
            if (emailAddress == null)
            {
                throw new ZenririaException()
                {
                    Code = ZenririaExceptionCode.enmissingEmailAddress,
                };
            }

            return await this.AccountSAL.RemoveEmailAddress(new RemoveEmailAddress()
            {
                EmailAddress = emailAddress.EmailAddress,
            });
        }

        public async Task<Account> GetAccount()
        {
            return await this.AccountSAL.GetAccountInformation();
        }

        public async Task<Account> ActivateCalendarFeed()
        {
            return await this.AccountSAL.ActivateCalendarFeed();
        }

        /// <summary>
        /// The stored device is read before the store is cleared because the unregister request is
        /// built from it. The service result is not inspected, and true is returned whenever no
        /// exception escapes.
        /// </summary>
        public bool Logout()
        {
            var device = DeviceDAL.Get();
            this.AccountSAL.Logout(new UnregisterDevice(device));
            DeviceDAL.Clear();
            return true;
        }

    }
}
