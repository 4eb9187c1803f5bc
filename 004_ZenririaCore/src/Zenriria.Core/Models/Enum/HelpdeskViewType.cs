/*
 * Three named values numbered 0 to 2 explicitly, so reordering the members keeps their integers.
 */
namespace Zenriria.Core.Models.Enum {
    public enum HelpdeskViewType {
        MailUs = 0, 
        Helpdesk = 1,
        Feedback = 2,
    }
}
