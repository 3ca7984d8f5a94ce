/*
 * A grid button cell that always shows the caption Menu->. The constructor sets that caption as
 * the cell value. Each paint draws the same text in white at the cell's top-left corner, then runs
 * the base painter with a gray-background, white-text style instead of the style it was passed.
 */
using System.Windows.Forms;
using System.Drawing;

namespace BMDS20
{
    class ButtonCell :DataGridViewButtonCell
    {
        public ButtonCell():base()
        {
            this.Value = "Menu->";
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, 
                      DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
                      DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
                      DataGridViewPaintParts paintParts)
        {
            // A new style is built on every paint, so the grid's own style for this cell never
            // reaches the base painter.
            DataGridViewCellStyle cs = new DataGridViewCellStyle();
            cs.BackColor = Color.Gray;
            cs.ForeColor = Color.White;

            // The font is disposed as soon as the text is drawn; the base paint call that follows
            // draws on top of this text.
            using (Font font = new Font("Ariel", 10))
                graphics.DrawString("Menu->", font, Brushes.White, new PointF(cellBounds.X, cellBounds.Y));


            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cs, advancedBorderStyle, paintParts);
        }

    }
}
