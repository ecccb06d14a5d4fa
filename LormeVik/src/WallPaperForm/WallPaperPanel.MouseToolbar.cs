/*
 * Handles mouse, paint, keyboard and toolbar events for the wallpaper authoring panel, dispatching
 * on the tool held in intActiveToolNo. Shape tools keep their end points in image pixels (screen
 * position divided by coolImage.ZoomRatio). The paint handler draws a preview scaled back up.
 * Mouse up commits the shape by drawing into a copy of bitmap, swapping that copy in, converting
 * its colour depth and marking the panel dirty. The selection tool sizes internalPictureBox as a
 * floating overlay that can be dragged and merged back, with the flags blnmouseDown, blnhaveRect,
 * blnmouseMoving and blnmouseDownInInternal gating each step. The remaining handlers route
 * buttons, shortcuts and the device combo boxes to tool selection, image operations and newImage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalnoTra;

namespace LormeVik.WallPaperForm
{
	/// <summary>
	/// WallPaperPanel -  For Wallpaper Authoring (Author mode)
	/// </summary>
	public partial class WallPaperPanel : System.Windows.Forms.UserControl
		{
			/// <summary>
			/// Commits the active tool's action when the button is released over the main picture
			/// box.
			/// </summary>
			private void mainPictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				ptEnd = getActualCoordinate(e.X, e.Y);
				// Only the upper bounds are clamped here; a negative ptEnd survives except in the
				// selection branch, which clamps it to 0 itself.
				if (ptEnd.X > this.mainPictureBox.Width)
				   ptEnd.X = this.mainPictureBox.Width;
				if (ptEnd.Y > this.mainPictureBox.Height)
				   ptEnd.Y = this.mainPictureBox.Height;

				Bitmap bmpResult, bmpTemp;
				Graphics g;

				switch (intActiveToolNo)
				{
					// For the type tool, a left release puts focus in the text box so keystrokes
					// reach it, and a right release commits the text into the picture.
					case ACTIVETYPETOOL:
						if (e.Button == System.Windows.Forms.MouseButtons.Left)
						{
							this.drawText.textBox1.Focus();
						}
						else if (e.Button == System.Windows.Forms.MouseButtons.Right)
						{
							drawTextToPicture();
						}
						break;

					// Both zoom tools only restore their cursor on release; the zooming itself
					// happens when their buttons are clicked.
					case ACTIVEZOOMTOOL:
						this.mainPictureBox.Cursor = drawTools.CursorForZoom;
						break;

					case ACTIVEZOOMOUTTOOL:
						this.mainPictureBox.Cursor = drawTools.CursorForZoomOut;
						break;

					// Ellipse, rectangle and line commit the same way. The end point is converted
					// from screen to image pixels, e.g. ptEnd.X 300 at ZoomRatio 2 gives EndX 150.
					// The shape is drawn into a copy of bitmap, and the copy then replaces bitmap.
					// Clearing blnmouseDown stops the paint handler's preview.
					case ACTIVEELLIPSETOOL:
						bmpResult = copyBitmapFromHbitmap(bitmap);
						g = Graphics.FromImage(bmpResult);
						drawEllipse.EndX = (int) (ptEnd.X / coolImage.ZoomRatio);
						drawEllipse.EndY = (int) (ptEnd.Y / coolImage.ZoomRatio);
						drawEllipse.Draw(g);
						g.Dispose();
						bitmap = bmpResult;
						convertImageColorBit(ref bitmap);
						setDirty();
						blnmouseDown = false;
						break;

					case ACTIVERECTANGLETOOL:
						bmpResult = copyBitmapFromHbitmap(bitmap);
						g = Graphics.FromImage(bmpResult);
						drawRect.EndX = (int) (ptEnd.X / coolImage.ZoomRatio);
						drawRect.EndY = (int) (ptEnd.Y / coolImage.ZoomRatio);
						drawRect.Draw(g);
						g.Dispose();
						bitmap = bmpResult;
						convertImageColorBit(ref bitmap);
						setDirty();
						blnmouseDown = false;
						break;

					case ACTIVELINETOOL:
						bmpResult = copyBitmapFromHbitmap(bitmap);
						g = Graphics.FromImage(bmpResult);
						drawLine.EndX = (int) (ptEnd.X / coolImage.ZoomRatio);
						drawLine.EndY = (int) (ptEnd.Y / coolImage.ZoomRatio);
						drawLine.Draw(g);
						g.Dispose();
						bitmap = bmpResult;
						convertImageColorBit(ref bitmap);
						setDirty();
						blnmouseDown = false;
						break;

					// Flood fills a copy of the displayed image at ptEnd. That copy is then
					// stretched from its own size to bitmap's size, so a fill made on a zoomed
					// display lands at the right image pixels. blnmouseDown is not cleared in this
					// branch.
					case ACTIVEBUCKETTOOL:
						bmpTemp =  new Bitmap(this.mainPictureBox.Image);

						DrawTools.FloodFill(ref bmpTemp, colorLabel.BackColor, ptEnd);
						bmpResult = copyBitmapFromHbitmap(bitmap);
						g = Graphics.FromImage(bmpResult);
						g.DrawImage(bmpTemp, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), new System.Drawing.Rectangle(0, 0, bmpTemp.Width, bmpTemp.Height), System.Drawing.GraphicsUnit.Pixel);
						g.Dispose();
						bitmap = bmpResult;
						convertImageColorBit(ref bitmap);
						setDirty();
						break;

					// Eraser and brush share this path: the stroke built up in paintBrushBitmap
					// during mouse move is scaled onto a copy of bitmap, then
					// copyBitMapToPictureBox shows the committed result.
					case ACTIVEERASERTOOL:
					case ACTIVEBRUSHTOOL:
						if (blnmouseDown)
						{
							bmpResult = copyBitmapFromHbitmap(bitmap);
							g = Graphics.FromImage(bmpResult);
							g.DrawImage(paintBrushBitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), new System.Drawing.Rectangle(0, 0, paintBrushBitmap.Width, paintBrushBitmap.Height), System.Drawing.GraphicsUnit.Pixel);
							g.Dispose();
							bitmap = bmpResult;
							convertImageColorBit(ref bitmap);
							setDirty();

							copyBitMapToPictureBox(mainPictureBox);
							blnmouseDown = false;

						}
						break;

					// Finalises the rubber-band rectangle. Setting blnhaveRect stops mouse move
					// from resizing it and lets internalPictureBox_Paint draw its frame.
					case ACTIVESELECTIONTOOL:  //selection tool.
						if (blnmouseDown)
						{
							blnhaveRect = true;
							blnmouseDown = false;
							if (ptEnd.X < 0)
								ptEnd.X = 0;
							if (ptEnd.Y < 0)
								ptEnd.Y = 0;

							selectionRect.EndX = ptEnd.X;
							selectionRect.EndY = ptEnd.Y;

							// Size is the absolute difference and the origin is the smaller
							// coordinate, so dragging up-left works: start (50,40), end (10,20)
							// gives Left 10, Top 20, Width 40, Height 20.
							this.internalPictureBox.Width = System.Math.Abs(ptEnd.X - ptStart.X);
							this.internalPictureBox.Height = System.Math.Abs(ptEnd.Y - ptStart.Y);

							if (selectionRect.StartX > selectionRect.EndX)
								this.internalPictureBox.Left = selectionRect.EndX;
							else
								this.internalPictureBox.Left = selectionRect.StartX;
							if (selectionRect.StartY > selectionRect.EndY)
								this.internalPictureBox.Top = selectionRect.EndY;
							else
								this.internalPictureBox.Top = selectionRect.StartY;

							System.Drawing.Rectangle rectSelection = new System.Drawing.Rectangle(this.internalPictureBox.Left, this.internalPictureBox.Top, this.internalPictureBox.Width, this.internalPictureBox.Height);
							// A zero-width or zero-height selection skips the crop, but the
							// overlay is still shown below.
							if (this.internalPictureBox.Width != 0 && this.internalPictureBox.Height != 0)
							{
								bmpTemp = new Bitmap(this.internalPictureBox.Width, this.internalPictureBox.Height);
								g = Graphics.FromImage(bmpTemp);
								// The crop is taken 1:1 from the displayed image, so the overlay
								// holds display pixels at the current zoom.
								g.DrawImage(this.mainPictureBox.Image, new System.Drawing.Rectangle(0, 0, bmpTemp.Width, bmpTemp.Height), rectSelection, System.Drawing.GraphicsUnit.Pixel);
								g.Dispose();
								this.internalPictureBox.Image = bmpTemp;
								updateSelectionBoxSize(this.internalPictureBox.Width, this.internalPictureBox.Height);
							}

							this.internalPictureBox.Visible = true;
							// Marks the overlay as a drawn selection rather than pasted content.
							isPastedFromClipboard = false;
							this.mainPictureBox.Invalidate();
						}
						// Reset so the first move of the next drag only arms drawing instead of
						// drawing from stale points.
						blnmouseMoving = false;
						break;
				}
			}

			/// <summary>
			/// Updates live previews while the mouse moves over the main picture box.
			/// </summary>
			private void mainPictureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				ptEnd = getActualCoordinate(e.X, e.Y);
				if (ptEnd.X > this.mainPictureBox.Width)
					ptEnd.X = this.mainPictureBox.Width;
				if (ptEnd.Y > this.mainPictureBox.Height)
					ptEnd.Y = this.mainPictureBox.Height;

				switch (intActiveToolNo)
				{
					case ACTIVEERASERTOOL:
					case ACTIVEBRUSHTOOL:
						if (blnmouseDown)
						{
							// The brush switches to raw control coordinates because it paints onto
							// a copy of the displayed image, not onto bitmap.
							ptEnd.X = e.X;
							ptEnd.Y = e.Y;
							drawPaintBrush.EndX = ptEnd.X;
							drawPaintBrush.EndY = ptEnd.Y;
							// Each move paints one segment onto a fresh copy of the current
							// display and shows it. The bitmap it replaces is disposed only if it
							// was the one on screen and is not the working bitmap, which is still
							// in use.
							Bitmap previousBrushBitmap = paintBrushBitmap;
							bool previousBrushShown = previousBrushBitmap != null && mainPictureBox.Image == previousBrushBitmap;
							paintBrushBitmap = new Bitmap(mainPictureBox.Image);
							Graphics gPaintBrush = Graphics.FromImage(paintBrushBitmap);
							drawPaintBrush.PaintBrush(gPaintBrush);
							gPaintBrush.Dispose();

							mainPictureBox.Image = paintBrushBitmap;
							if (previousBrushShown && previousBrushBitmap != bitmap)
								previousBrushBitmap.Dispose();
							// The end becomes the next start, so successive moves join into one
							// continuous stroke.
							ptStart = ptEnd;
							drawPaintBrush.StartX = drawPaintBrush.EndX;
							drawPaintBrush.StartY = drawPaintBrush.EndY;
						}
						break;

					// Shape previews only store the image-space end point; the paint handler does
					// the drawing.
					case ACTIVERECTANGLETOOL:
						if (blnmouseDown)
						{
							drawRect.EndX = (int) (ptEnd.X / coolImage.ZoomRatio);
							drawRect.EndY = (int) (ptEnd.Y / coolImage.ZoomRatio);
							// Refresh repaints at once so the preview follows the mouse;
							// Invalidate queues a further repaint.
							this.mainPictureBox.Refresh();
							this.mainPictureBox.Invalidate();
						}
						break;

					case ACTIVEELLIPSETOOL:
						if (blnmouseDown)
						{
							drawEllipse.EndX = (int) (ptEnd.X / coolImage.ZoomRatio);
							drawEllipse.EndY = (int) (ptEnd.Y / coolImage.ZoomRatio);
							this.mainPictureBox.Refresh();
							this.mainPictureBox.Invalidate();
						}
						break;

					case ACTIVELINETOOL:
						if (blnmouseDown)
						{
							drawLine.EndX = (int) (ptEnd.X / coolImage.ZoomRatio);
							drawLine.EndY = (int) (ptEnd.Y / coolImage.ZoomRatio);
							this.mainPictureBox.Refresh();
							this.mainPictureBox.Invalidate();
						}
						break;

					case ACTIVESELECTIONTOOL:
						// Rubber-banding only runs while no selection exists. The first move after
						// the press only sets blnmouseMoving, so drawing starts from the second
						// move.
						if (blnmouseDown && !blnhaveRect)
						{
							if (blnmouseMoving)
							{
								if (ptEnd.X < 0)
									ptEnd.X = 0;
								if (ptEnd.Y < 0)
									ptEnd.Y = 0;

								this.internalPictureBox.Width = System.Math.Abs(ptEnd.X - ptStart.X);
								this.internalPictureBox.Height = System.Math.Abs(ptEnd.Y - ptStart.Y);
								updateSelectionBoxSize(this.internalPictureBox.Width, this.internalPictureBox.Height);

								// Left and Top change only when the drag goes left or up of the
								// start; otherwise the overlay keeps its current position.
								if (ptEnd.X < ptStart.X)  
									this.internalPictureBox.Left = ptEnd.X;
								if (ptEnd.Y < ptStart.Y)  
									this.internalPictureBox.Top = ptEnd.Y;

								selectionRect.EndX = ptEnd.X;
								selectionRect.EndY = ptEnd.Y;

								// Draws the frame straight onto the control surface through a
								// Graphics obtained from its window handle.
								selectionRect.Draw(Graphics.FromHwnd(this.mainPictureBox.Handle));
								this.mainPictureBox.Invalidate();
							}

							blnmouseMoving = true;
							// ptEnd is left holding the raw mouse position rather than the
							// clamped, converted one.
							ptEnd.X = e.X;
							ptEnd.Y = e.Y;
						}
						break;
				}
			}

			/// <summary>
			/// Draws shape and text previews while a drag is in progress. Stored image coordinates
			/// are multiplied back by ZoomRatio, e.g. StartX 150 at ratio 2 draws at 300.
			/// </summary>
			private void mainPictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
			{
				switch (intActiveToolNo)
				{
					case ACTIVESELECTIONTOOL:
						if (blnmouseDown)
							selectionRect.Draw(e.Graphics);
						break;

					case ACTIVEELLIPSETOOL:
						if (blnmouseDown)
						{
							drawEllipse.Draw(e.Graphics, (int) (drawEllipse.StartX * coolImage.ZoomRatio), 
							(int) (drawEllipse.StartY * coolImage.ZoomRatio), 
							(int) (drawEllipse.EndX * coolImage.ZoomRatio), 
							(int) (drawEllipse.EndY * coolImage.ZoomRatio));
						}
						break;

					case ACTIVERECTANGLETOOL:
						if (blnmouseDown)
						{
							drawRect.Draw(e.Graphics, (int) (drawRect.StartX * coolImage.ZoomRatio), 
							(int) (drawRect.StartY * coolImage.ZoomRatio), 
							(int) (drawRect.EndX * coolImage.ZoomRatio), 
							(int) (drawRect.EndY * coolImage.ZoomRatio));
						}
						break;

					case ACTIVELINETOOL:
						if (blnmouseDown)
						{
							// The line preview also scales the pen width by the zoom ratio, so its
							// thickness matches the committed line.
							drawLine.Draw(e.Graphics, (int) (drawLine.StartX * coolImage.ZoomRatio), 
							(int) (drawLine.StartY * coolImage.ZoomRatio), 
							(int) (drawLine.EndX * coolImage.ZoomRatio), 
							(int) (drawLine.EndY * coolImage.ZoomRatio), 
							(int) (coolImage.PenWidth * coolImage.ZoomRatio));
						}
						break;

					case ACTIVETYPETOOL:
						if (blnmouseDown)
						{
							// The text preview scales the font size by the zoom ratio.
							drawText.Draw(e.Graphics, (int) (drawText.StartX * coolImage.ZoomRatio), 
							(int) (drawText.StartY * coolImage.ZoomRatio), 
							(int) (coolImage.FontSize * coolImage.ZoomRatio));
						}
						break;
				}
			}

			private void labelBackColor_Click(object sender, System.EventArgs e)
			{
				// The dialog result is not checked, so the label takes colorDialog1.Color whether
				// or not OK was pressed.
				this.colorDialog1.ShowDialog(this);
				this.backColorLabel.BackColor = colorDialog1.Color;
			}

			private void brushPictureBox_Click(object sender, System.EventArgs e)
			{
				this.selectTools(ACTIVEBRUSHTOOL);
			}

			/// <summary>
			/// Draws the selection frame inside the overlay, relative to its own origin.
			/// </summary>
			private void internalPictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
			{
				if (blnhaveRect)
				{
					// The start is reset to the overlay's origin on every paint; this also changes
					// the shared selectionRect.
					selectionRect.StartX = 0;
					selectionRect.StartY = 0;
					selectionRect.Draw(e.Graphics, this.internalPictureBox.Width, this.internalPictureBox.Height);
				}
			}

			private void internalPictureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				// The grab point, in overlay coordinates, is the reference for the drag offset in
				// mouse move.
				ptTempStart.X = e.X;
				ptTempStart.Y = e.Y;

				switch (intActiveToolNo)
				{
					case ACTIVESELECTIONTOOL:
						if (e.Button == System.Windows.Forms.MouseButtons.Left)
						{
							blnmouseDownInInternal = true;
							this.internalPictureBox.Cursor = selectionRect.CursorForMoveDown;
						}
						else if (e.Button == System.Windows.Forms.MouseButtons.Right)
						{	//cancel selection
							if (blnhaveRect)
							{
								blnhaveRect = false;
								this.Invalidate();

								hideInternalPictureBox();
								blnmouseDown = false;
								blnmouseDownInInternal = false;
							}
						}
						break;
				}
			}

			private void internalPictureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				//row column of hover mouse
				this.updateCoordinate((int) (this.internalPictureBox.Left + e.X / coolImage.ZoomRatio), 
							(int) (this.internalPictureBox.Top + e.Y / coolImage.ZoomRatio));

				if (blnmouseDownInInternal)
				{
					this.internalPictureBox.Cursor = selectionRect.CursorForMoveDown;
					// The overlay moves by the distance from the grab point. Because the overlay
					// follows the mouse, e.X stays near ptTempStart, which is why the grab point
					// is never updated.
					this.internalPictureBox.Left = this.internalPictureBox.Left + (e.X - ptTempStart.X);
					this.internalPictureBox.Top = this.internalPictureBox.Top + (e.Y - ptTempStart.Y);
					selectionRect.Draw(Graphics.FromHwnd(this.internalPictureBox.Handle));
					this.internalPictureBox.Invalidate();
				}
				else
				{
					switch (intActiveToolNo)
					{
						case ACTIVEBUCKETTOOL:
							this.internalPictureBox.Cursor = drawTools.CursorForBucket;
							break;
						case ACTIVESELECTIONTOOL:
							this.internalPictureBox.Cursor = selectionRect.CursorForMove;
							break;
					}
				}

			}

			/// <summary>
			/// On release inside the overlay, its contents are merged back into bitmap and the
			/// selection box is cancelled.
			/// </summary>
			private void internalPictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				Graphics g;
				Bitmap backgroundBitmap, tempBitmap;
				switch (intActiveToolNo)
				{
					case ACTIVEBUCKETTOOL:
						// The bucket fills the overlay's rectangle with the current colour on a
						// copy of the displayed image, then stretches that copy onto a copy of
						// bitmap.
						tempBitmap =  new Bitmap(this.mainPictureBox.Image);
						g = Graphics.FromImage(tempBitmap);
						System.Drawing.Brush selectedBrush = new SolidBrush(colorLabel.BackColor);

						g.FillRectangle(selectedBrush, this.internalPictureBox.Left, this.internalPictureBox.Top, this.internalPictureBox.Width, this.internalPictureBox.Height);
						//(b)  draw back to big picture box
						g.Dispose();
						backgroundBitmap = copyBitmapFromHbitmap(bitmap);
						g = Graphics.FromImage(backgroundBitmap);
						g.DrawImage(tempBitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), new System.Drawing.Rectangle(0, 0, tempBitmap.Width, tempBitmap.Height), System.Drawing.GraphicsUnit.Pixel);
						selectedBrush.Dispose();
						g.Dispose();
						bitmap = backgroundBitmap;
						convertImageColorBit(ref bitmap);
						setDirty();

						cancelSelectionBox();
						blnmouseDownInInternal = false;
						break;

					case ACTIVESELECTIONTOOL:
						blnmouseDownInInternal = false;
						// Stamps the overlay image at its current, possibly dragged, position onto
						// a copy of the display, then stretches it back to bitmap's size.
						tempBitmap =  new Bitmap(this.mainPictureBox.Image);
						g = Graphics.FromImage(tempBitmap);
						g.DrawImage(this.internalPictureBox.Image, this.internalPictureBox.Left, this.internalPictureBox.Top, this.internalPictureBox.Width, this.internalPictureBox.Height);
						g.Dispose();
						backgroundBitmap = copyBitmapFromHbitmap(bitmap);
						g = Graphics.FromImage(backgroundBitmap);
						g.DrawImage(tempBitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), new System.Drawing.Rectangle(0, 0, tempBitmap.Width, tempBitmap.Height), System.Drawing.GraphicsUnit.Pixel);
						bitmap = backgroundBitmap;
						convertImageColorBit(ref bitmap);
						setDirty();

						cancelSelectionBox();
						blnmouseDownInInternal = false;
						break;
				}
			}

			/// <summary>
			/// Leaving the text box commits whatever was typed.
			/// </summary>
			private void drawText_textBox1_LostFocus(object sender, System.EventArgs e)
			{
				drawTextToPicture();
			}

			private void drawText_textBox1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
			{
				// While text is being placed, Escape commits it. Any other key copies the text box
				// contents into drawText and repaints, so the preview follows the typed text.
				if (blnmouseDown)
				{
					if (e.KeyCode == Keys.Escape)
					{
						drawTextToPicture();
					}
					else if (e.KeyCode == Keys.Back)
					{
						//	No way to track backspaces / deletes, so a clipped word may remain.
						//	However, the contents of the textbox can give us the latest truth.
						this.drawText.Text = this.drawText.textBox1.Text;
						this.mainPictureBox.Refresh();
					}
					else
					{
						this.drawText.Text = this.drawText.textBox1.Text;
						this.mainPictureBox.Refresh();
					}

					this.mainPictureBox.Invalidate();
				}
			}

			private void btnChangeFont_Click(object sender, System.EventArgs e)
			{
				// The dialog result is not checked, so the font fields are set from fontDialog1
				// even when the dialog is cancelled.
				this.fontDialog1.ShowDialog(this);
				coolImage.TheFont =  fontDialog1.Font;
				coolImage.FontSize =  fontDialog1.Font.Size;
				coolImage.TheFontStyle= fontDialog1.Font.Style;
				this.getFontName();
			}

			/// <summary>
			/// This handler and the next two keep PenWidth in step with the spinner, with the
			/// decimal value truncated to an int.
			/// </summary>
			private void nudPenWidth_Click(object sender, System.EventArgs e)
			{
				coolImage.PenWidth = (int) nudPenWidth.Value;
			}

			private void nudPenWidth_Leave(object sender, System.EventArgs e)
			{
				coolImage.PenWidth = (int) nudPenWidth.Value;
			}

			private void nudPenWidth_ValueChanged(object sender, System.EventArgs e)
			{
				coolImage.PenWidth = (int) nudPenWidth.Value;
			}

			/// <summary>
			/// Rebuilds the model list for the chosen brand. Each entry of Global.objMobileTypeList
			/// is a comma-separated row with field 0 matched against the brand and field 1 listed
			/// as the model. Exceptions are swallowed and shown only when Global.Debug &gt; 0.
			/// </summary>
			private void comboBoxMobileBrandName_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				try
				{
					string strSearchPattern;
					strSearchPattern =  this.comboBoxMobileBrandName.Items[(this.comboBoxMobileBrandName.SelectedIndex)].ToString();
					// The model combo is emptied before the null check, so a missing list leaves
					// it empty.
					comboBoxMobileBrandNo.Text = string.Empty;
					comboBoxMobileBrandNo.Items.Clear();
					if (Global.objMobileTypeList == null)
						return ;
					for (int i = 0; i < Global.objMobileTypeList.Count; i++)
					{
						string[] strArrParameters;
						string strRowData = Global.objMobileTypeList[i].ToString();
						strArrParameters = strRowData.Split(',');
						if (strArrParameters[0] == strSearchPattern && strArrParameters.Length > 1)
						{
							this.comboBoxMobileBrandNo.Items.Add(strArrParameters[1]);
						}
					}
				}
				catch(Exception ex)
				{
					if (Global.Debug > 0)
					{
						MessageBox.Show("comboBoxMobileBrandName_SelectedIndexChanged: " + ex.ToString());
					}
				}
			}

			/// <summary>
			/// When a model is picked, fields 3 to 6 of each matching brand/model row are parsed
			/// and passed to newImage. Nothing happens while isRestoringPreviousMobileSetting is
			/// set. A short or non-numeric row throws and is caught below.
			/// </summary>
			private void comboBoxMobileBrandNo_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				try
				{
					string strSearchPattern;
					strSearchPattern =  this.comboBoxMobileBrandName.Items[(this.comboBoxMobileBrandName.SelectedIndex)].ToString();
					string strSearchPattern1 =  this.comboBoxMobileBrandNo.Items[(this.comboBoxMobileBrandNo.SelectedIndex)].ToString();
					if (Global.objMobileTypeList == null)
						return ;
					for (int i = 0; i < Global.objMobileTypeList.Count; i++)
					{
						string[] strArrParameters;
						string strRowData = Global.objMobileTypeList[i].ToString();
						strArrParameters = strRowData.Split(',');
						if (strArrParameters[0] == strSearchPattern && strArrParameters.Length > 1 && strArrParameters[1] == strSearchPattern1 && !this.isRestoringPreviousMobileSetting)
						{
							this.newImage((int) System.Int32.Parse(strArrParameters[3]), (int) System.Int32.Parse(strArrParameters[4]), (int) System.Int32.Parse(strArrParameters[5]), (int) System.Int32.Parse(strArrParameters[6]));
						}
					}
				}
				catch (Exception ex)
				{
					if (Global.Debug > 0)
					{
						MessageBox.Show("comboBoxMobileBrandNo_SelectedIndexChanged: " + ex.ToString());
					}
				}
			}

			/// <summary>
			/// Width and height changes create a new image unless the code itself is setting the
			/// combos, which widthHeightComboBoxSetByProgram guards. The cast needs boxed int
			/// items; anything else throws and is caught.
			/// </summary>
			private void comboBoxWidth_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				try
				{
					if (this.widthHeightComboBoxSetByProgram)
						return ;
					int intWidth =  (int) this.comboBoxWidth.SelectedItem;
					int intHeight =  (int) this.comboBoxHeight.SelectedItem;
					this.newImage(intWidth, intHeight, 24, 256);
				}
				catch (Exception ex)
				{
					if (Global.Debug > 0)
					{
						MessageBox.Show("comboBoxWidth_SelectedIndexChanged: " + ex.ToString());
					}
				}				
			}

			private void comboBoxHeight_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				try
				{
					if (this.widthHeightComboBoxSetByProgram)
							return ;

					int intWidth =  (int) this.comboBoxWidth.SelectedItem;
					int intHeight =  (int) this.comboBoxHeight.SelectedItem;
					this.newImage(intWidth, intHeight, 24, 256);
				}
				catch (Exception ex)
				{
					if (Global.Debug > 0)
					{
						MessageBox.Show("comboBoxHeight_SelectedIndexChanged: " + ex.ToString());
					}
				}
			}

			/// <summary>
			/// On release in the image selector, a pending move permission is simply cleared.
			/// Otherwise, after a handle drag, the rectangle is normalised and its size display
			/// updated.
			/// </summary>
			private void selectorPictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
			{
        if(this.isAllowMoveInImageSelector)
        {
          this.isAllowMoveInImageSelector = false;
        }
        else
        {
          if ((this.isMouseDownInImageSelector) && (this.intActiveHandleInImageSelector >= 1))
          {
            this.imageSelectorSelectionRect.NormalizeSelection();
            this.updateSelectionBoxSizeInImageSelector(System.Math.Abs(this.imageSelectorSelectionRect.EndX - this.imageSelectorSelectionRect.StartX), System.Math.Abs(this.imageSelectorSelectionRect.EndY - this.imageSelectorSelectionRect.StartY));
          }
        }
				// Drag state is reset before the start point is published.
				this.isMouseDownInImageSelector = false;
				this.imageSelectorSelectionRect.ResetRectange();

				if (this.isPictureLoadedInImageSelector)
					this.updateStartPointInSelectionBox(this.imageSelectorSelectionRect.StartX, this.imageSelectorSelectionRect.StartY);

				//Limits of selection;
				if (this.imageSelectorSelectionRect.EndX == this.selectorPictureBox.Width)
					this.imageSelectorSelectionRectStartX = this.selectorbitmap.Width - this.imageSelectorSelectionRectWidth;
				if (this.imageSelectorSelectionRect.EndY == this.selectorPictureBox.Height)
					this.imageSelectorSelectionRectStartY = this.selectorbitmap.Height - this.imageSelectorSelectionRectHeight;
          
				// -1 marks that no resize handle is active.
				this.intActiveHandleInImageSelector = -1;

				this.selectorPictureBox.Refresh();
				// Once a picture is loaded, the repainted selection is applied by
				// selectImageFromImageSelector.
				if (this.isPictureLoadedInImageSelector)
					selectImageFromImageSelector();
			}

			private void selectorPictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
			{
				this.imageSelectorSelectionRect.DrawTracker(e.Graphics);
			}

			private void nudZoomRatio_ValueChanged(object sender, System.EventArgs e)
			{

			}

			private void nudZoomRatio_Click(object sender, System.EventArgs e)
			{

			}
	
			/// <summary>
			/// Keyboard shortcuts are ignored while the type tool is active, so keys reach the text
			/// box. Every key still goes on to base.ProcessDialogKey.
			/// </summary>
			protected override bool ProcessDialogKey(Keys keyData)
			{
				if (intActiveToolNo != ACTIVETYPETOOL)
				{
				switch (keyData)
				{
					case System.Windows.Forms.Keys.Control | Keys.A://select all
						selectTheWholeCanvas();
						break;
					case System.Windows.Forms.Keys.Delete://permanently delete the selection
						deleteSelection();
						break;
					case System.Windows.Forms.Keys.Control | Keys.X://cut
						// The button handlers are reused with null sender and arguments.
						cutCoolButton_Click(null, null);
						break;
					case System.Windows.Forms.Keys.Control | Keys.C://copy
						copyCoolButton_Click(null, null);
						break;
					case System.Windows.Forms.Keys.Control | Keys.V://paste
						pasteCoolButton_Click(null, null);
						break;
					case System.Windows.Forms.Keys.Control | Keys.Z://undo
						undoCoolButton_Click(null, null);
						break;
					case System.Windows.Forms.Keys.Control | Keys.Y://redo
						redoCoolButton_Click(null, null);
						break;
					case System.Windows.Forms.Keys.Escape:
						hideInternalPictureBox();
						break;
					case System.Windows.Forms.Keys.Control | Keys.Oemplus://zoom in
						this.zoomIn();
						break;
					case System.Windows.Forms.Keys.Control | Keys.OemMinus://zoom out
						this.zoomOut();
						break;
					// keyData must match exactly, so Shift+Ctrl+A reaches the image-selector case
					// rather than the Ctrl+A case.
					case (Keys.Shift | Keys.Control | Keys.Oemplus):// Zoom In to ImageSelector;
						this.zoomInImageSelector();
						break;
					case (Keys.Shift | Keys.Control | Keys.OemMinus):// Zoom out ImageSelector;
						this.zoomOutImageSelector();
						break;
					case (Keys.Shift | Keys.Control | Keys.A):// Select All in ImageSelecor;
						this.selectAllinImageSelector();
						break;
				}
				}
				return base.ProcessDialogKey(keyData);
			}

			private void ImageSelectorZoomIncoolButton_Click(object sender, System.EventArgs e)
			{
				this.zoomInImageSelector();
			}

			private void ImageSelectorZoomOutcoolButton_Click(object sender, System.EventArgs e)
			{
				this.zoomOutImageSelector();
			}

			private void ImageSelectorSelectAllcoolButton_Click(object sender, System.EventArgs e)
			{
				this.selectAllinImageSelector();
			}

			private void ImageSelectorCropcoolButton_Click(object sender, System.EventArgs e)
			{
				selectImageFromImageSelector();
			}

			private void selectionToggleButton_Click(object sender, System.EventArgs e)
			{
				selectTools(ACTIVESELECTIONTOOL);
			}

			private void zoomToggleButton_Click(object sender, System.EventArgs e)
			{
				// The zoom buttons also apply one zoom step at once, besides selecting the tool.
				selectTools(ACTIVEZOOMTOOL);
				zoomIn();
			}

			private void zoomOutToggleButton_Click(object sender, System.EventArgs e)
			{
				selectTools(ACTIVEZOOMOUTTOOL);
				zoomOut();
			}

			private void eraserToggleButton_Click(object sender, System.EventArgs e)
			{
				selectTools(ACTIVEERASERTOOL);
			}

			private void bucketToggleButton_Click(object sender, System.EventArgs e)
			{
				selectTools(ACTIVEBUCKETTOOL);
			}

			private void dropperToggleButton_Click(object sender, System.EventArgs e)
			{
				selectTools(ACTIVEDROPPERTOOL);
			}

			private void brushToggleButton_Click(object sender, System.EventArgs e)
			{
				selectTools(ACTIVEBRUSHTOOL);
			}

			private void typeToggleButton_Click(object sender, System.EventArgs e)
			{
				selectTools(ACTIVETYPETOOL);
			}

			private void lineToggleButton_Click(object sender, System.EventArgs e)
			{
				selectTools(ACTIVELINETOOL);
			}

			private void brightnessToggleButton_Click(object sender, System.EventArgs e)
			{
				// Any floating selection is cancelled before a whole-image operation. The
				// brightness dialog opens only when ColorBit is above 1.
				cancelSelectionBox();
				if (coolImage.ColorBit > 1)
				{
					frmAdjustBrightness f =  new frmAdjustBrightness(this);
					f.ShowDialog();
				}
			}

			private void rectangleToggleButton_Click(object sender, System.EventArgs e)
			{
				selectTools(ACTIVERECTANGLETOOL);
			}

			private void ellipseToggleButton_Click(object sender, System.EventArgs e)
			{
				selectTools(ACTIVEELLIPSETOOL);
			}

			private void hFlipcoolButton_Click(object sender, System.EventArgs e)
			{
				cancelSelectionBox();
				menu_processInPlace(6);
			}

			private void vflipCoolButton_Click(object sender, System.EventArgs e)
			{
				cancelSelectionBox();
				menu_processInPlace(4);
			}

			private void mirrorCoolButton_Click(object sender, System.EventArgs e)
			{
				cancelSelectionBox();
				menu_processInPlace(3);
			}

			private void rotateCoolButton_Click(object sender, System.EventArgs e)
			{
				cancelSelectionBox();
				// The dialog starts from the stored angle. On OK the sign of the chosen angle is
				// flipped before menu_processToNewImage runs. releaseMemory runs whether or not OK
				// was pressed.
				frmRotate rotate_dialog = new frmRotate("rotate", angle);

				if (rotate_dialog.ShowDialog(this) == DialogResult.OK)
				{
					angle = rotate_dialog.dval1;
					angle = -angle;
					menu_processToNewImage(1);
				}
				rotate_dialog.Dispose();
				releaseMemory();
			}

			private void blurCoolButton_Click(object sender, System.EventArgs e)
			{
				cancelSelectionBox();
				// Blur and sharpen are skipped when ColorBit is 1.
				if (coolImage.ColorBit != 1)
					menu_processInPlace(9);
			}

			private void sharpenCoolButton_Click(object sender, System.EventArgs e)
			{
				cancelSelectionBox();
				if (coolImage.ColorBit != 1)
					menu_processInPlace(5);
			}

			private void swapColorpictureBox_Click(object sender, System.EventArgs e)
			{
				swapColor();
			}

			/// <summary>
			/// Produces an independent Bitmap by round-tripping the source through a GDI bitmap
			/// handle. The handle is released in finally even if FromHbitmap throws.
			/// </summary>
			private static Bitmap copyBitmapFromHbitmap(Bitmap source)
			{
				IntPtr hBitmap = source.GetHbitmap();
				try
				{
					return System.Drawing.Image.FromHbitmap(hBitmap);
				}
				finally
				{
					deleteHBitmap(hBitmap);
				}
			}
		}
}
