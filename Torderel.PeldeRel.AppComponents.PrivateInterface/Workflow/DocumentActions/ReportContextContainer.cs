/*
 * The report a recycle-bin action hands to its report work item: the title, the column headers and
 * the texts of each row, and the highest number of rows the report dialog lists.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions
{
    public class ReportContextContainer
    {
        private readonly List<string> headerText = new List<string>();
        private readonly List<ICollection<string>> columnTextsPerRow = new List<ICollection<string>>();

        public string Title { get; set; }

        public int MaxEntries { get; set; } = 100;

        public short ColumnCount => (short)headerText.Count;

        public IEnumerable<string> HeaderText => headerText;

        public ICollection<ICollection<string>> ColumnTextsPerRow => columnTextsPerRow;

        public void AddHeaderTextsForColumns(IEnumerable<string> texts)
        {
            headerText.AddRange(texts);
        }

        public void AddColumnTextsForRow(IEnumerable<string> texts)
        {
            columnTextsPerRow.Add(texts.ToList());
        }
    }
}
