/*
 * Four button kinds numbered 0 to 3 explicitly, from Default to Sort.
 */
namespace Zenriria.Core.Models.Message {
    public enum InteractionButtonType {
        Default = 0,
        Cancel = 1,
        Destructive = 2,
        Sort = 3
    }
}
