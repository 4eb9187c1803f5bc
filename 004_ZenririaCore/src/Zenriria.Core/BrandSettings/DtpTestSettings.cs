/*
 * Points Url, WebsiteUrl and ForgotPasswordUrl at a second host and returns one environment key on
 * every platform. Overriding Url also moves PlannerApiUrl and the social login URLs, and
 * ZENRIRIA_SERVER no longer affects them.
 */
namespace Zenriria.Core.BrandSettings {
    using Xamarin.Essentials;

    public class DtpTestSettings : BaseSettings {
        public override string Url => "https://test1.planner.example";
        public override string PlannerApiEnvironmentKey => "<TEST_PLANNER_API_ENVIRONMENT_KEY>";

        /*================================SIGN UP================================*/

        public override string WebsiteUrl => "https://test1.planner.example";
        public override string ForgotPasswordUrl => "https://test1.planner.example/account/nieuwwachtwoordinstellen";
    }
}
