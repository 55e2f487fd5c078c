using System.Collections.Generic;
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Summary
{
    /// <summary>
    /// Represents a collection of column summarizers.
    /// </summary>
    public class ColumnSummarizerCollection
    {
        private Dictionary<TreeListColumn, List<SummarizerBase>> summarizers;


        /// <summary>
        /// Returns or sets the Summarizers dictionary.
        /// </summary>
        public Dictionary<TreeListColumn, List<SummarizerBase>> Summarizers
        {
            get
            {
                return summarizers;
            }
            set
            {
                summarizers = value;
            }
        }


        /// <summary>
        /// Adds a new Summarizer for a column.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="summarizer"></param>
        public void AddSummarizer(TreeListColumn column, SummarizerBase summarizer)
        {
            List<SummarizerBase> list = new List<SummarizerBase>();

            if (!summarizers.ContainsKey(column))
                summarizers.Add(column, list);

            list = summarizers[column];
            list.Add(summarizer);
        }


        /// <summary>
        /// Returns a list of summarizers for a column.
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public List<SummarizerBase> GetSummarizers(TreeListColumn column)
        {
            if (summarizers.ContainsKey(column))
                return summarizers[column];
            else
                return new List<SummarizerBase>();
        }


        /// <summary>
        /// Forces all calculators to gather new data.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="cell"></param>
        public void Summarize(TreeListColumn column, TreeListCell cell)
        {
            foreach (SummarizerBase b in summarizers[column])
                b.Summarize(cell);
        }

        /// <summary>
        /// Calculates the values.
        /// </summary>
        public void Calculate()
        {
            foreach (List<SummarizerBase> list in summarizers.Values)
            {
                foreach (SummarizerBase s in list)
                {
                    s.Calculate();
                }
            }
        }


        /// <summary>
        /// Resets the calculators.
        /// </summary>
        public void Reset()
        {
            foreach (List<SummarizerBase> list in summarizers.Values)
            {
                foreach (SummarizerBase s in list)
                {
                    s.Reset();
                }
            }
        }


        /// <summary>
        /// The constructor.
        /// </summary>
        public ColumnSummarizerCollection()
        {
            summarizers = new Dictionary<TreeListColumn, List<SummarizerBase>>();
        }
    }
}
