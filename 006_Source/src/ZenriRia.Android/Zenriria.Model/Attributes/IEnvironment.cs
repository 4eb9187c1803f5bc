/*
 * Declares the settings an environment implementation supplies to the app, all as parameterless
 * getters except one string-to-string transformation.
 */
using Zenriria.Core.Enumeration;
using Zenriria.Core.Constants;

namespace Zenriria.Model
{
    public interface IEnvironment
    {
        ApplicationType GetApplicationType();
        string BaseUrl();

        string GetLanguage();
        string GetPublicKey();

        /// <summary>
        /// Input and output are both strings, and what gets removed or changed is decided entirely
        /// by each implementing class.
        /// </summary>
        string Filter(string value);

        string GetFacebookLoginUrl();
        string GetGoogleLoginUrl();
        string GetTwitterUrl();
        string GetFacebookUrl();

        string GetSupportEmailAddress();
        string GetApplicationUrl();

        string GetProjectSenderId();

        string GetAnalytics();
        string GetXamarinInsights();
        DrarofenApplication GetDrarofenApplication();
        DeviceType GetDeviceType();
    }
}
