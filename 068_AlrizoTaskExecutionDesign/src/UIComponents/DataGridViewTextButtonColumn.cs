using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Alrizo.Task.Execution.Design.UIComponents
{
    /// <summary>
    /// The text of a cell whose button was clicked; a handler may replace it (the cell then takes it)
    /// and sets Handled when it did so.
    /// </summary>
    public class TextButtonEventArgs : EventArgs
    {
        public TextButtonEventArgs(int rowIndex, string text)
        {
            RowIndex = rowIndex;
            Text = text;
        }

        public int RowIndex { get; }

        public string Text { get; set; }

        public bool Handled { get; set; }
    }

    public delegate void TextButtonEventHandler(object sender, TextButtonEventArgs e);

    /// <summary>
    /// A text column whose cells carry a "..." button at their right edge (when ShowButton): the button
    /// hands the cell's text to ButtonClickHandler, and the cell takes the text the handler leaves.
    /// CanEditing tells whether the text may also be typed in the cell.
    /// </summary>
    public class DataGridViewTextButtonColumn : DataGridViewTextBoxColumn
    {
        private bool canEditing = true;

        public DataGridViewTextButtonColumn()
        {
            CellTemplate = new DataGridViewTextButtonCell();
        }

        public TextButtonEventHandler ButtonClickHandler { get; set; }

        public bool ShowButton { get; set; }

        public bool CanEditing
        {
            get { return canEditing; }
            set
            {
                canEditing = value;
                ReadOnly = !value;
            }
        }

        /// <summary>
        /// Hands the text of the cell in the row to the handler and writes back what it leaves.
        /// </summary>
        public void PerformButtonClick(int rowIndex)
        {
            if (DataGridView == null || rowIndex < 0 || ButtonClickHandler == null) return;
            var cell = DataGridView.Rows[rowIndex].Cells[Index];
            var args = new TextButtonEventArgs(rowIndex, Convert.ToString(cell.Value));
            ButtonClickHandler(this, args);
            if (!Equals(Convert.ToString(cell.Value), args.Text))
            {
                cell.Value = args.Text;
                // A handler that began the cell's edit again leaves the old text in the editor, which ending the
                // edit would write back: the editor takes the new value.
                if (cell.IsInEditMode)
                    DataGridView.RefreshEdit();
            }
        }

        public override object Clone()
        {
            var column = (DataGridViewTextButtonColumn)base.Clone();
            column.ButtonClickHandler = ButtonClickHandler;
            column.ShowButton = ShowButton;
            column.CanEditing = CanEditing;
            return column;
        }
    }

    /// <summary>
    /// The cell of <see cref="DataGridViewTextButtonColumn"/>: a text cell that draws the column's button.
    /// </summary>
    public class DataGridViewTextButtonCell : DataGridViewTextBoxCell
    {
        private const int ButtonWidth = 18;

        private DataGridViewTextButtonColumn ButtonColumn => OwningColumn as DataGridViewTextButtonColumn;

        private bool HasButton => ButtonColumn != null && ButtonColumn.ShowButton;

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts);
            if (!HasButton || rowIndex < 0) return;
            var button = new Rectangle(cellBounds.Right - ButtonWidth - 1, cellBounds.Top + 1, ButtonWidth, cellBounds.Height - 3);
            ButtonRenderer.DrawButton(graphics, button, "...", cellStyle.Font, false, PushButtonState.Normal);
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (!HasButton || e.RowIndex < 0 || DataGridView == null) return;
            var bounds = DataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            if (e.X >= bounds.Width - ButtonWidth - 1)
                ButtonColumn.PerformButtonClick(e.RowIndex);
        }
    }
}
