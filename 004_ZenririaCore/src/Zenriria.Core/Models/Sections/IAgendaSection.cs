/*
 * Exposes a settable list of Row items named Row, unlike ISection's Rows.
 */
namespace Zenriria.Core.Models.Sections {
    using System.Collections.Generic;

    public interface IAgendaSection {
        List<Row> Row { get; set; }
    }
}
