using System;
using System.Linq;
using System.Windows.Forms;

namespace Alrizo.Studio.TaskModel.UserLibrary
{
	/// <summary>
	/// List of items with a check box each; EditValue is the checked items' text, joined by ", ".
	/// </summary>
	public class CheckedComboBox : CheckedListBox
	{
		public CheckedComboBox()
		{
			this.CheckOnClick = true;
		}

		/// <summary>
		/// Raised after an item's check state has changed, when CheckedItems already holds it.
		/// </summary>
		public event EventHandler ItemChecked;

		private bool applyingCheck;

		// ItemCheck comes before the list takes the new state, so the state is applied here
		// first and ItemChecked raised after it.
		protected override void OnItemCheck(ItemCheckEventArgs ice)
		{
			if (applyingCheck)
				return;
			base.OnItemCheck(ice);
			applyingCheck = true;
			try
			{
				this.SetItemCheckState(ice.Index, ice.NewValue);
			}
			finally
			{
				applyingCheck = false;
			}
			ItemChecked?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Setting null unchecks every item; setting a text checks exactly the items it lists.
		/// </summary>
		public object EditValue
		{
			get { return string.Join(", ", this.CheckedItems.Cast<object>().Select(x => x.ToString())); }
			set
			{
				var names = value == null
					? new string[0]
					: value.ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToArray();
				for (int i = 0; i < this.Items.Count; ++i)
					this.SetItemChecked(i, names.Contains(this.Items[i].ToString().Trim()));
			}
		}
	}
}
