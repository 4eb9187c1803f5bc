/*
 * Async contract to check or request a permission; both calls return a Xamarin.Essentials
 * PermissionStatus.
 */
namespace Zenriria.Core.Models {
    using System.Threading.Tasks;
    using Xamarin.Essentials;

    public interface INotificationPermission {
        Task<PermissionStatus> CheckStatusAsync();
        Task<PermissionStatus> RequestAsync();
    }
}
