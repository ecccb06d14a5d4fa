/*
 * Loads an image file and lets the user pick a region of it, either as the whole picture or as a
 * selection rectangle dragged over a zoomable view. On Crop, the form stretches that region to the
 * target width and height, stores the result in WallPaperPanel.sharedBitmap and closes with OK.
 * The mouse handlers share ptStart, ptEnd, isMouseDown, isAllowMove and intActiveHandle with a
 * DrawSelectionRect: mouse-down chooses the action, mouse-move applies it and mouse-up normalizes
 * the rectangle. ModificationHistory keeps undo and redo stacks of PropertyValue name/value pairs
 * and restores them onto a parent object through reflection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;

namespace LormeVik.WallPaperForm
{
	/// <summary>
	/// Summary description for imageSelector.
	/// </summary>
	public partial class imageSelector : System.Windows.Forms.Form
	{
		/// <summary>
		/// Filled in imageSelector_Load, so the paint and mouse handlers that read Checked rely on
		/// Load having run; index 0 is the whole-picture mode and index 1 is the selection mode.
		/// </summary>
		RadioButton[] radioOptions= new RadioButton[2];
		private System.Windows.Forms.Panel picturePanel;
		private System.Windows.Forms.Button btnCrop;
		private DrawSelectionRect drawSelectionRect;
		private int intMaxWidth;
		private int intMaxHeight;
		private System.Drawing.Point ptStart;
		private System.Drawing.Point ptEnd;
		private bool isMouseDown=false;
		private bool isAllowMove=false;
		/// <summary>
		/// Result of DrawSelectionRect.HitTest at mouse-down: 0 means inside the rectangle (move),
		/// a positive value is a handle to drag, and a negative value starts a new selection.
		/// </summary>
		private int intActiveHandle=-1;
		private System.Windows.Forms.PictureBox selectionPictureBox;
		/// <summary>
		/// Unscaled copy of the loaded image; every zoom is drawn from it, so repeated zooming
		/// never compounds scaling loss.
		/// </summary>
		private Bitmap tempbitmap;
		private System.Windows.Forms.Label label1;
		private bool isInitialized=false;
		private System.Windows.Forms.NumericUpDown nudZoomRatio;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public imageSelector()
		{
			InitializeComponent();
			this.Icon = new System.Drawing.Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));

		}
		public imageSelector(string filename,int width, int height, int colorbit)
		{
			// Set before InitializeComponent so that Load can already show the target size in the
			// first option's label.
			intMaxWidth=width;
			intMaxHeight=height;
			InitializeComponent();
			this.Icon = new System.Drawing.Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			selectionPictureBox.Image=Image.FromFile(filename);
			tempbitmap=new Bitmap(selectionPictureBox.Image);
			// The selection starts at the origin with exactly the target size.
			drawSelectionRect=new DrawSelectionRect(0,0,intMaxWidth,intMaxHeight);
			selectionPictureBox.Refresh();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(imageSelector));
			this.btnCrop = new System.Windows.Forms.Button();
			this.picturePanel = new System.Windows.Forms.Panel();
			this.selectionPictureBox = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.nudZoomRatio = new System.Windows.Forms.NumericUpDown();
			this.picturePanel.SuspendLayout();
			this.nudZoomRatio.BeginInit();
			this.SuspendLayout();
			// 
			this.btnCrop.ForeColor = System.Drawing.Color.White;
			this.btnCrop.Location = new System.Drawing.Point(552, 328);
			this.btnCrop.Name = "btnCrop";
			this.btnCrop.Size = new System.Drawing.Size(72, 24);
			this.btnCrop.TabIndex = 3;
			this.btnCrop.Text = "Crop";
			this.btnCrop.Click += new System.EventHandler(this.btnCrop_Click);
			// 
			this.picturePanel.AutoScroll = true;
			this.picturePanel.Controls.Add(this.selectionPictureBox);
			this.picturePanel.Location = new System.Drawing.Point(0, 80);
			this.picturePanel.Name = "picturePanel";
			this.picturePanel.Size = new System.Drawing.Size(632, 224);
			this.picturePanel.TabIndex = 4;
			// 
			this.selectionPictureBox.Location = new System.Drawing.Point(0, 0);
			this.selectionPictureBox.Name = "selectionPictureBox";
			this.selectionPictureBox.Size = new System.Drawing.Size(96, 104);
			this.selectionPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.selectionPictureBox.TabIndex = 0;
			this.selectionPictureBox.TabStop = false;
			this.selectionPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.selectionPictureBox_Paint);
			this.selectionPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.selectionPictureBox_MouseUp);
			this.selectionPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.selectionPictureBox_MouseMove);
			this.selectionPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.selectionPictureBox_MouseDown);
			// 
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(120, 333);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(24, 23);
			this.label1.TabIndex = 6;
			this.label1.Text = "%";
			// 
			this.nudZoomRatio.Increment = new System.Decimal(new int[] {
																		   25,
																		   0,
																		   0,
																		   0});
			this.nudZoomRatio.Location = new System.Drawing.Point(64, 328);
			this.nudZoomRatio.Maximum = new System.Decimal(new int[] {
																		 200,
																		 0,
																		 0,
																		 0});
			this.nudZoomRatio.Minimum = new System.Decimal(new int[] {
																		 25,
																		 0,
																		 0,
																		 0});
			this.nudZoomRatio.Name = "nudZoomRatio";
			this.nudZoomRatio.Size = new System.Drawing.Size(48, 22);
			this.nudZoomRatio.TabIndex = 7;
			this.nudZoomRatio.Value = new System.Decimal(new int[] {
																	   100,
																	   0,
																	   0,
																	   0});
			this.nudZoomRatio.Click += new System.EventHandler(this.nudZoomRatio_Click);
			this.nudZoomRatio.ValueChanged += new System.EventHandler(this.nudZoomRatio_ValueChanged);
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(640, 373);
			this.Controls.Add(this.nudZoomRatio);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.picturePanel);
			this.Controls.Add(this.btnCrop);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "imageSelector";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "imageSelector";
			this.Load += new System.EventHandler(this.imageSelector_Load);
			this.picturePanel.ResumeLayout(false);
			this.nudZoomRatio.EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnCrop_Click(object sender, System.EventArgs e)
		{
			// recSelect is in pixels of the image currently shown, so after zooming the same
			// screen rectangle covers a different part of the original.
			System.Drawing.Rectangle recDesktop=new System.Drawing.Rectangle(0,0,Math.Abs(this.drawSelectionRect.EndX-this.drawSelectionRect.StartX),Math.Abs(this.drawSelectionRect.EndY-this.drawSelectionRect.StartY));
			System.Drawing.Rectangle recSelect=new System.Drawing.Rectangle(this.drawSelectionRect.StartX,this.drawSelectionRect.StartY,Math.Abs(this.drawSelectionRect.EndX-this.drawSelectionRect.StartX),Math.Abs(this.drawSelectionRect.EndY-this.drawSelectionRect.StartY));
			
			//the target bitmap,intMaxWidth and intMaxHeight should be presented as new width and height
			Bitmap bmptemp=new Bitmap(intMaxWidth,intMaxHeight);
			Graphics g=Graphics.FromImage(bmptemp);
			// Stretches the selected source rectangle onto the whole target bitmap; for example, a
			// selection from (100,50) to (500,350) becomes recSelect (100,50,400,300) and is
			// scaled to intMaxWidth x intMaxHeight, whatever their aspect ratio.
			g.DrawImage(selectionPictureBox.Image,new Rectangle(0,0,intMaxWidth,intMaxHeight),recSelect,GraphicsUnit.Pixel);
			WallPaperPanel.sharedBitmap   =new Bitmap(   bmptemp, intMaxWidth, intMaxHeight   );
			g.Dispose();
			this.DialogResult=DialogResult.OK;
			Dispose();
		}

		private void selectionPictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (this.radioOptions[0].Checked==true)
			{
				// Whole-picture mode passes the picture box size to Draw; selection mode draws the
				// tracker with its handles instead.
				this.drawSelectionRect.Draw(e.Graphics,this.selectionPictureBox.Width,this.selectionPictureBox.Height);
			} 
			else if (this.radioOptions[1].Checked==true)
			{
				//crop method
				this.drawSelectionRect.DrawTracker(e.Graphics);
			}
		}

		/// <summary>
		/// In select mode a press on a handle resizes the selection, a press inside moves it, and a
		/// press elsewhere starts a new selection there.
		/// </summary>
		private void selectionPictureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only a left press in selection mode starts an interaction; a handle press (positive
			// HitTest) leaves the rectangle unchanged until the mouse moves.
			if (e.Button != MouseButtons.Left || this.radioOptions[1] == null || this.radioOptions[1].Checked == false)
				return;
			this.isMouseDown = true;
			this.ptStart = new Point(e.X, e.Y);
			this.intActiveHandle = this.drawSelectionRect.HitTest(this.ptStart);
			if (this.intActiveHandle == 0)
			{
				this.isAllowMove = true;
				this.selectionPictureBox.Cursor = this.drawSelectionRect.CursorForMoveDown;
			}
			else if (this.intActiveHandle < 0)
			{
				// A press outside the selection collapses it to a single point, which MouseMove
				// then stretches through the default case.
				this.drawSelectionRect.StartX = e.X;
				this.drawSelectionRect.StartY = e.Y;
				this.drawSelectionRect.EndX = e.X;
				this.drawSelectionRect.EndY = e.Y;
			}
			this.selectionPictureBox.Refresh();
		}

		/// <summary>
		/// Without a button down this only sets the cursor for what lies under the mouse; with one,
		/// it moves the selection, drags the pressed handle, or stretches the new selection.
		/// </summary>
		private void selectionPictureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.drawSelectionRect == null || this.radioOptions[1] == null || this.radioOptions[1].Checked == false)
				return;
			this.ptEnd = new Point(e.X, e.Y);
			// Hover only: picks the cursor for whatever handle lies under the mouse and changes no
			// selection state.
			if (this.isMouseDown == false)
			{
				int handle = this.drawSelectionRect.HitTest(this.ptEnd);
				if (handle >= 0)
					this.selectionPictureBox.Cursor = this.drawSelectionRect.GetHandleCursor(handle);
				else
					this.selectionPictureBox.Cursor = Cursors.Default;
				return;
			}
			if (this.isAllowMove)
			{
				// Deltas are measured from the previous move event because ptStart is advanced
				// below; for example, a press at (10,10) followed by a move to (15,12) shifts
				// every edge by (5,2).
				int dx = this.ptEnd.X - this.ptStart.X;
				int dy = this.ptEnd.Y - this.ptStart.Y;
				this.drawSelectionRect.StartX += dx;
				this.drawSelectionRect.EndX += dx;
				this.drawSelectionRect.StartY += dy;
				this.drawSelectionRect.EndY += dy;
				this.ptStart = this.ptEnd;
			}
			else
			{
				// The rectangle was normalized on the last mouse-up, so Start is the top-left corner.
				switch (this.intActiveHandle)
				{
					case 1:
						this.drawSelectionRect.StartX = e.X;
						this.drawSelectionRect.StartY = e.Y;
						break;
					case 2:
						this.drawSelectionRect.StartY = e.Y;
						break;
					case 3:
						this.drawSelectionRect.EndX = e.X;
						this.drawSelectionRect.StartY = e.Y;
						break;
					case 4:
						this.drawSelectionRect.EndX = e.X;
						break;
					case 6:
						this.drawSelectionRect.EndY = e.Y;
						break;
					case 7:
						this.drawSelectionRect.StartX = e.X;
						this.drawSelectionRect.EndY = e.Y;
						break;
					case 8:
						this.drawSelectionRect.StartX = e.X;
						break;
					default:
						this.drawSelectionRect.EndX = e.X;
						this.drawSelectionRect.EndY = e.Y;
						break;
				}
			}
			this.selectionPictureBox.Refresh();
		}

		private void selectionPictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.isMouseDown=false;
			if (this.isAllowMove==true)
			{
				this.isAllowMove=false;
			}
			// Normalizes the rectangle after any drag, which the handle mapping in MouseMove
			// depends on.
			this.drawSelectionRect.ResetRectange();
			this.selectionPictureBox.Refresh();
		}

		#region radio options control
		private void radioResizeOption_Click(object sender, System.EventArgs e)
		{
			// Both options move only the Start corner back to the origin and keep End, so the
			// rectangle then spans from (0,0) to the previous end point.
			this.drawSelectionRect.StartX=0;
			this.drawSelectionRect.StartY=0;
			this.selectionPictureBox.Refresh();
		}

		private void radioSelectOption_Click(object sender, System.EventArgs e)
		{
			this.drawSelectionRect.StartX=0;
			this.drawSelectionRect.StartY=0;
			this.selectionPictureBox.Refresh();
		}	
		#endregion

		private void imageSelector_Load(object sender, System.EventArgs e)
		{
			// Keeps the zoom handlers inactive while the radio buttons are still being created.
			isInitialized=false;
			string[] strsList=new string[2];            
			strsList[0]="Resize the whole picture to "+intMaxWidth.ToString()+" x "+intMaxHeight.ToString()+" pixel";
			strsList[1]="Select the part in the picture";
			for (int i=0;i<2;i++)
			{
				this.radioOptions[i]=new RadioButton();
				this.radioOptions[i].Text=strsList[i];
				// Stacks the two options 20 pixels apart above the picture panel; selection mode
				// is checked by default.
				this.radioOptions[i].Location=new Point(10,10+i*20);
				this.radioOptions[i].Width=250;
				this.radioOptions[i].ForeColor=Color.White;
				this.Controls.Add(this.radioOptions[i]);
			}
			this.radioOptions[0].Click += new System.EventHandler(this.radioResizeOption_Click);
			this.radioOptions[1].Click += new System.EventHandler(this.radioSelectOption_Click);
			this.radioOptions[1].Checked=true;
			isInitialized=true;
		}

		private void nudZoomRatio_ValueChanged(object sender, System.EventArgs e)
		{
			if (isInitialized)
			{
				// Applies the zoom percentage; on any exception the form shows a message, resets
				// the zoom to 100% and redraws at the original size.
				try
				{
					resizePhoto(Convert.ToSingle(nudZoomRatio.Value));
				}
				catch
				{
					MessageBox.Show("Please enter number only");
					nudZoomRatio.Value=100;
					resizePhoto(Convert.ToSingle(nudZoomRatio.Value));
				}
			}
		}

		private void nudZoomRatio_Click(object sender, System.EventArgs e)
		{
			if (isInitialized)
			{
				// Clicking the spinner re-applies the current zoom even when the value is
				// unchanged.
				resizePhoto(Convert.ToSingle(nudZoomRatio.Value));
			}
		}
		private void resizePhoto(float zoomRatio)
		{
			try
			{
				// Scales the original by a percentage and truncates to whole pixels; for example,
				// an 800x600 image gives 200x150 at 25% and 1200x900 at 150%. The spinner limits
				// the value to 25 through 200 in steps of 25.
				Rectangle recNewSize = new Rectangle(0,0,(int)(tempbitmap.Width*zoomRatio/100),(int)(tempbitmap.Height*zoomRatio/100));
				Rectangle recOriginalSize =new Rectangle(0, 0, tempbitmap.Width,tempbitmap.Height  );
				Bitmap bmp = new Bitmap((int)(tempbitmap.Width*zoomRatio/100), (int)(tempbitmap.Height*zoomRatio/100));
				Graphics g = Graphics.FromImage(bmp);
				g.DrawImage(tempbitmap,recNewSize,recOriginalSize,GraphicsUnit.Pixel);
				g.Dispose();
				// The picture box is resized to the new bitmap, so the auto-scrolling panel tracks
				// the zoomed size; any failure leaves the current image in place.
				this.selectionPictureBox.Width=bmp.Width;
				this.selectionPictureBox.Height=bmp.Height;
				this.selectionPictureBox.Image=bmp;
				this.selectionPictureBox.Update();
			}
			catch
			{

			}
		}

		protected override void WndProc(ref Message m)
		{
			const int WM_QUERYENDSESSION = 0x11;
			try
			{
				switch (m.Msg)
				{
					// WM_QUERYENDSESSION is sent when Windows is ending the session; the handler
					// ends the process immediately.
					case WM_QUERYENDSESSION:
						System.Environment.Exit(0);
						break;
				}
			}
			catch
			{
			}
			finally
			{
				base.WndProc(ref m);
			}
		}
	}
	/// <summary>
	/// Records property values by name so that they can be restored later. Each step moves one
	/// entry between the undo and redo stacks and swaps it with the property's current value. Every
	/// stored name must be a public instance property of the parent's type.
	/// </summary>
	[Serializable()]
	public class ModificationHistory
	{
		private Stack redoStack;
		private Stack undoStack;
		private object objParent;

		public ModificationHistory(object parent)
		{
			redoStack = new Stack();
			undoStack = new Stack();
			objParent = parent;
		}

		/// <summary>
		/// Pushes a value onto the undo stack without clearing the redo stack; call it with the
		/// value as it stands before the change.
		/// </summary>
		public void Store(string propName, object propVal)
		{
			PropertyValue objProp = new PropertyValue(propName, propVal);
			undoStack.Push(objProp);
		}

		public void Undo()
		{
			if (undoStack.Count > 0)
			{
				PropertyValue objProp;
				Type type;
				System.Reflection.PropertyInfo property;
				object propValNext;
				PropertyValue objPropRedo;

				// The current value goes to the redo stack before the stored one is written back;
				// for example, after Store("Width",100) and a change to 200, Undo sets 100 and
				// queues 200 for Redo.
				objProp = (PropertyValue)undoStack.Pop();
				type = objParent.GetType();
				property = type.GetProperty(objProp.PropertyName);
				propValNext = property.GetValue(objParent, null);
				objPropRedo = new PropertyValue(objProp.PropertyName, propValNext);
				redoStack.Push(objPropRedo);
				property.SetValue(objParent, objProp.Value, null);
			}
		}

		public void Redo()
		{
			if (redoStack.Count > 0)
			{
				PropertyValue objProp;
				Type type;
				System.Reflection.PropertyInfo property;
				object propValNext;
				PropertyValue objPropRedo;

				// Mirror of Undo: restores the queued value and pushes the value it replaces back
				// onto the undo stack, so Undo and Redo can alternate indefinitely.
				objProp = (PropertyValue)redoStack.Pop();
				type = objParent.GetType();
				property = type.GetProperty(objProp.PropertyName);
				propValNext = property.GetValue(objParent, null);
				objPropRedo = new PropertyValue(objProp.PropertyName, propValNext);
				undoStack.Push(objPropRedo);
				property.SetValue(objParent, objProp.Value, null);
			}
		}

		/// <summary>
		/// Replacing the stack drops all redo entries at once.
		/// </summary>
		public void ResetRedoHistory()
		{
			redoStack = new Stack();
		}

		public void ResetUndoHistory()
		{
			undoStack = new Stack();
		}

		public bool CanUndo
		{
			get
			{
				if (undoStack.Count > 0)
					return true;
				else
					return false;
			}
		}

		public bool CanRedo
		{
			get
			{
				if (redoStack.Count > 0)
					return true;
				else
					return false;
			}
		}
	}
	
	/// <summary>
	/// Mutable name and value pair; it is the only element type that ModificationHistory pushes
	/// onto its stacks.
	/// </summary>
	[Serializable()]
	public class PropertyValue
	{
		private string PropName;
		private object PropVal;

		public PropertyValue(string propName, object propVal)
		{
			PropName = propName;
			PropVal = propVal;
		}

		public string PropertyName
		{
			get
			{
				return PropName;
			}
			set
			{
				PropName=value;
			}
		}
		public object Value
		{
			get
			{
				return PropVal;
			}
			set
			{
				PropVal=value;
			}
		}
		
	}
}
