/*
 * Base for column summaries. Summarize is called once per visited cell, Reset clears the state,
 * and the result is read through GetValue or GetText. The base class keeps the count and the
 * value, and derived classes decide how each cell changes the value.
 */
using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Summary
{
	public abstract class SummarizerBase
	{
		protected int count;
		protected double value;

		/// <summary>
		/// Gets the summarized value.
		/// </summary>
		/// <returns>the value as text</returns>
		public abstract string GetText();


		/// <summary>
		/// Gets the summarized value.
		/// </summary>
		/// <returns>the value as double</returns>
		public virtual double GetValue()
		{
			return this.value;
		}


		/// <summary>
		/// Sets the summarized value.
		/// </summary>
		/// <param name="value">the value as double</param>
		public virtual void SetValue(double value)
		{
			this.value = value;
		}

		/// <summary>
		/// Returns the counter.
		/// </summary>
		/// <returns>the value</returns>
		public virtual int GetCount()
		{
			return this.count;
		}

		/// <summary>
		/// One step in calculating.
		/// </summary>
		/// <param name="cell">the cell to visit</param>
		public virtual void Summarize(TreeListCell cell)
		{
			// Counts every visited cell, including cells whose value a derived class cannot use.
			this.count++;
		}


		/// <summary>
		/// Calculates the complete amount.
		/// </summary>
		public abstract void Calculate();


		/// <summary>
		/// Reset.
		/// </summary>
		public virtual void Reset()
		{
			// Clears only the counter; resetting the value is left to derived classes.
			this.count = 0;
		}
	}
}
