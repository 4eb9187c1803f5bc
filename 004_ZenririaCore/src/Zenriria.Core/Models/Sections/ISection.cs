/*
 * Section contract: a settable list of Row items plus a header string.
 */
namespace Zenriria.Core.Models.Sections {
    using System.Collections.Generic;

    public interface ISection {
        List<Row> Rows { get; set; }
        string Header { get; set; }
    }
}
