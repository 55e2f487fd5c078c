/*
 * Keeps the largest numeric cell value and updates it as each cell is visited, so Calculate has
 * nothing left to do.
 */
using SYSALIN.Controls.Grid.Data;
using System;

namespace SYSALIN.Controls.Grid.Summary
{
	public class MaxSummarizer : SummarizerBase
	{
		public MaxSummarizer()
		{
			this.Reset();
		}


		public override double GetValue()
		{
			// double.MinValue marks that no cell has parsed yet, and GetValue reports that case as
			// 0.
			if( this.value != double.MinValue)
				return this.value;

			return 0.0;
		}


		public override string GetText()
		{
			return this.GetValue().ToString();
		}
        public override void Summarize(TreeListCell cell)
		{
			// Summarize the counter
			base.Summarize(cell);

			try
			{
				// Summarize the summarizer
				double val = double.Parse(cell.Value.ToString());
				
				if (val > this.value)
					this.SetValue(val);
			}
			catch (Exception)
			{
			}
		}

		public override void Calculate()
		{
		}

		public override void Reset()
		{
			base.Reset();
			this.value = double.MinValue;
		}
	}
}
