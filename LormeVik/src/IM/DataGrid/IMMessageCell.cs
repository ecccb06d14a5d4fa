/*
 * Provides a display-only DataGrid column that draws each row's value as text inside the cell.
 * Rows numbered below intOriginalNumOfRow use the grid's font, and rows at or past it use 12-point
 * bold Arial. The highlight background comes from a row list shared through setSelectedRow. The
 * column's width and row height come from ControlSize plus Padding.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

using LormeVik.IM.Data;
using LormeVik.Library;

namespace LormeVik.IM.DataGrid
{
    public class IMMessageCell : DataGridColumnStyle
    {
        /// <summary>
        /// Row number where text switches from normal to bold. At its default of 0, every row is
        /// bold.
        /// </summary>
        public int intOriginalNumOfRow = 0;

        private DataGridColumnStylePadding m_padding;
        public DataGridColumnStylePadding Padding
        {
            get { return m_padding; }
            set { m_padding = value; }
        }

        private Size m_controlSize;
        public Size ControlSize
        {
            get { return m_controlSize; }
            set { m_controlSize = value; }
        }

        private ArrayList objSelectedRowList;
        private StringFormat sf;


        /// <summary>
        /// Sets ControlSize to the given size. The column Width becomes ControlSize.Width plus the
        /// left and right padding of the padding object built here.
        /// </summary>
        public IMMessageCell(int width, int height)
        {
            Padding = new DataGridColumnStylePadding(0);
            this.ControlSize = new Size(width, height);
            this.Width = GetPreferredSize(null, null).Width;

            // Default StringFormat, so text drawn into the cell rectangle wraps at its width.
            this.sf = new StringFormat();

            objSelectedRowList = new ArrayList();
        }

        protected override void SetDataGridInColumn(System.Windows.Forms.DataGrid value)
        {
            base.SetDataGridInColumn(value);
        }

        /// <summary>
        /// Clears the cell, applies the highlight for selected rows, then draws the value's text
        /// inside bounds. A null value throws on ToString after the background is filled, and the
        /// exception is logged.
        /// </summary>
        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            try
            {
                g.FillRectangle(Brushes.White, bounds);
                if (objSelectedRowList.IndexOf(rowNum) != -1)
                {
                    g.FillRectangle(backBrush, bounds);
                }
                else
                {
                    g.FillRectangle(Brushes.White, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                }

                // Example: with intOriginalNumOfRow at 5, rows 0 to 4 use the grid font and rows
                // from 5 onward are bold.
                if (rowNum < intOriginalNumOfRow)
                {
                    g.DrawString(this.GetColumnValueAtRow(source, rowNum).ToString(), DataGridTableStyle.DataGrid.Font, foreBrush,
                         (RectangleF)bounds, this.sf);
                }
                else
                {
                    // A new bold font is created for each painted cell and disposed by the using
                    // block.
                    using (Font boldFont = new Font("Arial", 12, FontStyle.Bold))
                    {
                        g.DrawString(this.GetColumnValueAtRow(source, rowNum).ToString(), boldFont, foreBrush,
                             (RectangleF)bounds, this.sf);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.log(ex.ToString());
            }

        }

        /// <summary>
        /// Rectangle offset from the cell's top-left corner by Padding.Left and Padding.Top and
        /// sized by ControlSize.
        /// </summary>
        private Rectangle GetControlBounds(Rectangle cellBounds)
        {
            Rectangle btnRectangle = new Rectangle(cellBounds.X + Padding.Left, cellBounds.Y + Padding.Top, ControlSize.Width, ControlSize.Height);
            return btnRectangle;
        }

        /// <summary>
        /// Shares the caller's list of selected row numbers with Paint, so changes show on the next
        /// repaint.
        /// </summary>
        public void setSelectedRow(ArrayList objSelectedRowList)
        {
            this.objSelectedRowList = objSelectedRowList;
        }

        #region OverrideFunction

        /// <summary>
        /// Editing hooks do nothing and Commit always reports success, so cell values are only
        /// shown, never changed here.
        /// </summary>
        protected override void Abort(int rowNum)
        { }

        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            return true;
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        { }

        protected override int GetMinimumHeight()
        {
            return GetPreferredHeight(null, null);
        }

        /// <summary>
        /// Row height is ControlSize.Height plus top and bottom padding; GetMinimumHeight returns
        /// the same value.
        /// </summary>
        protected override int GetPreferredHeight(Graphics g, object value)
        {
            return ControlSize.Height + Padding.Top + Padding.Bottom;
        }

        protected override Size GetPreferredSize(Graphics g, object value)
        {
            int width = ControlSize.Width + Padding.Left + Padding.Right;
            int height = ControlSize.Height + Padding.Top + Padding.Bottom;
            return new Size(width, height);
        }

        /// <summary>
        /// The shorter overloads forward to the full Paint with a white back brush, a black fore
        /// brush and no right alignment.
        /// </summary>
        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
        {
            this.Paint(g, bounds, source, rowNum, false);
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
        {
            this.Paint(g, bounds, source, rowNum, Brushes.White, Brushes.Black, false);
        }

        #endregion

    }
}
