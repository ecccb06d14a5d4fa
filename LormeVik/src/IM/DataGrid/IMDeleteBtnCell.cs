/*
 * Provides a DataGrid column that shows an image for each row, picked by the row's integer value,
 * and acts as a click target that removes an entry from the message log. A left press inside the
 * button area of such a cell records that cell in m_depressedBounds. A release over the same
 * button flips the value between 0 and 1 and calls updateIMValueFromCell. That method rewrites the
 * current user's log file without the clicked entry and rebuilds the grid through the two managers
 * passed to the constructor. setSelectedRow supplies the row list that Paint uses to choose a
 * highlight background.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Collections;
using System.IO;

using LormeVik.Library;
using LormeVik.IM.Data;

namespace LormeVik.IM.DataGrid
{
    public class IMDeleteBtnCell : DataGridColumnStyle
    {
        /// <summary>
        /// Images indexed by the cell value. Paint reads theImages[value], so the list needs an
        /// entry for each value the column can hold, for example 0 and 1 after a toggle.
        /// </summary>
        public ArrayList theImages
        {
            get { return objTheImages; }
            set { objTheImages = value; }
        }
        /// <summary>
        /// Hooks the press and release handlers onto the grid of the owning table style, so clicks
        /// anywhere on that grid reach this column's handlers.
        /// </summary>
        protected override void SetDataGridInColumn(System.Windows.Forms.DataGrid value)
        {
            base.SetDataGridInColumn(value);

            DataGridTableStyle.DataGrid.MouseDown += new MouseEventHandler(DataGrid_MouseDown);
            DataGridTableStyle.DataGrid.MouseUp += new MouseEventHandler(DataGrid_MouseUp);
        }

        IMDataGridManager objDataGridManager;
        IMDataManager objDataManager;
        /// <summary>
        /// Row numbers to paint with the highlight brush. setSelectedRow replaces this reference
        /// with the caller's list, so both sides see the same list.
        /// </summary>
        ArrayList objSelectedRowList;

        /// <summary>
        /// A delete rewrites the history file, then reloads objDataManager and refills the grid
        /// through objDataGridManager.
        /// </summary>
        public IMDeleteBtnCell(IMDataManager objDataManager, IMDataGridManager objDataGridManager)
        {
            this.objDataManager = objDataManager;
            this.objDataGridManager = objDataGridManager;
            objSelectedRowList = new ArrayList();
        }

        /// <summary>
        /// Scratch rectangle that every Paint call reuses to hold the image's destination.
        /// </summary>
        private Rectangle destRect;

        private DataGridColumnStylePadding m_padding;
        public DataGridColumnStylePadding Padding
        {
            get { return m_padding; }
            set { m_padding = value; }
        }


        /// <summary>
        /// Bounds of the cell where a press landed on the button. Rectangle.Empty means no press is
        /// pending, and MouseUp compares against it so that a release only counts in the same cell.
        /// </summary>
        private Rectangle m_depressedBounds = new Rectangle();


        private ArrayList objTheImages;


        /// <summary>
        /// Size of the clickable button area. Together with Padding it sets the hit rectangle and
        /// the column's preferred size.
        /// </summary>
        Size m_controlSize;
        public Size ControlSize
        {
            get { return m_controlSize; }
            set { m_controlSize = value; }
        }

        /// <summary>
        /// Draws theImages[value] for a row at the image's own pixel size, centred across the cell
        /// and 5 pixels below its top. Example: a 100-pixel cell at X 10 and a 16-pixel image give
        /// destRect.X = 10 + (100 - 16) / 2 = 52. A null value draws nothing. A value outside
        /// theImages, or one that is not an int, throws and is logged.
        /// </summary>
        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            try
            {
                object objValue = this.GetColumnValueAtRow(source, rowNum);
                if (objValue != null)
                {
                    int index = (int)objValue;
                    g.FillRectangle(Brushes.White, bounds);

                    #region  drawImg

                    Bitmap img = (Bitmap)theImages[index];
                    GraphicsUnit unit = GraphicsUnit.Pixel;

                    RectangleF RectImage = img.GetBounds(ref unit);
                    destRect.X = bounds.X + (int)((float)(((float)bounds.Width - RectImage.Width) / 2));
                    destRect.Y = bounds.Y + 5;
                    destRect.Width = (int)RectImage.Width;
                    destRect.Height = (int)RectImage.Height;

                    Region r = g.Clip;
                    // Rows in the shared selection list get the grid's back brush; all other rows
                    // stay white.
                    if (objSelectedRowList.IndexOf(rowNum) != -1)
                    {
                        g.FillRectangle(backBrush, bounds);
                    }
                    else
                    {
                        g.FillRectangle(Brushes.White, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                    }
                    if (!destRect.IsEmpty)
                    {
                        g.DrawImage(img, destRect, RectImage, unit);
                    }

                    g.Clip = r;

                    #endregion


                }
            }
            catch (Exception ex)
            {
                Common.log(ex.ToString());
            }

        }


        /// <summary>
        /// Records a left press that lands on the button rectangle of a cell in any IMDeleteBtnCell
        /// column, then repaints that cell. Presses elsewhere, and any exception from hit testing,
        /// leave m_depressedBounds unchanged.
        /// </summary>
        private void DataGrid_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                System.Windows.Forms.DataGrid.HitTestInfo hti = this.DataGridTableStyle.DataGrid.HitTest(e.X, e.Y);

                if (e.Button == System.Windows.Forms.MouseButtons.Left && hti.Type == System.Windows.Forms.DataGrid.HitTestType.Cell
                         && this.DataGridTableStyle.GridColumnStyles[hti.Column] is IMDeleteBtnCell)
                {
                    Rectangle MouseRect = new Rectangle(e.X, e.Y, 1, 1);

                    Rectangle cellRect = this.DataGridTableStyle.DataGrid.GetCellBounds(hti.Row, hti.Column);
                    Rectangle rectButton = this.GetControlBounds(cellRect);

                    if (MouseRect.IntersectsWith(rectButton))
                    {
                        m_depressedBounds = cellRect;
                        DataGridTableStyle.DataGrid.Invalidate(cellRect);
                    }

                }

            }
            catch
            {
            }

        }

        /// <summary>
        /// Completes a click only when the release falls in the cell stored by DataGrid_MouseDown
        /// and inside its button rectangle. Because whole cell bounds are compared, a drag to
        /// another cell or a scroll that moves the cell cancels the click. In every case the
        /// pending press is cleared and the cell repainted.
        /// </summary>
        private void DataGrid_MouseUp(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.DataGrid.HitTestInfo hti = this.DataGridTableStyle.DataGrid.HitTest(e.X, e.Y);

            if (!this.m_depressedBounds.Equals(Rectangle.Empty))
            {
                try
                {
                    int indexValue = 0;

                    Rectangle cellBounds = this.DataGridTableStyle.DataGrid.GetCellBounds(hti.Row, hti.Column);

                    if (this.m_depressedBounds.Equals(cellBounds))
                    {
                        Rectangle MouseRect = new Rectangle(e.X, e.Y, 1, 1);
                        Rectangle rectButton = this.GetControlBounds(cellBounds);

                        if (MouseRect.IntersectsWith(rectButton))
                        {
                            // click on icon
                            object curDataSource = DataGridTableStyle.DataGrid.DataSource;
                            string curDataMenber = DataGridTableStyle.DataGrid.DataMember;
                            // Gets the CurrencyManager the grid is bound to, so the value is read
                            // and written through the same list the column paints from.
                            System.Windows.Forms.CurrencyManager source = (System.Windows.Forms.CurrencyManager)DataGridTableStyle.DataGrid.BindingContext[curDataSource, curDataMenber];

                            indexValue = (int)GetColumnValueAtRow(source, hti.Row);


                            // Update Current Cell Value
                            source.Position = hti.Row;
                            // The value flips 0 to 1 or 1 to 0. Any other value stays as it is,
                            // but the log entry is still removed below.
                            if (indexValue == 0)
                            {
                                this.SetColumnValueAtRow(source, source.Position, 1);
                            }
                            else if (indexValue == 1)
                            {
                                this.SetColumnValueAtRow(source, source.Position, 0);
                            }

                            // Update IM Value to File
                            updateIMValueFromCell(hti.Row);
                        }
                    }
                    m_depressedBounds = Rectangle.Empty;
                    DataGridTableStyle.DataGrid.Invalidate(cellBounds);

                }
                catch (Exception ex)
                {
                    // A release outside the cells has no cell bounds; the press is cleared too.
                    m_depressedBounds = Rectangle.Empty;
                    Common.log(ex.ToString());
                }


            }

        }



        /// <summary>
        /// Hit area of the button within a cell: offset from the cell's top-left corner by
        /// Padding.Left and Padding.Top and sized by ControlSize. It does not depend on where Paint
        /// places the image.
        /// </summary>
        private Rectangle GetControlBounds(Rectangle cellBounds)
        {

            Rectangle btnRectangle = new Rectangle(cellBounds.X + Padding.Left, cellBounds.Y + Padding.Top, ControlSize.Width, ControlSize.Height);
            return btnRectangle;

        }
        /// <summary>
        /// Shares the caller's selected-row list with Paint; changes to that list show on the next
        /// repaint.
        /// </summary>
        public void setSelectedRow(ArrayList objSelectedRowList)
        {
            this.objSelectedRowList = objSelectedRowList;
        }

        /// <summary>
        /// update IM Value to File from DataGrid Cell Value
        /// </summary>
        /// <param name="selectedRow"></param>
        void updateIMValueFromCell(int selectedRow)
        {
            // Steps run in this order: decrypt the log in place, rewrite it without the chosen
            // entry, reload the grid from the plain bytes, then encrypt the file again. An
            // exception is logged, and a log decrypted here is encrypted again.
            string strIMLogPath = Application.StartupPath + "\\message\\" + Global.mobileNo + ".txt";
            bool decrypted = false;
            try
            {
                // Separator between log entries. The text is split on it, and each kept entry is
                // written back followed by it.
                byte[] deleteToken = new byte[] { 35, 28, 35 };
                if (System.IO.File.Exists(strIMLogPath))
                {
                    // The reads below expect plain bytes. If the file does not exist, the FileInfo
                    // length below throws and the method exits through the catch.
                    Common.DecryptFile(strIMLogPath, Global.encryptionPassword);
                    decrypted = true;
                }

                String finalFileData = "";

                Console.WriteLine("start=" + new FileInfo(strIMLogPath).Length);
                
                // Only entries from this sender advance selectedIndex, so selectedRow is treated
                // as a position among that sender's entries in file order.
                String selectedSender = objDataManager.getSender();
                byte[] oldDataBytes = null;

                using (BinaryReader reader2 = new BinaryReader(new FileStream(strIMLogPath, FileMode.Open)))
                {
                    oldDataBytes = reader2.ReadBytes((int)new FileInfo(strIMLogPath).Length);
                    // ISO-8859-1 maps each byte to one char and back, so the split pieces turn
                    // back into the same bytes. Regex.Split treats the separator as a pattern.
                    string[] textSplit = System.Text.RegularExpressions.Regex.Split(System.Text.Encoding.GetEncoding("iso-8859-1").GetString(oldDataBytes), System.Text.Encoding.ASCII.GetString(deleteToken));
                    
                    int selectedIndex = 0;
                    int x = 0;
                    // Example: for entries from senders T, S, S with selectedRow 1, the first S
                    // entry has selectedIndex 0 and is kept, the second has 1 and is dropped, and
                    // T is kept because its sender differs.
                    foreach (string imData in textSplit)
                    {
                        string[] imDataFormat = imData.Split(',');
                        string compareSender = Global.removeAreaCode(imDataFormat[0]);

                        // Pieces whose first field reduces to an empty sender are left out of the
                        // rewritten file and do not advance the count.
                        if (compareSender != "")
                        {
                            if (!(selectedSender == compareSender && (selectedIndex == selectedRow)))
                            {
                                byte[] byteData = System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(textSplit[x]);
                                finalFileData += System.Text.Encoding.GetEncoding("iso-8859-1").GetString(byteData);
                                finalFileData += System.Text.Encoding.GetEncoding("iso-8859-1").GetString(deleteToken);
                            }

                            if (selectedSender == compareSender)
                                selectedIndex++;

                        }
                        
                        x = x + 1;
                    }

                }

                // Passing false overwrites the file instead of appending, so afterwards it holds
                // only the kept entries.
                using (StreamWriter w = new StreamWriter(strIMLogPath, false, System.Text.Encoding.GetEncoding("iso-8859-1")))
                {
                    w.Write(finalFileData);
                }


                Console.WriteLine("end=" + new FileInfo(strIMLogPath).Length);

                #region upadte data

                // Rereads the rewritten file while it is still plain. The grid rows and the
                // manager's list are emptied, loadIMFile gets the sender and the bytes, and
                // addRowList refills the grid.
                using (BinaryReader reader = new BinaryReader(new FileStream(strIMLogPath, FileMode.Open)))
                {
                    oldDataBytes = reader.ReadBytes((int)new FileInfo(strIMLogPath).Length);

                    objDataGridManager.deleteAllRows();

                    objDataManager.getIMDataList().Clear();
                    objDataManager.loadIMFile(selectedSender, oldDataBytes);

                    objDataGridManager.addRowList();
                }

                #endregion

                if (System.IO.File.Exists(strIMLogPath))
                {
                    Common.EncryptFile(strIMLogPath, Global.encryptionPassword);
                }

            }
            catch (Exception ex)
            {
                if (decrypted)
                    Common.EncryptFile(strIMLogPath, Global.encryptionPassword);
                Common.log(ex.ToString());
            }
        }

        #region OverrideFunction

        /// <summary>
        /// The column is never edited in place because clicks go through the mouse handlers. Abort
        /// and Edit do nothing, and Commit always reports success.
        /// </summary>
        protected override void Abort(int rowNum)
        { }

        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            return true;
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        { }

        /// <summary>
        /// Minimum height equals the preferred height: ControlSize.Height plus top and bottom
        /// padding, for example 20 + 2 + 2 = 24.
        /// </summary>
        protected override int GetMinimumHeight()
        {
            return GetPreferredHeight(null, null);
        }

        protected override int GetPreferredHeight(Graphics g, object value)
        {
            return ControlSize.Height + Padding.Top + Padding.Bottom;
        }

        /// <summary>
        /// Example: a ControlSize of 20 by 20 with padding 2 on every side gives 24 by 24.
        /// </summary>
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
