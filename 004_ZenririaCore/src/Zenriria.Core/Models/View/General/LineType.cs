/*
 * Declares LinkRowType with Default as 0 and Destructive as 1.
 */
namespace Zenriria.Core.Models.View.General {
    public enum LinkRowType {
        Default = 0,
        Destructive = 1
    }
}
