/*
 * Header cell that paints each row's one-based number in place of the header's own value.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DataManager.DataWindows
{
    /// <summary>
    /// Row header cell that shows the row's number, counted from 1.
    /// </summary>
    public class DataGridViewRowHeaderCellEx : DataGridViewRowHeaderCell
    {
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // rowIndex counts from 0, so row 0 shows "1".
            string number = (rowIndex + 1).ToString();
            // Passing the number as both the value and the formatted value makes the base cell
            // paint it.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, number, number, errorText, cellStyle, advancedBorderStyle, paintParts);
        }
    }
}
