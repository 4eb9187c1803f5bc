/*
 * Account calls to the service. Each method sends one HTTP request through the BaseSAL helpers to
 * a path under _BaseURL and returns the decoded response. Registering, logging in and validating a
 * device each return a Device. Device sync, logout and the email address changes return a plain
 * BaseResult. Reading, saving and activating the calendar feed return the Account. The constructor
 * does nothing except pass the keys and language to BaseSAL.
 */
namespace Zenriria.SAL {
    using System.Threading.Tasks;
    using Zenriria.Model;

    public class AccountSAL : BaseSAL {
        public AccountSAL(string publicKey, string language, string userToken) : base(publicKey, language, userToken) {
        }

        public async Task<Device> CreateDeviceUser(RegisterDevice registerDevice) {
            return await PostRequest<Device, RegisterDevice>(_BaseURL + "/account/register", registerDevice);
        }

        public async Task<Device> LoginUser(LoginUser loginUser) {
            return await PostRequest<Device, LoginUser>(_BaseURL + "/account/login", loginUser);
        }

        public async Task<Device> GetUserKeyByDevice(Device device) {
            return await PostRequest<Device, Device>(_BaseURL + "/account/device/validate", device);
        }

        public async Task<BaseResult> SyncApplicationGuidAndDevice(Device device) {
            // Shares the /account/device path with Logout; the HTTP verb, POST here and DELETE
            // there, selects the action.
            return await PostRequest<BaseResult, Device>(_BaseURL + "/account/device", device);
        }

        public async Task<BaseResult> Logout(UnregisterDevice unregisterDevice) {
            // A DELETE request that carries the UnregisterDevice object as its body.
            return await DeleteRequest<BaseResult, UnregisterDevice>(_BaseURL + "/account/device", unregisterDevice);
        }

        public async Task<Account> GetAccountInformation() {
            return await GetRequest<Account>(_BaseURL + "/account");
        }

        public async Task<Account> SetAccount(Account account) {
            return await PostRequest<Account, Account>(_BaseURL + "/account", account);
        }

        public async Task<BaseResult> AddEmailAddress(AddEmailAddress emailAddress) {
            return await PostRequest<BaseResult, AddEmailAddress>(_BaseURL + "/account/emailaddress", emailAddress);
        }

        public async Task<BaseResult> EditEmailAddress(EditEmailAddress emailAddress) {
            // Editing uses its own /edit path, while adding and removing share
            // /account/emailaddress and differ only by POST or DELETE.
            return await PostRequest<BaseResult, EditEmailAddress>(_BaseURL + "/account/emailaddress/edit", emailAddress);
        }

        public async Task<BaseResult> RemoveEmailAddress(RemoveEmailAddress emailAddress) {
            return await DeleteRequest<BaseResult, RemoveEmailAddress>(_BaseURL + "/account/emailaddress", emailAddress);
        }

        public async Task<Account> ActivateCalendarFeed() {
            // Uses the PostRequest overload that sends no body; the result is the Account returned
            // in the reply.
            return await PostRequest<Account>(_BaseURL + "/account/calendarfeed");
        }
    }
}
