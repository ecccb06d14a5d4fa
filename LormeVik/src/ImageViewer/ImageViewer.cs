/*
 * Loads an image from a file, a drop, the clipboard or a capture of the primary screen, and shows
 * it in a picture box inside a scrolling panel. The user can zoom, crop, resize, paint, undo, redo
 * and save it, or hand it to upload and send dialogs. Loading, zoom, crop, resize, undo and redo
 * all set the picture through updatePictureBox, which sizes the box, rebuilds brushBmp and
 * re-centres it through ImageViewer_SizeChanged. Edits then record a 24bpp snapshot with
 * saveImageForUndo. Zoom, resize and crop start from the snapshot at undoIndex, using the unzoomed
 * originalSize that MasterReset sets for each new image. Window size, position, last folders and
 * zoom mode are written to Global.ini.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LormeVik.WallPaperForm;

using LormeVik.IM;
using LormeVik.Library;
using LormeVik.Library.CoolButton;
using LormeVik.IM.Library;
using LormeVik.DIYDialog;

namespace LormeVik.ImageViewer
{
	public partial class ImageViewer : Form
	{
		private const int SB_HORZ = 0; // 水平滚动条
		private const int SB_VERT = 1; // 垂直滚动条

		/// <summary>
		/// Set by a left press on the form itself, not the picture box. While it is true,
		/// ImageViewer_MouseMove drags the whole window.
		/// </summary>
		private bool boolMouseDown = false;
		/// <summary>
		/// The eight frame pieces that OnPaint draws, filled by loadImages from embedded resources.
		/// If loading fails they stay null, and OnPaint's draw calls then end in its catch.
		/// </summary>
		private Bitmap bitmapTopLeftBgPicture;
		private Bitmap bitmapTopRightBgPicture;
		private Bitmap bitmapDownLeftBgPicture;
		private Bitmap bitmapDownRightBgPicture;
		private Bitmap bitmapLeftBgPicture;
		private Bitmap bitmapRightBgPicture;
		private Bitmap bitmapTopBgPicture;
		private Bitmap bitmapDownBgPicture;
		/// <summary>
		/// Screen positions of the cursor and the form at the last drag step. Each move advances
		/// them, so every step applies only the newest offset.
		/// </summary>
		private Point ptMouseCurrentPos;
		private Point ptMouseNewPos;
		private Point ptFormPos;
		private Point ptFormNewPos;
		/// <summary>
		/// True when the image came from a screen capture or the clipboard rather than a file.
		/// MasterReset then shows " - KB" instead of a file size, and saveTempFile uses a
		/// timestamped name.
		/// </summary>
		private bool captureMode = false;
		/// <summary>
		/// Marks unsaved changes. PromptSave and closeBtn_Click ask to save while it is set, and a
		/// successful SaveImageAs clears it.
		/// </summary>
		private bool dirtyBit = false;
		/// <summary>
		/// A button is held over the picture box. It is set only when an image is shown, and
		/// MouseMove uses it to choose between drawing, dragging a selection and panning.
		/// </summary>
		private bool mouseDown = false;
		/// <summary>
		/// Brush mode, toggled by btnBrush_Click. Entering it clears cropMode, and entering crop
		/// mode clears it, so the two modes are never on together.
		/// </summary>
		private bool mouseBrushMode = false;
		/// <summary>
		/// Set by copyImage for images that ImageAnimator can animate. rightClickDisplay_Click then
		/// leaves the image unscaled.
		/// </summary>
		private bool isAnimated = false;
		/// <summary>
		/// While true the picture box shows a darkened copy, and cropSourceImage keeps the
		/// undarkened one for painting and cutting.
		/// </summary>
		private bool cropMode = false;
		/// <summary>
		/// 0 means a free selection. Otherwise it is the width/height ratio kept while resizing.
		/// </summary>
		private float cropFixedRatio = 0;
		/// <summary>
		/// The size entered in the crop dialog. When cropWidth is above zero it seeds the first
		/// selection, the fixed ratio and the final rescale in cropImage.
		/// </summary>
		private int cropWidth = 0;
		private int cropHeight = 0;
		/// <summary>
		/// The factor applied to originalSize for display. MasterReset sets it back to 1 for each
		/// new image, and zoomImage changes it.
		/// </summary>
		private double currentZoomRatio = 1;

		/// <summary>
		/// labelScreen shows size, file size, zoom percent and cursor or crop position. labelColor
		/// shows the sampled colour, and updateLabelScreen rebuilds both.
		/// </summary>
		private System.Windows.Forms.Label labelScreen;
		private System.Windows.Forms.Label labelColor;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// True while a drag that began on a crop handle or on the selection body is in progress.
		/// MouseMove then keeps using the handle grabbed at the press.
		/// </summary>
		private bool mouseDownOnCropSelector = false;
		/// <summary>
		/// Its BackColor is the brush colour. It is read at every press and every move of a stroke.
		/// </summary>
		private System.Windows.Forms.PictureBox colorPicker;
		/// <summary>
		/// Positions 0 to 4 choose the JPEG quality in SaveImageAs.
		/// </summary>
		private System.Windows.Forms.TrackBar trackBar1;
		private System.Windows.Forms.Label labelJPEGQuality;
		private System.Windows.Forms.Label labelQuality;
		/// <summary>
		/// Picture-box coordinates of the last press. Move offsets for panning and for moving the
		/// selection are measured from it.
		/// </summary>
		private Point mouseDownPt = new Point();
		/// <summary>
		/// The scroll position as positive numbers. AutoScrollPosition reads back negated, so the
		/// code flips the sign when it reads it.
		/// </summary>
		private Point panelScrollPt = new Point();
		/// <summary>
		/// The selection's start corner at the press. moveCropSelector adds the total drag offset
		/// to it.
		/// </summary>
		private Point cropPt = new Point();
		/// <summary>
		/// Size of the current image at 100% zoom. Zoom, resize, crop clamping and the label all
		/// work from it rather than from the picture box size.
		/// </summary>
		private Size originalSize = new Size();
		/// <summary>
		/// Text placed after the dimensions in labelScreen. Resize and crop set it to empty,
		/// because the file's size no longer describes the image.
		/// </summary>
		private string fileSize = "";

		/// <summary>
		/// Draws a segment from its start point to its end point in its Color onto brushG.
		/// </summary>
		DrawPaintBrush drawPaintBrush;
		private System.Windows.Forms.ColorDialog colorDialog1;
		/// <summary>
		/// One menu serves both the picture box's right click and btnOption_Click.
		/// </summary>
		public ContextMenu rightClickMenu;
		public MenuItem rightClickBrush;
		public MenuItem rightClickCropNow;
		public MenuItem rightClickMore;
		public MenuItem rightClickDisplay;
		public MenuItem rightClickDisplayNormal;
		public MenuItem rightClickDisplayFull;
		public MenuItem rightClickDisplayFullWhenLarge;
		public MenuItem rightClickDisplayFullWhenSmall;
		public MenuItem rightClickZoom;
		public MenuItem rightClickZoomNormal;
		public MenuItem rightClickZoomIn;
		public MenuItem rightClickZoomOut;
		public MenuItem rightClickZoom40;
		public MenuItem rightClickZoom64;
		public MenuItem rightClickZoom156;
		public MenuItem rightClickZoom244;
		public MenuItem rightClickCoOLDrive;
		public MenuItem rightClickSendMMS;
		public MenuItem rightClickSendFile;
		/// <summary>
		/// target is the send recipient and the window title prefix. An empty string means none. A
		/// non-empty file makes btnOpenFile_Click open that path without asking.
		/// </summary>
		public String target;
		public String file;
		/// <summary>
		/// Holds the selection as StartX, StartY, EndX and EndY in picture-box pixels. It also does
		/// hit testing, handle cursors and tracker drawing.
		/// </summary>
		private DrawSelectionRect cropSelector;
		/// <summary>
		/// -1 means no crop handle under the mouse. 0 is the body, which moves the selection, and
		/// higher values are resize handles.
		/// </summary>
		private int hitTest = -1;
		/// <summary>
		/// Working bitmap and its Graphics. Brush strokes draw on them, the darkened crop view
		/// lives in them, and updateLabelScreen samples colours from the bitmap.
		/// </summary>
		private Bitmap brushBmp;
		private Graphics brushG;
		/// <summary>
		/// The undarkened image taken when crop mode starts. pictureBox1_Paint and cropImage copy
		/// pixels from it.
		/// </summary>
		private Image cropSourceImage;
		/// <summary>
		/// History of Bitmap snapshots, with undoIndex as the current one.
		/// </summary>
		private System.Collections.ArrayList undoImage = new System.Collections.ArrayList();
		/// <summary>
		/// -1 means empty history. Otherwise this is the index of the displayed snapshot in
		/// undoImage.
		/// </summary>
		private int undoIndex = -1;
		/// <summary>
		/// setDarkenArea draws blackBmp over the image through imageAttributes to make the crop
		/// view.
		/// </summary>
		private Bitmap blackBmp;
		private ImageAttributes imageAttributes;

		/// <summary>
		/// Shows the colour under the cursor as sampled by updateLabelScreen.
		/// </summary>
		private PictureBox colorCurrent;
		
		/// <summary>
		/// Identity colour matrix except alpha, which is scaled by 0.5. Anything drawn through it
		/// appears at half opacity.
		/// </summary>
		private float[][] colorMatrixElements = { 
												new float[] {1,  0.0f,  0.0f,  0.0f, 0.0f},
												new float[] { 0.0f,  1.0f,  0.0f,  0.0f, 0.0f},
												new float[] { 0.0f,  0.0f,  1.0f,  0.0f, 0.0f},
												new float[] { 0.0f, 0.0f, 0.0f, 0.5f, 0.0f},
												new float[] { 0.0f,  0.0f,  0.0f,  0.0f, 1}};
		/// <summary>
		/// 0 is Normal, 1 always fits, 2 fits only when larger than the panel, and 3 fits only when
		/// smaller.
		/// </summary>
		private int zoomMode = 0;
		/// <summary>
		/// Truncated percent computed in updateLabelScreen from currentZoomRatio. setMenu checks
		/// the preset item that equals it, if any.
		/// </summary>
		private int zoomPercent = 100;


		/// <summary>
		/// A hidden control with a resource background image, added last to the form's controls.
		/// </summary>
		private PictureBox pictureBox2;
		private LormeVik.Library.CoolButton.CoolButton btnSend;
		private LormeVik.Library.CoolButton.CoolButton btnOpenFile;
		private LormeVik.Library.CoolButton.CoolButton btnCapture;
		private LormeVik.Library.CoolButton.CoolButton btnCrop;
		private LormeVik.Library.CoolButton.CoolButton btnResize;
		private LormeVik.Library.CoolButton.CoolButton btnSave;
		private LormeVik.Library.CoolButton.CoolButton btnOption;
		private LormeVik.Library.CoolButton.CoolButton btnBrush;
		private LormeVik.Library.CoolButton.CoolButton btnUndo;
		private LormeVik.Library.CoolButton.CoolButton btnRedo;
		private LormeVik.Library.CoolButton.CoolButton closeBtn; // 關閉視窗
		private LormeVik.Library.CoolButton.CoolButton minBtn;	// 縮小視窗
		private LormeVik.Library.CoolButton.CoolButton maxBtn;	// 放大視窗

		private System.Windows.Forms.PictureBox picBoxScreenCaptureIcon;
		private System.Windows.Forms.PictureBox picBoxImageViewer;

		private System.ComponentModel.Container components = null;

		public ImageViewer(String target, String file, bool captureMode)
		{			
			this.target = target;
			// The three arguments are stored before the designer code runs. file, when not empty,
			// is opened later by btnOpenFile_Click without a dialog.
			this.file = file;
			this.captureMode = captureMode;
			
			InitializeComponent();

			// The window icon comes from an embedded resource stream, not from a file on disk.
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.CoOLIcons.cool-icon-imageviewer.ico"));

			// 改善畫面閃爍現象
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);

			// enforce updating at Windows Xp
			this.Update();

			// Replaces the designer's plain "CoOL!" title with the localized viewer name.
			this.Text = "CoOL!" + Global.Text_ImageViewer;			
		}

		/// <summary>
		/// 清除任何正在使用的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// 此為 Designer 支援所需的方法 - 請勿使用程式碼編輯器修改此方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImageViewer));
			this.labelScreen = new System.Windows.Forms.Label();
			this.labelColor = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.rightClickMenu = new System.Windows.Forms.ContextMenu();
			this.rightClickCropNow = new System.Windows.Forms.MenuItem();
			this.rightClickMore = new System.Windows.Forms.MenuItem();
			this.rightClickDisplay = new System.Windows.Forms.MenuItem();
			this.rightClickDisplayNormal = new System.Windows.Forms.MenuItem();
			this.rightClickDisplayFull = new System.Windows.Forms.MenuItem();
			this.rightClickDisplayFullWhenLarge = new System.Windows.Forms.MenuItem();
			this.rightClickDisplayFullWhenSmall = new System.Windows.Forms.MenuItem();
			this.rightClickZoom = new System.Windows.Forms.MenuItem();
			this.rightClickZoomIn = new System.Windows.Forms.MenuItem();
			this.rightClickZoomOut = new System.Windows.Forms.MenuItem();
			this.rightClickZoomNormal = new System.Windows.Forms.MenuItem();
			this.rightClickZoom40 = new System.Windows.Forms.MenuItem();
			this.rightClickZoom64 = new System.Windows.Forms.MenuItem();
			this.rightClickZoom156 = new System.Windows.Forms.MenuItem();
			this.rightClickZoom244 = new System.Windows.Forms.MenuItem();
			this.rightClickCoOLDrive = new System.Windows.Forms.MenuItem();
			this.rightClickSendMMS = new System.Windows.Forms.MenuItem();
			this.rightClickSendFile = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.labelJPEGQuality = new System.Windows.Forms.Label();
			this.labelQuality = new System.Windows.Forms.Label();
			this.colorPicker = new System.Windows.Forms.PictureBox();
			this.colorCurrent = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.btnSend = new LormeVik.Library.CoolButton.CoolButton();
			this.btnOpenFile = new LormeVik.Library.CoolButton.CoolButton();
			this.btnCapture = new LormeVik.Library.CoolButton.CoolButton();
			this.btnCrop = new LormeVik.Library.CoolButton.CoolButton();
			this.btnResize = new LormeVik.Library.CoolButton.CoolButton();
			this.btnSave = new LormeVik.Library.CoolButton.CoolButton();
			this.btnOption = new LormeVik.Library.CoolButton.CoolButton();
			this.btnBrush = new LormeVik.Library.CoolButton.CoolButton();
			this.btnUndo = new LormeVik.Library.CoolButton.CoolButton();
			this.btnRedo = new LormeVik.Library.CoolButton.CoolButton();
			this.closeBtn = new LormeVik.Library.CoolButton.CoolButton();
			this.minBtn = new LormeVik.Library.CoolButton.CoolButton();
			this.maxBtn = new LormeVik.Library.CoolButton.CoolButton();
			this.picBoxScreenCaptureIcon = new System.Windows.Forms.PictureBox();
			this.picBoxImageViewer = new System.Windows.Forms.PictureBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// labelScreen
			// 
			this.labelScreen.BackColor = System.Drawing.Color.Transparent;
			this.labelScreen.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelScreen.Location = new System.Drawing.Point(4, 88);
			this.labelScreen.Name = "labelScreen";
			this.labelScreen.Size = new System.Drawing.Size(70, 65);
			this.labelScreen.TabIndex = 2;
			this.labelScreen.Text = "Screen";
			this.labelScreen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelColor
			// 
			this.labelColor.BackColor = System.Drawing.Color.Transparent;
			this.labelColor.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelColor.Location = new System.Drawing.Point(4, 456);
			this.labelColor.Name = "labelColor";
			this.labelColor.Size = new System.Drawing.Size(70, 28);
			this.labelColor.TabIndex = 30;
			this.labelColor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.ContextMenu = this.rightClickMenu;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(200, 231);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
			this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
			this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);			
			this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
			// 
			// rightClickCropNow
			// 
			this.rightClickCropNow.Enabled = false;
			this.rightClickCropNow.Index = -1;
			this.rightClickCropNow.Text = "";
			this.rightClickCropNow.Click += new System.EventHandler(this.rightClickCropNow_Click);
			// 
			// rightClickMore
			// 
			this.rightClickMore.Index = -1;
			this.rightClickMore.Text = "";
			// 
			// rightClickDisplay
			// 
			this.rightClickDisplay.Index = -1;
			this.rightClickDisplay.Text = "";
			// 
			// rightClickDisplayNormal
			// 
			this.rightClickDisplayNormal.Index = -1;
			this.rightClickDisplayNormal.Text = "";
			this.rightClickDisplayNormal.Click += new System.EventHandler(this.rightClickDisplay_Click);
			// 
			// rightClickDisplayFull
			// 
			this.rightClickDisplayFull.Index = -1;
			this.rightClickDisplayFull.Text = "";
			this.rightClickDisplayFull.Click += new System.EventHandler(this.rightClickDisplay_Click);
			// 
			// rightClickDisplayFullWhenLarge
			// 
			this.rightClickDisplayFullWhenLarge.Index = -1;
			this.rightClickDisplayFullWhenLarge.Text = "";
			this.rightClickDisplayFullWhenLarge.Click += new System.EventHandler(this.rightClickDisplay_Click);
			// 
			// rightClickDisplayFullWhenSmall
			// 
			this.rightClickDisplayFullWhenSmall.Index = -1;
			this.rightClickDisplayFullWhenSmall.Text = "";
			this.rightClickDisplayFullWhenSmall.Click += new System.EventHandler(this.rightClickDisplay_Click);
			// 
			// rightClickZoom
			// 
			this.rightClickZoom.Index = -1;
			this.rightClickZoom.Text = "";
			// 
			// rightClickZoomIn
			// 
			this.rightClickZoomIn.Index = -1;
			this.rightClickZoomIn.Text = "";
			this.rightClickZoomIn.Click += new System.EventHandler(this.rightClickZoomIn_Click);
			// 
			// rightClickZoomOut
			// 
			this.rightClickZoomOut.Index = -1;
			this.rightClickZoomOut.Text = "";
			this.rightClickZoomOut.Click += new System.EventHandler(this.rightClickZoomOut_Click);
			// 
			// rightClickZoomNormal
			// 
			this.rightClickZoomNormal.Index = -1;
			this.rightClickZoomNormal.Text = "";
			this.rightClickZoomNormal.Click += new System.EventHandler(this.rightClickZoomNormal_Click);
			// 
			// rightClickZoom40
			// 
			this.rightClickZoom40.Index = -1;
			this.rightClickZoom40.Text = "";
			this.rightClickZoom40.Click += new System.EventHandler(this.rightClickZoom40_Click);
			// 
			// rightClickZoom64
			// 
			this.rightClickZoom64.Index = -1;
			this.rightClickZoom64.Text = "";
			this.rightClickZoom64.Click += new System.EventHandler(this.rightClickZoom64_Click);
			// 
			// rightClickZoom156
			// 
			this.rightClickZoom156.Index = -1;
			this.rightClickZoom156.Text = "";
			this.rightClickZoom156.Click += new System.EventHandler(this.rightClickZoom156_Click);
			// 
			// rightClickZoom244
			// 
			this.rightClickZoom244.Index = -1;
			this.rightClickZoom244.Text = "";
			this.rightClickZoom244.Click += new System.EventHandler(this.rightClickZoom244_Click);
			// 
			// rightClickCoOLDrive
			// 
			this.rightClickCoOLDrive.Index = -1;
			this.rightClickCoOLDrive.Text = "";
			this.rightClickCoOLDrive.Click += new System.EventHandler(this.rightClickCoOLDrive_Click);
			// 
			// rightClickSendMMS
			// 
			this.rightClickSendMMS.Index = -1;
			this.rightClickSendMMS.Text = "";
			this.rightClickSendMMS.Click += new System.EventHandler(this.rightClickSendMMS_Click);
			// 
			// rightClickSendFile
			// 
			this.rightClickSendFile.Index = -1;
			this.rightClickSendFile.Text = "";
			this.rightClickSendFile.Click += new System.EventHandler(this.rightClickSendFile_Click);
			// 
			// panel1
			// 
			this.panel1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);
			this.panel1.AutoScroll = true;
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Location = new System.Drawing.Point(88, 40);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(656, 481);
			this.panel1.TabIndex = 3;
			this.panel1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseWheel);
			// 
			// trackBar1
			// 
			this.trackBar1.BackColor = System.Drawing.Color.LightSkyBlue;
			this.trackBar1.Location = new System.Drawing.Point(7, 344);
			this.trackBar1.Maximum = 4;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(64, 45);
			this.trackBar1.TabIndex = 8;
			this.trackBar1.Value = 2;
			// 
			// labelJPEGQuality
			// 
			this.labelJPEGQuality.BackColor = System.Drawing.Color.LightSkyBlue;
			this.labelJPEGQuality.Font = new System.Drawing.Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.labelJPEGQuality.Location = new System.Drawing.Point(17, 328);
			this.labelJPEGQuality.Name = "labelJPEGQuality";
			this.labelJPEGQuality.Size = new System.Drawing.Size(50, 12);
			this.labelJPEGQuality.TabIndex = 11;//元件編號
			// 
			// labelQuality
			// 
			this.labelQuality.BackColor = System.Drawing.Color.LightSkyBlue;
			this.labelQuality.Font = new System.Drawing.Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.labelQuality.Location = new System.Drawing.Point(15, 390);
			this.labelQuality.Name = "labelQuality";
			this.labelQuality.Size = new System.Drawing.Size(50, 12);
			this.labelQuality.TabIndex = 12;
			// 
			// colorPicker
			// 
			this.colorPicker.BackColor = System.Drawing.Color.LimeGreen;
			this.colorPicker.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.colorPicker.Location = new System.Drawing.Point(9, 416);
			this.colorPicker.Name = "colorPicker";
			this.colorPicker.Size = new System.Drawing.Size(22, 22);
			this.colorPicker.TabIndex = 15;
			this.colorPicker.TabStop = false;
			this.colorPicker.Click += new System.EventHandler(this.colorPicker_Click);
			// 
			// colorCurrent
			// 
			this.colorCurrent.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.colorCurrent.Location = new System.Drawing.Point(20, 432);
			this.colorCurrent.Name = "colorCurrent";
			this.colorCurrent.Size = new System.Drawing.Size(16, 16);
			this.colorCurrent.TabIndex = 19;
			this.colorCurrent.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox2.BackgroundImage")));
			this.pictureBox2.Location = new System.Drawing.Point(0, 0);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(767, 550);
			this.pictureBox2.TabIndex = 2;
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Visible = false;
			// 
			// btnSend
			// 
			this.btnSend.BackgroundColor = System.Drawing.Color.Empty;
			this.btnSend.BorderImage = null;
			this.btnSend.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnSend.DisableImage")));
			this.btnSend.EnableBtn = true;
			this.btnSend.Engaged = false;
			this.btnSend.EngagedImage = null;
			this.btnSend.Location = new System.Drawing.Point(8, 160);
			this.btnSend.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnSend.MouseDownImage")));
			this.btnSend.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnSend.MouseOverImage")));
			this.btnSend.Name = "btnSend";
			this.btnSend.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnSend.OriginalImage")));
			this.btnSend.Size = new System.Drawing.Size(63, 42);
			this.btnSend.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnSend.TabIndex = 31;
			this.btnSend.ToolTips = "";
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// btnOpenFile
			// 
			this.btnOpenFile.BackgroundColor = System.Drawing.Color.Empty;
			this.btnOpenFile.BorderImage = null;
			this.btnOpenFile.DisableImage = null;
			this.btnOpenFile.EnableBtn = true;
			this.btnOpenFile.Engaged = false;
			this.btnOpenFile.EngagedImage = null;
			this.btnOpenFile.Location = new System.Drawing.Point(8, 208);
			this.btnOpenFile.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnOpenFile.MouseDownImage")));
			this.btnOpenFile.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnOpenFile.MouseOverImage")));
			this.btnOpenFile.Name = "btnOpenFile";
			this.btnOpenFile.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnOpenFile.OriginalImage")));
			this.btnOpenFile.Size = new System.Drawing.Size(29, 34);
			this.btnOpenFile.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnOpenFile.TabIndex = 32;
			this.btnOpenFile.ToolTips = "";
			this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
			// 
			// btnCapture
			// 
			this.btnCapture.BackgroundColor = System.Drawing.Color.Empty;
			this.btnCapture.BorderImage = null;
			this.btnCapture.DisableImage = null;
			this.btnCapture.EnableBtn = true;
			this.btnCapture.Engaged = false;
			this.btnCapture.EngagedImage = null;
			this.btnCapture.Location = new System.Drawing.Point(42, 208);
			this.btnCapture.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnCapture.MouseDownImage")));
			this.btnCapture.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnCapture.MouseOverImage")));
			this.btnCapture.Name = "btnCapture";
			this.btnCapture.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnCapture.OriginalImage")));
			this.btnCapture.Size = new System.Drawing.Size(29, 34);
			this.btnCapture.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnCapture.TabIndex = 33;
			this.btnCapture.ToolTips = "";
			this.btnCapture.Click += new System.EventHandler(this.btnCapture_Click);
			// 
			// btnCrop
			// 
			this.btnCrop.BackgroundColor = System.Drawing.Color.Empty;
			this.btnCrop.BorderImage = null;
			this.btnCrop.DisableImage = null;
			this.btnCrop.EnableBtn = true;
			this.btnCrop.Engaged = false;
			this.btnCrop.EngagedImage = null;
			this.btnCrop.Location = new System.Drawing.Point(8, 248);
			this.btnCrop.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnCrop.MouseDownImage")));
			this.btnCrop.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnCrop.MouseOverImage")));
			this.btnCrop.Name = "btnCrop";
			this.btnCrop.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnCrop.OriginalImage")));
			this.btnCrop.Size = new System.Drawing.Size(29, 34);
			this.btnCrop.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnCrop.TabIndex = 34;
			this.btnCrop.ToolTips = "";
			this.btnCrop.Click += new System.EventHandler(this.btnCrop_Click);
			// 
			// btnResize
			// 
			this.btnResize.BackgroundColor = System.Drawing.Color.Empty;
			this.btnResize.BorderImage = null;
			this.btnResize.DisableImage = null;
			this.btnResize.EnableBtn = true;
			this.btnResize.Engaged = false;
			this.btnResize.EngagedImage = null;
			this.btnResize.Location = new System.Drawing.Point(42, 248);
			this.btnResize.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnResize.MouseDownImage")));
			this.btnResize.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnResize.MouseOverImage")));
			this.btnResize.Name = "btnResize";
			this.btnResize.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnResize.OriginalImage")));
			this.btnResize.Size = new System.Drawing.Size(29, 34);
			this.btnResize.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnResize.TabIndex = 35;
			this.btnResize.ToolTips = "";
			this.btnResize.Click += new System.EventHandler(this.btnResize_Click);
			// 
			// btnSave
			// 
			this.btnSave.BackgroundColor = System.Drawing.Color.Empty;
			this.btnSave.BorderImage = null;
			this.btnSave.DisableImage = null;
			this.btnSave.EnableBtn = true;
			this.btnSave.Engaged = false;
			this.btnSave.EngagedImage = null;
			this.btnSave.Location = new System.Drawing.Point(8, 288);
			this.btnSave.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnSave.MouseDownImage")));
			this.btnSave.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnSave.MouseOverImage")));
			this.btnSave.Name = "btnSave";
			this.btnSave.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnSave.OriginalImage")));
			this.btnSave.Size = new System.Drawing.Size(29, 34);
			this.btnSave.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnSave.TabIndex = 36;
			this.btnSave.ToolTips = "";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnOption
			// 
			this.btnOption.BackgroundColor = System.Drawing.Color.Empty;
			this.btnOption.BorderImage = null;
			this.btnOption.DisableImage = null;
			this.btnOption.EnableBtn = true;
			this.btnOption.Engaged = false;
			this.btnOption.EngagedImage = null;
			this.btnOption.Location = new System.Drawing.Point(42, 288);
			this.btnOption.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnOption.MouseDownImage")));
			this.btnOption.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnOption.MouseOverImage")));
			this.btnOption.Name = "btnOption";
			this.btnOption.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnOption.OriginalImage")));
			this.btnOption.Size = new System.Drawing.Size(29, 34);
			this.btnOption.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnOption.TabIndex = 37;
			this.btnOption.ToolTips = "";
			this.btnOption.Click += new System.EventHandler(this.btnOption_Click);
			// 
			// btnBrush
			// 
			this.btnBrush.BackgroundColor = System.Drawing.Color.Empty;
			this.btnBrush.BorderImage = null;
			this.btnBrush.DisableImage = null;
			this.btnBrush.EnableBtn = true;
			this.btnBrush.Engaged = false;
			this.btnBrush.EngagedImage = null;
			this.btnBrush.Location = new System.Drawing.Point(41, 415);
			this.btnBrush.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnBrush.MouseDownImage")));
			this.btnBrush.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnBrush.MouseOverImage")));
			this.btnBrush.Name = "btnBrush";
			this.btnBrush.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnBrush.OriginalImage")));
			this.btnBrush.Size = new System.Drawing.Size(27, 27);
			this.btnBrush.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnBrush.TabIndex = 38;
			this.btnBrush.ToolTips = "";
			this.btnBrush.Click += new System.EventHandler(this.btnBrush_Click);
			// 
			// btnUndo
			// 
			this.btnUndo.BackgroundColor = System.Drawing.Color.Empty;
			this.btnUndo.BorderImage = null;
			this.btnUndo.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnUndo.DisableImage")));
			this.btnUndo.EnableBtn = true;
			this.btnUndo.Engaged = false;
			this.btnUndo.EngagedImage = null;
			this.btnUndo.Location = new System.Drawing.Point(10, 488);
			this.btnUndo.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnUndo.MouseDownImage")));
			this.btnUndo.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnUndo.MouseOverImage")));
			this.btnUndo.Name = "btnUndo";
			this.btnUndo.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnUndo.OriginalImage")));
			this.btnUndo.Size = new System.Drawing.Size(27, 27);
			this.btnUndo.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnUndo.TabIndex = 39;
			this.btnUndo.ToolTips = "";
			this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
			// 
			// btnRedo
			// 
			this.btnRedo.BackgroundColor = System.Drawing.Color.Empty;
			this.btnRedo.BorderImage = null;
			this.btnRedo.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnRedo.DisableImage")));
			this.btnRedo.EnableBtn = true;
			this.btnRedo.Engaged = false;
			this.btnRedo.EngagedImage = null;
			this.btnRedo.Location = new System.Drawing.Point(42, 488);
			this.btnRedo.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnRedo.MouseDownImage")));
			this.btnRedo.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnRedo.MouseOverImage")));
			this.btnRedo.Name = "btnRedo";
			this.btnRedo.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnRedo.OriginalImage")));
			this.btnRedo.Size = new System.Drawing.Size(27, 27);
			this.btnRedo.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnRedo.TabIndex = 40;
			this.btnRedo.ToolTips = "";
			this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.closeBtn.BackgroundColor = System.Drawing.Color.Empty;
			this.closeBtn.BorderImage = null;
			this.closeBtn.DisableImage = null;
			this.closeBtn.EnableBtn = true;
			this.closeBtn.Engaged = false;
			this.closeBtn.EngagedImage = null;
			this.closeBtn.Location = new System.Drawing.Point(722, 0);
			this.closeBtn.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("closeBtn.MouseDownImage")));
			this.closeBtn.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("closeBtn.MouseOverImage")));
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.OriginalImage = ((System.Drawing.Image)(resources.GetObject("closeBtn.OriginalImage")));
			this.closeBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.closeBtn.Size = new System.Drawing.Size(39, 15);
			this.closeBtn.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.closeBtn.TabIndex = 65;
			this.closeBtn.ToolTips = "";
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			// 
			// minBtn
			// 
			this.minBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.minBtn.BackgroundColor = System.Drawing.Color.Empty;
			this.minBtn.BorderImage = null;
			this.minBtn.DisableImage = null;
			this.minBtn.EnableBtn = true;
			this.minBtn.Engaged = false;
			this.minBtn.EngagedImage = null;
			this.minBtn.Location = new System.Drawing.Point(644, 0);
			this.minBtn.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("minBtn.MouseDownImage")));
			this.minBtn.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("minBtn.MouseOverImage")));
			this.minBtn.Name = "minBtn";
			this.minBtn.OriginalImage = ((System.Drawing.Image)(resources.GetObject("minBtn.OriginalImage")));
			this.minBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.minBtn.Size = new System.Drawing.Size(38, 16);
			this.minBtn.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.minBtn.TabIndex = 64;
			this.minBtn.ToolTips = "";
			this.minBtn.Click += new System.EventHandler(this.minBtn_Click);
			// 
			// maxBtn
			// 
			this.maxBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.maxBtn.BackgroundColor = System.Drawing.Color.Empty;
			this.maxBtn.BorderImage = null;
			this.maxBtn.DisableImage = null;
			this.maxBtn.EnableBtn = true;
			this.maxBtn.Engaged = false;
			this.maxBtn.EngagedImage = null;
			this.maxBtn.Location = new System.Drawing.Point(682, 0);
			this.maxBtn.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("maxBtn.MouseDownImage")));
			this.maxBtn.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("maxBtn.MouseOverImage")));
			this.maxBtn.Name = "maxBtn";
			this.maxBtn.OriginalImage = ((System.Drawing.Image)(resources.GetObject("maxBtn.OriginalImage")));
			this.maxBtn.Size = new System.Drawing.Size(38, 16);
			this.maxBtn.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.maxBtn.TabIndex = 63;
			this.maxBtn.ToolTips = "";
			this.maxBtn.Click += new System.EventHandler(this.maxBtn_Click);
			// 
			// picBoxScreenCaptureIcon
			// 
			this.picBoxScreenCaptureIcon.Image = ((System.Drawing.Image)(resources.GetObject("picBoxScreenCaptureIcon.Image")));
			this.picBoxScreenCaptureIcon.Location = new System.Drawing.Point(6, 12);
			this.picBoxScreenCaptureIcon.Name = "picBoxScreenCaptureIcon";
			this.picBoxScreenCaptureIcon.Size = new System.Drawing.Size(64, 71);
			this.picBoxScreenCaptureIcon.TabIndex = 66;
			this.picBoxScreenCaptureIcon.TabStop = false;
			// 
			// picBoxImageViewer
			// 
			this.picBoxImageViewer.Image = ((System.Drawing.Image)(resources.GetObject("picBoxImageViewer.Image")));
			this.picBoxImageViewer.Location = new System.Drawing.Point(6, 12);
			this.picBoxImageViewer.Name = "picBoxImageViewer";
			this.picBoxImageViewer.Size = new System.Drawing.Size(64, 71);
			this.picBoxImageViewer.TabIndex = 67;
			this.picBoxImageViewer.TabStop = false;
			// 
			// ImageViewer
			// 
			this.AllowDrop = true;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(768, 551);
			this.Controls.Add(this.picBoxImageViewer);
			this.Controls.Add(this.btnCapture);
			this.Controls.Add(this.picBoxScreenCaptureIcon);
			this.Controls.Add(this.labelColor);
			this.Controls.Add(this.closeBtn);
			this.Controls.Add(this.minBtn);
			this.Controls.Add(this.maxBtn);
			this.Controls.Add(this.labelQuality);
			this.Controls.Add(this.labelJPEGQuality);
			this.Controls.Add(this.btnRedo);
			this.Controls.Add(this.btnUndo);
			this.Controls.Add(this.btnBrush);
			this.Controls.Add(this.trackBar1);
			this.Controls.Add(this.colorCurrent);
			this.Controls.Add(this.colorPicker);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.labelScreen);
			this.Controls.Add(this.btnOption);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnResize);
			this.Controls.Add(this.btnCrop);
			this.Controls.Add(this.btnOpenFile);
			this.Controls.Add(this.btnSend);
			this.Controls.Add(this.pictureBox2);
			this.Name = "ImageViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CoOL!";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ImageViewer_Closing);
			this.SizeChanged += new System.EventHandler(this.ImageViewer_SizeChanged);
			this.Load += new System.EventHandler(this.ImageViewer_Load);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.ImageViewer_DragOver);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ImageViewer_DragDrop);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Lays out the panel from the window size and centres the picture box in it, then
		/// re-applies the display mode and stores the size. It runs as the SizeChanged handler and
		/// is also called directly with a null sender by updatePictureBox and restoreOriginalImage.
		/// </summary>
		private void ImageViewer_SizeChanged(object sender, System.EventArgs e)
		{
			// Layout is suspended, so the size and position changes below take effect together at
			// ResumeLayout.
			this.SuspendLayout();
			// Enforces a minimum window of 116x565. The panel is inset by 120 horizontally and 104
			// vertically for the toolbar and frame.
			if (Height < 565) Height = 565; //565
			if (Width < 116) Width = 116; //116
			panel1.Height = Height - 104;
			panel1.Width = Width - 120;
			// Example: a panel 556 high and a picture 300 high give Top = 128. A picture taller
			// than the panel sits at 0 and the panel's scroll bars cover the rest.
			if (panel1.Height > pictureBox1.Height)
				pictureBox1.Top = (panel1.Height - pictureBox1.Height) / 2;
			else pictureBox1.Top = 0;
			if (panel1.Width > pictureBox1.Width)
				pictureBox1.Left = (panel1.Width - pictureBox1.Width) / 2;
			else pictureBox1.Left = 0;

			// Internal callers pass null. Re-fitting from here would call zoomImage, then
			// updatePictureBox, then this handler again, so only a real resize re-fits.
			if (sender != null)
			{
				rightClickDisplay_Click(null, null);
			}			

			// 紀錄前次大小 
			// User Name
			String keyWidth = "ImageViewerWidth" + Global.mobileNo;
			String keyHeight = "ImageViewerHeight" + Global.mobileNo;

			// A minimized window reports a tiny size, which must not be stored as the size to
			// restore.
			if (this.WindowState != System.Windows.Forms.FormWindowState.Minimized)
			{
				Global.ini.IniWriteValue("ImageViewer", keyWidth, this.Size.Width.ToString());
				Global.ini.IniWriteValue("ImageViewer", keyHeight, this.Size.Height.ToString());
			}

			this.ResumeLayout();
		}

		/// <summary>
		/// Only crop mode paints here, over the darkened image that the picture box already shows.
		/// </summary>
		private void pictureBox1_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				if (cropMode)
				{
					if (cropSourceImage != null)
					{
						// Both values are in picture-box pixels. These equal image pixels because
						// entering crop mode restores the unzoomed snapshot.
						int width = cropSelector.EndX - cropSelector.StartX;
						int height = cropSelector.EndY - cropSelector.StartY;

						Rectangle selectedRect = new Rectangle(
							cropSelector.StartX,
							cropSelector.StartY,
							width,
							height);
						// Paints the undarkened source back inside the selection, so only the area
						// outside the selection looks dimmed.
						e.Graphics.DrawImage(cropSourceImage, selectedRect, selectedRect, GraphicsUnit.Pixel);
						// The tracker is drawn after the image so that its outline and handles sit
						// on top.
						cropSelector.DrawTracker(e.Graphics, cropFixedRatio);
					}
				}			
			}
			catch(Exception ex)
			{
				// As throughout this form, exceptions are caught and shown only when Global.Debug
				// is above zero.
				if ( Global.Debug > 0 )
					MessageBox.Show("pictureBox1_Paint: " + ex.ToString());
			}
		}

		private void btnOpenFile_Click(object sender, System.EventArgs e)
		{
			try
			{
				// PromptSave returns true on Cancel, and also on Yes after saving, so opening goes
				// on only when nothing is unsaved or the user answers No.
				if ( PromptSave() )
				{
					return;
				}
				// A non-empty file is a path set by drag and drop. An empty one opens the dialog.
				// It is cleared at the end so the next open asks again.
				if ( file.Length < 1 )
				{
					OpenFileDialog openFileDialog = new OpenFileDialog();
					openFileDialog.RestoreDirectory = true;
					openFileDialog.CheckFileExists = true;
					openFileDialog.CheckPathExists = true;
					openFileDialog.Multiselect = false;
					openFileDialog.Filter = Global.Text_Filter_AllImage;
					String lastOpenedFolder = Global.ini.IniReadValue("ImageViewer", "LastOpenedFolder");
					// A stored folder is used only when it is longer than one character. Otherwise
					// the dialog picks its own start folder.
					if ( lastOpenedFolder.Length > 1 )
					{
						openFileDialog.InitialDirectory = lastOpenedFolder;
					}

					if ( openFileDialog.ShowDialog() == DialogResult.OK && openFileDialog.FileName.Length > 0)
					{
						// The chosen file's folder becomes the start folder for the next open.
						Global.ini.IniWriteValue("ImageViewer", "LastOpenedFolder", Path.GetDirectoryName(openFileDialog.FileName));
						file = openFileDialog.FileName;
					}
					else
					{
						return;
					}
				}
				// History is cleared before loading, so the snapshot taken below becomes index 0
				// and the image starts unchanged.
				undoImage.Clear();
				undoIndex = -1;
				dirtyBit = false;
				updatePictureBox(null, copyImage(file));
				if ( target != String.Empty )
				{
					this.Text = target + " - " + file;
				}
				else
				{
					this.Text = file;
				}
				// Cleared before MasterReset, so the size label shows the file's real size rather
				// than " - KB".
				captureMode = false;
				// MasterReset needs file still set to read its size, and it must run before file
				// is cleared.
				MasterReset(null, pictureBox1.Image, 0, 0);
				saveImageForUndo();
				updateLabelScreen( 0, 0 );
				rightClickDisplay_Click( null, null ); // do zoom
				file = "";
				this.Activate();
			}
			catch(Exception ex)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("btnOpenFile_Click: " + ex.ToString());
			}
		}

		public void btnCapture_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The window is hidden so that it does not appear in the screenshot.
				this.Visible = false;
				captureMode = true;
				this.MinimizeBox = true;
				this.MaximizeBox = true;
				// The capture button is moved to just below the send button.
				btnCapture.Top = btnSend.Bottom + 6;
				// Gives the hidden window time to leave the screen before the desktop is copied.
				System.Threading.Thread.Sleep(100);

				// The primary display is copied before the window moves and grows.
				Image myImage = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
				Graphics screenG = Graphics.FromImage(myImage);
				screenG.CopyFromScreen(Screen.PrimaryScreen.Bounds.Location, Point.Empty, myImage.Size);
				screenG.Dispose();
				
				// Example: a 1920x1080 primary screen gives a window at (0,0) of 1850x980.
				this.Location = new Point(0, 0);
				this.Width = Screen.PrimaryScreen.Bounds.Width - 70;
				this.Height = Screen.PrimaryScreen.Bounds.Height - 100;
				labelScreen.Text = myImage.Width + " X " + myImage.Height;
				panel1.Height = Height - 40;
				panel1.Width = Width - 30 - btnCapture.Width;
				// A capture counts as unsaved from the start. For an opened file, only later
				// snapshots set this flag.
				dirtyBit = true;
				updatePictureBox(null, myImage);
				MasterReset(null, pictureBox1.Image, 0, 0);
				// The window reappears only once the captured image is in place.
				this.Visible = true;
				saveImageForUndo();
				updateLabelScreen( 0, 0 );
				rightClickDisplay_Click( null, null ); // do zoom
				if ( target != String.Empty )
				{
					this.Text = target + " - " + Global.Text_Screen;
				}
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("btnCapture_Click: " + me.ToString());
			}
		}

		/// <summary>
		/// Rescales the current snapshot to a size chosen in SizeForm and records the result as a
		/// new undo step.
		/// </summary>
		private void btnResize_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Crop mode is left first, so the darkened view and the selection are gone before
				// resizing.
				if ( cropMode )
				{
					btnCrop_Click(null, null);
				}
				SizeForm diag = new SizeForm(originalSize.Width, originalSize.Height, true);
				diag.ShowDialog();

				int dispWidth = diag.width;
				int dispHeight = diag.height;

				if (diag.cancel)
				{
					return;
				}
				if (undoIndex >= undoImage.Count || undoIndex < 0)
				{
					return;
				}
				// The source is the snapshot at undoIndex, not the displayed image, so the current
				// zoom has no effect on the result.
				Image img = (System.Drawing.Image)undoImage[undoIndex];
				this.updatePictureBox(null, ImageLib.FixedSize(img, dispWidth, dispHeight, pictureBox1.BackColor));
				saveImageForUndo();
				// The new size becomes the 100% size, so later zooming scales from the resized
				// image.
				originalSize.Width = dispWidth;
				originalSize.Height = dispHeight;
				this.fileSize = "";

				rightClickDisplay_Click( null, null ); // do zoom
				updateLabelScreen( 0, 0 );
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("btnResize_Click: " + me.ToString());
			}
		}

		/// <summary>
		/// Toggles crop mode. Other methods call it with crop mode on just to leave it, and in that
		/// case no dialog appears.
		/// </summary>
		private void btnCrop_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The size dialog appears only when entering crop mode. Leaving crop mode just
				// toggles it.
				if (!cropMode)
				{
					SizeForm diag = new SizeForm(originalSize.Width, originalSize.Height, false);
					diag.ShowDialog();

					cropWidth = diag.width;
					cropHeight = diag.height;

					if (diag.cancel)
					{
						return;
					}				
				}

				cropMode = !cropMode;
				// Brush mode is switched off so the two modes are never active together.
				if (mouseBrushMode)
				{
					btnBrush_Click(null, null);
				}
				if (cropMode)
				{
					// Crop works on the unzoomed current snapshot, so the selection maps one to
					// one onto image pixels. originalSize is re-read from that size.
					restoreOriginalImage();
					originalSize = pictureBox1.Size;
					cropSelector.StartX = 0;
					cropSelector.StartY = 0;
					if (cropWidth > 0)
					{
						// cropFixedRatio is width over height, for example 640x480 gives 1.333.
						// Zero means the selection is free. Without a size, the selection starts
						// at a quarter of the image.
						cropFixedRatio = (float)cropWidth / (float)cropHeight;
						cropSelector.EndX = cropWidth;
						cropSelector.EndY = cropHeight;
					}
					else
					{
						cropFixedRatio = 0;
						cropSelector.EndX = pictureBox1.Width / 4;
						cropSelector.EndY = pictureBox1.Height / 4;
					}
					// Keeps the undarkened image. setDarkenArea then replaces the displayed one
					// with a dimmed copy.
					cropSourceImage = pictureBox1.Image;
				}				
				// The Crop Now menu item is usable only in crop mode.
				rightClickCropNow.Enabled = cropMode;
				// Entering darkens the displayed copy. Leaving puts the snapshot at undoIndex
				// back.
				setDarkenArea(cropMode);
				pictureBox1.Invalidate();

			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("btnCrop_Click: " + me.ToString());
			}
		}

		/// <summary>
		/// Writes the current image into the temp folder under the start-up path and returns the
		/// path, or an empty string on failure.
		/// </summary>
		private string saveTempFile()
		{
			string tempFileName;
			try
			{
				// A capture gets a timestamped name. An opened file reuses the name after the last
				// backslash of the window title. An existing temp file is deleted first, and
				// failure returns an empty string.
				tempFileName = Application.StartupPath + "\\temp\\screen" + DateTime.Now.ToString("_yyyyMMdd_hhmmss") + ".png";
				if ( !captureMode )
				{
					tempFileName = Application.StartupPath + "\\temp\\" + Path.GetFileName(Text);
				}
				
				if ( File.Exists(tempFileName) )
				{
					File.Delete(tempFileName);
				}
				// The content is always PNG-encoded, even when a reused name ends in .jpg or
				// another extension. SaveImageAs also clears dirtyBit here, so a send counts as a
				// save for the close prompt.
				SaveImageAs(tempFileName, ImageFormat.Png);
				return tempFileName;
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("upload: " + me.ToString());
				return "";
			}
		}

		/// <summary>
		/// Saves a temp copy and passes its path to the shared Global.fileTransfer, which is
		/// created on first use.
		/// </summary>
		private void upload(string target)
		{
			try
			{
				string tempFileName = saveTempFile();
				if ( Global.fileTransfer == null )
				{
					Global.fileTransfer = new FileTransfer();
				}
				Global.fileTransfer.upload(target, tempFileName);
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("upload: " + me.ToString());
			}
		}

		private void btnSend_Click(object sender, System.EventArgs e)
		{
			if ( pictureBox1.Image == null )
			{
				return;
			}
			// Puts the unzoomed, undarkened snapshot on screen first, because saveTempFile saves
			// whatever is displayed.
			restoreOriginalImage();
			upload(target);
		}

		private void btnOption_Click(object sender, System.EventArgs e)
		{
			// The menu opens 30 pixels right of and 5 pixels below the button's top-left corner,
			// in form coordinates.
			Point buttonMenuLocation = new Point( btnOption.Location.X + 30, btnOption.Location.Y + 5);
			rightClickMenu.Show(this, buttonMenuLocation);
		}

		/// <summary>
		/// Same flow as btnSend_Click, but the upload goes to Global.mobileNo instead of target.
		/// </summary>
		private void rightClickCoOLDrive_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ( pictureBox1.Image == null )
				{
					return;
				}
				restoreOriginalImage();
				upload(Global.mobileNo);
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("rightClickCoOLDrive_Click: " + me.ToString());
			}
		}

		private void rightClickSendMMS_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ( pictureBox1.Image == null )
				{
					return;
				}
				restoreOriginalImage();
				string tempFileName = saveTempFile();
				// Global.IMSENDER is set only when there is a target. Otherwise it keeps whatever
				// value it had.
				if ( target.Length > 0 )
				{
					Global.IMSENDER = target;
				}

				// The main window is minimized while the modal send dialog is open, then restored
				// and brought back through its tray-icon handler.
				Global.mainform.WindowState = System.Windows.Forms.FormWindowState.Minimized;	
				// The dialog opens in its wallpaper state with the temp file and is modal to this
				// window. The main window is restored only after it closes.
				DIYFormDialog diyD = new DIYFormDialog(Global.DIYDialogState.DIYWallpaper);
				diyD.showDIYWallpaperPanel(tempFileName);
				diyD.ShowDialog(this);
				Global.mainform.WindowState = System.Windows.Forms.FormWindowState.Normal;
				Global.mainform.Visible = true;
				Global.mainform.notifyIcon1_Click(null, null);
			}
			catch(Exception me)
			{
                if (Global.Debug > 0)
                {
                    MessageBox.Show("rightClickSendMMS_Click: " + me.ToString());
                }
			}
		}

		/// <summary>
		/// Same flow as rightClickSendMMS_Click, but the dialog opens in its send-file state.
		/// </summary>
		private void rightClickSendFile_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ( pictureBox1.Image == null )
				{
					return;
				}
				restoreOriginalImage();
				string tempFileName = saveTempFile();
				if ( target.Length > 0 )
				{
					Global.IMSENDER = target;
				}
				
				Global.mainform.WindowState = System.Windows.Forms.FormWindowState.Minimized;	
				DIYFormDialog diyD = new DIYFormDialog(Global.DIYDialogState.SendFile);
				diyD.showSendFilePanel(tempFileName);
				diyD.ShowDialog(this);
				Global.mainform.WindowState = System.Windows.Forms.FormWindowState.Normal;
				Global.mainform.Visible = true;
				Global.mainform.notifyIcon1_Click(null, null);
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("rightClickSendFile_Click: " + me.ToString());
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ( pictureBox1.Image == null )
				{
					return;
				}
				restoreOriginalImage();
				// The last save folder is kept under the "ScreenCapture" section. Without a stored
				// folder the dialog starts on the desktop.
				String lastFolder = Global.ini.IniReadValue("ScreenCapture", "LastSavedFolder");
				if (lastFolder.Length < 1)
				{
					lastFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				}
				SaveFileDialog screenCaptureFileDialog = new SaveFileDialog();
				screenCaptureFileDialog.RestoreDirectory = true;
				screenCaptureFileDialog.AddExtension = true;
				screenCaptureFileDialog.InitialDirectory = lastFolder;
				screenCaptureFileDialog.Filter = Global.Text_Filter_AllImage;
				if ( screenCaptureFileDialog.ShowDialog() != DialogResult.OK )
				{
					return;
				}
				// Remembers the chosen folder for the next save.
				lastFolder = Path.GetDirectoryName(screenCaptureFileDialog.FileName);
				Global.ini.IniWriteValue("ScreenCapture", "LastSavedFolder", lastFolder);
				// Only .gif, .bmp, .jpg and .tif pick their own format. Any other extension is
				// written as PNG.
				string extName = Path.GetExtension(screenCaptureFileDialog.FileName).ToLower();
				ImageFormat iFormat = ImageFormat.Png;
				if ( extName == ".gif" ){ iFormat = ImageFormat.Gif; }
				else if ( extName == ".bmp" ){ iFormat = ImageFormat.Bmp; }
				else if ( extName == ".jpg" ){ iFormat = ImageFormat.Jpeg; }
				else if ( extName == ".tif" ){ iFormat = ImageFormat.Tiff; }
				SaveImageAs(screenCaptureFileDialog.FileName, iFormat);
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("btnCapture_Click: " + me.ToString());
			}
		}

		private void pictureBox1_DoubleClick(object sender, System.EventArgs e)
		{
			// cropImage returns at once outside crop mode, so double clicks only act while a
			// selection is shown.
			cropImage();
		}

		private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				pictureBox1.Focus();
				if (pictureBox1.Image == null)
				{					
					return;
				}
				mouseDown = true;
				if (mouseBrushMode && e.Button != MouseButtons.Right)
				{
					// The brush colour is read at the press, so changing the picker mid-stroke
					// takes effect at the next move.
					drawPaintBrush.Color = colorPicker.BackColor;
					// Start and end are both the press point, so the first PaintBrush call marks
					// the spot under the cursor.
					drawPaintBrush.StartX = e.X;
					drawPaintBrush.StartY = e.Y;
					drawPaintBrush.EndX = e.X;
					drawPaintBrush.EndY = e.Y;

					// Each stroke draws on a fresh copy of the displayed image. Only the 10x10 box
					// around the cursor is repainted to keep drawing responsive. The right button
					// is left to the context menu.
					brushBmp = new Bitmap(pictureBox1.Image);
					brushG = Graphics.FromImage(brushBmp);
					drawPaintBrush.PaintBrush( brushG );
					// brushBmp and brushG stay in the fields, so each move keeps drawing onto this
					// same bitmap until release.
					pictureBox1.Image = brushBmp;
					Rectangle rect = new Rectangle(e.X - 5,e.Y - 5, 10, 10);
					pictureBox1.Invalidate( rect );
					return;
				}

				// hitTest comes from the last mouse move. Handle 0 moves the whole selection and
				// higher values resize it, as below.
				if (cropMode && hitTest >= 0)
				{
					mouseDownOnCropSelector = true;
					cropPt.X = cropSelector.StartX;
					cropPt.Y = cropSelector.StartY;
				}
				else if (!cropMode || hitTest < 0)
				{
					// Outside any handle the cursor becomes the one for handle 0, the move cursor,
					// while the press pans the view.
					Cursor = cropSelector.GetHandleCursor(0);
					mouseDownOnCropSelector = false;
				}

				// The press point is the base for every offset computed in MouseMove until the
				// next press.
				mouseDownPt.X = e.X;
				mouseDownPt.Y = e.Y;
				// The scroll position at mouse down is the base for panning by dragging the image.
				panelScrollPt.X = -panel1.AutoScrollPosition.X;
				panelScrollPt.Y = -panel1.AutoScrollPosition.Y;
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("pictureBox1_MouseDown: " + me.ToString());
			}
		}
		

		private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
		{
			mouseDown = false;
			if (mouseBrushMode)
			{
				// Every finished stroke becomes one undo step.
				saveImageForUndo();
				return; 
			}
			mouseDownOnCropSelector = false;
			// Resetting to -1 makes the next move recompute the handle from the cursor position.
			hitTest = -1;
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Moves the edges tied to the grabbed handle to the cursor, keeps the selection inside the
		/// image, then enforces the fixed ratio if one is set. For example, the Right handle
		/// changes only EndX.
		/// </summary>
		private void resizeCropSelector(int x, int y)
		{
			try
			{
				switch (hitTest)
				{
					case (int)CropSelectHandle.LeftTop:
						cropSelector.StartX = x;
						cropSelector.StartY = y;
						break;
					case (int)CropSelectHandle.Top:
						cropSelector.StartY = y;
						break;
					case (int)CropSelectHandle.RightTop:
						cropSelector.EndX = x;
						cropSelector.StartY = y;
						break;
					case (int)CropSelectHandle.Right:
						cropSelector.EndX = x;
						break;
					case (int)CropSelectHandle.RightBottom:
						cropSelector.EndX = x;
						cropSelector.EndY = y;
						break;
					case (int)CropSelectHandle.Bottom:
						cropSelector.EndY = y;
						break;
					case (int)CropSelectHandle.LeftBottom:
						cropSelector.StartX = x;
						cropSelector.EndY = y;
						break;
					case (int)CropSelectHandle.Left:
						cropSelector.StartX = x;
						break;
				}
				// The selection is kept within the image: the start is not below 0 and the end not
				// beyond originalSize.
				if (cropSelector.StartX < 0)
				{
					cropSelector.StartX = 0;
				}
				if (cropSelector.StartY < 0)
				{
					cropSelector.StartY = 0;
				}
				if (cropSelector.EndX > originalSize.Width)
				{
					cropSelector.EndX = originalSize.Width;
				}
				if (cropSelector.EndY > originalSize.Height)
				{
					cropSelector.EndY = originalSize.Height;
				}
				// UpdateTracker gets the ratio and the handle being dragged, so it can adjust the
				// selection to keep the ratio.
				if (cropFixedRatio > 0)
				{
					cropSelector.UpdateTracker((decimal)cropFixedRatio, hitTest);
				}
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("resizeCropSelector: " + me.ToString());
			}
		}

		/// <summary>
		/// Example: start (10,20) at the press and an offset of (5,-3) give start (15,17), with the
		/// size unchanged. Unlike resizeCropSelector, this applies no clamping.
		/// </summary>
		private void moveCropSelector(int offsetX, int offsetY)
		{
			// Moves relative to the start recorded at mouse down plus the total offset, keeping
			// width and height unchanged.
			int width = cropSelector.EndX - cropSelector.StartX;
			int height = cropSelector.EndY - cropSelector.StartY;
			cropSelector.StartX = cropPt.X + offsetX;
			cropSelector.StartY = cropPt.Y + offsetY;
			cropSelector.EndX = cropSelector.StartX + width;
			cropSelector.EndY = cropSelector.StartY + height;
		}

		private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				// The label shows the cursor position on every move, whichever mode is active.
				updateLabelScreen( e.X, e.Y);
				if (mouseBrushMode)
				{
					if ( mouseDown)
					{
						drawPaintBrush.Color = colorPicker.BackColor;
						drawPaintBrush.EndX = e.X;
						drawPaintBrush.EndY = e.Y;
						drawPaintBrush.PaintBrush( brushG );
						pictureBox1.Image = brushBmp;
						Rectangle rect = new Rectangle(e.X - 5,e.Y - 5, 10, 10);
						pictureBox1.Invalidate( rect );
						// Moving the start point to the current position makes each move draw one
						// short segment, so the line follows the mouse path.
						drawPaintBrush.StartX = e.X;
						drawPaintBrush.StartY = e.Y;
					}
					return;
				}

				// Offsets are totals since the press, not steps since the last move.
				int offsetX = e.X - mouseDownPt.X;
				int offsetY = e.Y - mouseDownPt.Y;

				if (cropMode)
				{
					// HitTest gives the handle under the cursor, or -1 when the cursor is off the
					// selection.
					int cropHitTest = cropSelector.HitTest(new Point(e.X, e.Y));

					// While dragging, the handle grabbed at mouse down stays in force even if the
					// cursor leaves it.
					if (mouseDownOnCropSelector)
					{
						cropHitTest = hitTest;
					}
					else
					{
						hitTest = cropHitTest;
					}
					// Moves that miss the selection fall through to panning below, even in crop
					// mode.
					if (cropHitTest >= 0 || mouseDownOnCropSelector)
					{
						Cursor = cropSelector.GetHandleCursor(cropHitTest);
						if (mouseDown)
						{
							if (cropHitTest > 0)
							{
								resizeCropSelector(e.X, e.Y);
							}
							else
							{
								moveCropSelector(offsetX, offsetY);
							}
							pictureBox1.Invalidate();
						}
						return;
					}
				}

				// Without a held button, moves only reset the cursor.
				if (!mouseDown)
				{
					Cursor = Cursors.Default;
					return;
				}
				// Scrolls opposite to the drag, so the image follows the mouse.
				panelScrollPt.X -= offsetX;
				panelScrollPt.Y -= offsetY;
				// Setting AutoScrollPosition takes positive values, which is why panelScrollPt is
				// kept positive.
				panel1.AutoScrollPosition = new Point(panelScrollPt.X, panelScrollPt.Y);
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("pictureBox1_MouseMove: " + me.ToString());
			}
		}

		private void btnBrush_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ( pictureBox1.Image == null )
				{
					return;
				}
				// Needs an image. Turning the mode on leaves crop mode directly, and
				// setDarkenArea(false) brings the snapshot back.
				mouseBrushMode = !mouseBrushMode;
				if (mouseBrushMode)
				{
					if (cropMode)
					{
						cropMode = false;
						rightClickCropNow.Enabled = cropMode;
						setDarkenArea(cropMode);
						pictureBox1.Invalidate();
					}							
					// The cursor comes from drawPaintBrush while the brush is active.
					Cursor = drawPaintBrush.Cursor;
				}
				else
				{
					Cursor = Cursors.Default;
				}
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("btnBrush_Click: " + me.ToString());
			}
		}

		private void colorPicker_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The dialog is created on the first click and reused. It opens on the current
				// brush colour.
				if (colorDialog1 == null)
				{
					colorDialog1 = new ColorDialog();
				}
				colorDialog1.Color = colorPicker.BackColor;
				if ( colorDialog1.ShowDialog() == DialogResult.OK )
				{
					colorPicker.BackColor = colorDialog1.Color;
				}
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("colorPicker_Click: " + me.ToString());
			}
		}
		
		private void btnUndo_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Steps back one snapshot. MasterReset takes originalSize from that snapshot and
				// sets the zoom back to 1, then the display mode is re-applied.
				undoIndex--;
				Bitmap bmp = (Bitmap)undoImage[undoIndex];
				this.updatePictureBox(bmp, null);
				MasterReset(bmp, null, 0, 0);
				rightClickDisplay_Click( null, null ); // do zoom
				btnRedo.EnableBtn = true;
				// Index 0 is the first snapshot, so undo is disabled once it is reached.
				if (undoIndex < 1)
				{
					btnUndo.EnableBtn = false;
				}
				updateLabelScreen( 0, 0 );
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("btnUndo_Click: " + me.ToString());
			}		
		}

		private void btnRedo_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Steps forward one snapshot. Redo is disabled again at the last entry.
				undoIndex++;
				Bitmap bmp = (Bitmap)undoImage[undoIndex];
				this.updatePictureBox(bmp, null);
				MasterReset(bmp, null, 0, 0);
				rightClickDisplay_Click(null,null); // do zoom
				btnUndo.EnableBtn = true;
				if (undoIndex >= undoImage.Count - 1)
				{
					btnRedo.EnableBtn = false;
				}
				updateLabelScreen(0,0);
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("btnUndo_Click: " + me.ToString());
			}		
		}

		private void rightClickCropNow_Click(object sender, System.EventArgs e)
		{
			cropImage();
		}

		private void rightClickZoomIn_Click(object sender, System.EventArgs e)
		{
			// Ctrl and plus lands here too. Each step multiplies the ratio by 1.25, for example
			// 100% to 125%.
			zoomImage(1, 0);
		}

		private void rightClickZoomOut_Click(object sender, System.EventArgs e)
		{
			// Each step multiplies by 0.8. Two steps from 100% give 64%, so the 64% item then
			// shows as checked.
			zoomImage(-1, 0);
		}

		private void rightClickZoomNormal_Click(object sender, System.EventArgs e)
		{
			// Returns to 100%, and does nothing when the zoom is already at 100%.
			zoomImage(0, 0);
		}

		private void rightClickZoom40_Click(object sender, System.EventArgs e)
		{
			// The presets set the ratio outright. Their mode argument has no effect because the
			// ratio is not zero.
			zoomImage(-1, 0.4);
		}

		private void rightClickZoom64_Click(object sender, System.EventArgs e)
		{
			zoomImage(-1, 0.64);
		}

		private void rightClickZoom156_Click(object sender, System.EventArgs e)
		{
			zoomImage(1, 1.56);
		}

		private void rightClickZoom244_Click(object sender, System.EventArgs e)
		{
			zoomImage(1, 2.44);
		}
		
		private void rightClickDisplay_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A null sender means "re-apply the current display mode" after a load, undo or
				// resize. In Normal mode that leaves the zoom as it is. Animated images are never
				// resampled, because copyImage disables the zoom and display menus for them.
				if ( (sender == null && zoomMode == 0) || isAnimated )
				{
					setMenu();
					return;
				}
				if ( sender == rightClickDisplayNormal )
				{
					// Normal mode shows the image at 100% at once.
					zoomMode = 0;
					zoomImage(0,0);		// do zoom
					setMenu();
					return;
				}
				if ( sender == rightClickDisplayFull )
				{					
					zoomMode = 1;
				}
				else if ( sender == rightClickDisplayFullWhenLarge )
				{					
					zoomMode = 2;
				}
				else if ( sender == rightClickDisplayFullWhenSmall )
				{					
					zoomMode = 3;
				}

				setMenu();

				// action only decides which of the two conditional modes applies. Because ratio is
				// never zero here, zoomImage takes ratio as absolute.
				int action = 0;
				// Example of the other branch: a 400x300 image in an 800x600 panel has the same
				// ratio as the panel, not a greater one, so ratio = 600/300 = 2 and the image
				// shows at 800x600.
				if ( originalSize.Width > panel1.Width || originalSize.Height > panel1.Height )
				{
					action = -1;
				}
				else
				{
					action = 1;
				}

				// Mode 2 fits only images larger than the panel, and mode 3 fits only smaller
				// ones.
				if ( zoomMode == 2 && action == 1 )
				{
					return;
				}
				if ( zoomMode == 3 && action == -1 )
				{
					return;
				}
				// Fits the side that overflows most. Example: a 1600x900 image in an 800x600 panel
				// has ratio 1.78, which is above 1.33, so the ratio is 800/1600 = 0.5 and the
				// result is 800x450.
				double originalRatio = (double)originalSize.Width / (double)originalSize.Height;
				double panelRatio = (double)panel1.Width / (double)panel1.Height;
				double ratio = 0;
				if (originalRatio > panelRatio)
				{
					ratio = (double)panel1.Width / (double)originalSize.Width;
				}
				else
				{
					ratio = (double)panel1.Height /(double) originalSize.Height;
				}
				zoomImage( action, ratio );
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("rightClickDisplay_Click: " + me.ToString());
			}
		}

		private void ImageViewer_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Every drag is accepted here. The format and extension are checked only on drop.
			e.Effect = DragDropEffects.Move;
		}
		
		private void ImageViewer_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
                                if (e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

					// Only the first dropped file is considered. Its extension is compared in
					// lower case.
					string extension = Path.GetExtension(files[0]).ToLower();
                                        if (extension == ".jpg" || extension == ".gif" || extension == ".bmp" || extension == ".tif" || extension == ".png")
                                        {
                                                // The path is passed through the file field, so
                                                // btnOpenFile_Click opens it without a dialog. The
                                                // save prompt still runs first.
                                                file = files[0];
						btnOpenFile_Click(null, null);
					}
					else
					{
						MessageBox.Show(Global.Text_FormatNotSupported, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("ImageViewer_DragDrop: " + me.ToString());
			}
		}

		private void ImageViewer_Closing(object sender, CancelEventArgs e)
		{
			// Closing is cancelled whenever PromptSave returns true.
			e.Cancel = PromptSave();
			if (e.Cancel)
			{
				return;
			}
			// When closing goes ahead, the form disposes itself from inside its own Closing event.
			this.Dispose();
		}

		private void panel1_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Delta is positive when the wheel turns away from the user. Example: position 300
			// with delta 120 scrolls to 180.
			panelScrollPt.Y = -panel1.AutoScrollPosition.Y - e.Delta;
			panel1.AutoScrollPosition = new Point(panel1.AutoScrollPosition.X, panelScrollPt.Y);
		}
		#region 改善畫面閃爍現象

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				// The base paint runs first, and the frame is drawn over it.
				base.OnPaint(e);

				// bw and bh are the non-client border sizes. Subtracting them turns window-sized
				// positions into client coordinates.
				int bw = this.Size.Width - this.ClientSize.Width;
				int bh = this.Size.Height - this.ClientSize.Height;

				// The corners are drawn at fixed size and the four edges stretched between them,
				// so the frame fits any window size.
				e.Graphics.DrawImage(bitmapTopLeftBgPicture, 0, 0);
				// Example: with Width 776 and ClientSize width 768, bw is 8. A 20-wide corner then
				// starts at x = 748.
				e.Graphics.DrawImage(bitmapTopRightBgPicture, this.Width - bitmapTopRightBgPicture.Width - bw, 0);
				e.Graphics.DrawImage(bitmapDownLeftBgPicture, 0, this.Height - bitmapDownLeftBgPicture.Height - bh);
				e.Graphics.DrawImage(bitmapDownRightBgPicture, this.Width - bitmapDownRightBgPicture.Width - bw, this.Height - bitmapDownRightBgPicture.Height - bh);
				e.Graphics.DrawImage(bitmapTopBgPicture, bitmapTopLeftBgPicture.Width, 0, this.Width - bitmapTopLeftBgPicture.Width - bitmapTopRightBgPicture.Width - bw, bitmapTopBgPicture.Height);
				e.Graphics.DrawImage(bitmapLeftBgPicture, 0, bitmapTopLeftBgPicture.Height, bitmapLeftBgPicture.Width, this.Height - bitmapTopLeftBgPicture.Height - bitmapDownLeftBgPicture.Height - bh);
				e.Graphics.DrawImage(bitmapRightBgPicture, this.Width - bitmapTopRightBgPicture.Width - bw, bitmapTopRightBgPicture.Height, bitmapRightBgPicture.Width, this.Height - bitmapTopRightBgPicture.Height - bitmapDownRightBgPicture.Height - bh);
				e.Graphics.DrawImage(bitmapDownBgPicture, bitmapDownLeftBgPicture.Width, this.Height - bitmapDownLeftBgPicture.Height - bh, this.Width - bitmapTopLeftBgPicture.Width - bitmapTopRightBgPicture.Width - bw, bitmapDownBgPicture.Height);

			}
			catch (Exception ex)
			{
				// Errors here go only to the console, whatever Global.Debug is.
				Console.WriteLine("OnPaint : " + ex.ToString());
			}
		}

		/// <summary>
		/// Corners are read as PNG and edges as GIF, each copied into a new Bitmap from an embedded
		/// resource stream.
		/// </summary>
		private void loadImages()
		{
			try
			{
				bitmapTopLeftBgPicture = new Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ImageViewer.topLeftBg.png")));
				bitmapTopRightBgPicture = new Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ImageViewer.topRightBg.png")));
				bitmapDownLeftBgPicture = new Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ImageViewer.downLeftBg.png")));
				bitmapDownRightBgPicture = new Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ImageViewer.downRightBg.png")));

				bitmapTopBgPicture = new Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ImageViewer.topBg.gif")));
				bitmapDownBgPicture = new Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ImageViewer.downBg.gif")));
				bitmapRightBgPicture = new Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ImageViewer.rightBg.gif")));
				bitmapLeftBgPicture = new Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ImageViewer.leftBg.gif")));
			}
			catch (Exception ex)
			{
				System.Console.WriteLine("loadImages() : " + ex.ToString());
			}
		}

		/// <summary>
		/// Hooks the form-level mouse handlers that drag the window, and the size and location
		/// handlers that save its state. Errors are ignored.
		/// </summary>
		private void loadEventHandlers()
		{
			try
			{
				this.MouseDown += new System.Windows.Forms.MouseEventHandler(ImageViewer_MouseDown);
				this.MouseUp += new System.Windows.Forms.MouseEventHandler(ImageViewer_MouseUp);
				this.MouseMove += new System.Windows.Forms.MouseEventHandler(ImageViewer_MouseMove);
				this.SizeChanged += new System.EventHandler(ImageViewer_SizeChanged);
				this.LocationChanged += new System.EventHandler(ImageViewer_LocationChanged);
			}
			catch
			{
			}
		}

		private void ImageViewer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Only the left button starts a window drag. The screen positions of the cursor
				// and the form are recorded.
				if (e.Button == MouseButtons.Left)
				{
					boolMouseDown = true;
					ptMouseCurrentPos = Control.MousePosition;
					ptFormPos = this.Location;
				}
			}
			catch (Exception ex)
			{
				if (Global.Debug > 0)
					MessageBox.Show("IMChat_MouseDown: " + ex.ToString());
			}
		}

		private void ImageViewer_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Left)
				{
					boolMouseDown = false;
				}
			}
			catch (Exception ex)
			{
				if (Global.Debug > 0)
					MessageBox.Show("IMChat_MouseUp: " + ex.ToString());
			}
		}

		private void ImageViewer_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (boolMouseDown == true)
				{
					// Uses screen coordinates, because the form moves under the cursor and client
					// coordinates would shift with it.
					ptMouseNewPos = Control.MousePosition;
					// Example: the cursor goes from (500,300) to (510,295) with the form at
					// (100,50), so the form moves to (110,45).
					ptFormNewPos.X = ptMouseNewPos.X - ptMouseCurrentPos.X + ptFormPos.X;
					ptFormNewPos.Y = ptMouseNewPos.Y - ptMouseCurrentPos.Y + ptFormPos.Y;
					this.Location = ptFormNewPos;
					ptFormPos = ptFormNewPos;
					ptMouseCurrentPos = ptMouseNewPos;
				}
			}
			catch (Exception ex)
			{
				if (Global.Debug > 0)
					MessageBox.Show("IMChat_MouseMove: " + ex.ToString());
			}
		}

		private void ImageViewer_LocationChanged(object sender, System.EventArgs e)
		{
			try
			{
				//紀錄前次位置 
				// User Name
				String keyX = "ImageViewerX" + Global.mobileNo;
				String keyY = "ImageViewerY" + Global.mobileNo;
				// Every move is written at once under keys with Global.mobileNo. restoreLocation
				// reads keys chosen by its caller.
				Global.ini.IniWriteValue("ImageViewer", keyX, this.Location.X.ToString());
				Global.ini.IniWriteValue("ImageViewer", keyY, this.Location.Y.ToString());
			}
			catch (Exception ex)
			{
				if (Global.Debug > 0) MessageBox.Show("CoOLPad_LocationChanged: " + ex.ToString());
			}
		}

		#endregion


		private void minBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				WindowState = System.Windows.Forms.FormWindowState.Minimized;
			}
			catch (Exception ex)
			{
				if (Global.Debug > 0)
					MessageBox.Show("minBtn_Click: " + ex.ToString());
			}
		}

		private void maxBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Switches between Normal and Maximized. A minimized window is left as it is.
				if (WindowState == System.Windows.Forms.FormWindowState.Maximized)
				{
					WindowState = System.Windows.Forms.FormWindowState.Normal;
				}
				else if (WindowState == System.Windows.Forms.FormWindowState.Normal)
				{
					WindowState = System.Windows.Forms.FormWindowState.Maximized;
				}
			}
			catch (Exception ex)
			{
				if (Global.Debug > 0)
					MessageBox.Show("maxBtn_Click: " + ex.ToString());
			}
		}

		private void closeBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Asks only when there are unsaved changes. Cancel keeps the window, Yes saves and
				// then closes, and No closes without saving.
				if (this.dirtyBit)
				{
					DialogResult dgResult;
					dgResult = MessageBox.Show(Global.Text_DoYouWantToSaveLocalBeforeExit, Global.Text_CoOL, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if (dgResult.Equals(DialogResult.Cancel))
					{
						return;
					}
					if (dgResult.Equals(DialogResult.Yes))
					{
						btnSave_Click(null, null);
					}
				}
				this.Dispose();
			}
			catch (Exception ex)
			{
				if (Global.Debug > 0) MessageBox.Show("closeBtn_Click: " + ex.ToString());
			}
		}

		/// <summary>
		/// Places any given form at a position stored in the "ImageViewer" section. Missing values
		/// leave the form where it is.
		/// </summary>
		public void restoreLocation(Form obj, String nameX, String nameY)
		{
			try
			{
				String x = Global.ini.IniReadValue("ImageViewer", nameX);
				String y = Global.ini.IniReadValue("ImageViewer", nameY);
				if (x.Length < 1 || y.Length < 1)
				{
					return;
				}

				// A non-numeric stored value throws here, and the catch leaves the location
				// unchanged.
				int xPos = int.Parse(x);
				int yPos = int.Parse(y);

				// Clamps the stored position so at least half the window stays on the virtual
				// screen, then not below 0. Example: x = 5000 on a 1920-wide screen with an
				// 800-wide window becomes 1520.
				if (xPos > SystemInformation.VirtualScreen.Width - obj.Size.Width / 2)
				{
					xPos = SystemInformation.VirtualScreen.Width - obj.Size.Width / 2;
				}
				else if (xPos < -obj.Size.Width / 2)
				{
					xPos = -obj.Size.Width / 2;
				}
				if (yPos > SystemInformation.VirtualScreen.Height - obj.Size.Height / 2)
				{
					yPos = SystemInformation.VirtualScreen.Height - obj.Size.Height / 2;
				}
				else if (yPos < -obj.Size.Height / 2)
				{
					yPos = -obj.Size.Height / 2;
				}

				// This final clamp to zero overrides the negative half-width allowance above, so a
				// restored position is never negative.
				if (xPos < 0)
				{
					xPos = 0;
				}

				if (yPos < 0)
				{
					yPos = 0;
				}

				obj.Location = new System.Drawing.Point(xPos, yPos);
			}
			catch (Exception ex)
			{
				if (Global.Debug > 0)
					MessageBox.Show("restoreLocation: " + ex.ToString());
			}
		}

		public void restoreFormSize(String nameWidth, String nameHeight)
		{
			try
			{
				int width = this.MinimumSize.Width;
				int height = this.MinimumSize.Height;
				String X = Global.ini.IniReadValue("ImageViewer", nameWidth);
				String Y = Global.ini.IniReadValue("ImageViewer", nameHeight);

				// A missing or non-numeric stored value falls back to the minimum size. The result
				// is then clamped to the minimum and maximum sizes.
				try
				{
					// If only the height fails to parse, the width keeps its parsed value and the
					// height stays at the minimum.
					width = int.Parse(X);
					height = int.Parse(Y);
				}
				catch
				{
					// do nothing; use default size
				}

				if (width < this.MinimumSize.Width)
				{
					width = this.MinimumSize.Width;
				}
				else if (width > this.MaximumSize.Width)
				{
					width = this.MaximumSize.Width;
				}
				if (height < this.MinimumSize.Height)
				{
					height = this.MinimumSize.Height;
				}
				else if (height > this.MaximumSize.Height)
				{
					height = this.MaximumSize.Height;
				}

				this.Size = new System.Drawing.Size(width, height);
			}
			catch (Exception ex)
			{
				if (Global.Debug > 0)
					MessageBox.Show("restoreFormSize: " + ex.ToString());
			}
		}

		/// <summary>
		/// Fills the tooltips and menu texts from Global's localized strings. The send tooltip ends
		/// with the target. Errors are ignored.
		/// </summary>
		private void addToolTips()
		{
			try
			{
				btnSend.ToolTips = Global.Text_SendTo + target;
				btnOpenFile.ToolTips = Global.Title_OpenWallpaperFile;
				btnCapture.ToolTips = Global.ToolTips_capture;
				btnCrop.ToolTips = Global.ToolTips_crop;
				btnResize.ToolTips = Global.Text_Filesize;
				btnSave.ToolTips = Global.ToolTips_save;
				btnOption.ToolTips = Global.ToolTips_diyCoolButton;
				btnBrush.ToolTips = Global.ToolTips_pencil;
				btnUndo.ToolTips = Global.ToolTips_undo;
				btnRedo.ToolTips = Global.ToolTips_redo;
				
				rightClickCropNow.Text = Global.Text_CropNow;
				rightClickMore.Text = Global.Text_More;
				rightClickDisplay.Text = Global.Text_Display;
				rightClickDisplayNormal.Text = Global.Text_StateNormal;
				rightClickDisplayFull.Text = Global.Text_DisplayFull;
				rightClickDisplayFullWhenLarge.Text = Global.Text_DisplayFullWhenLarge;
				rightClickDisplayFullWhenSmall.Text = Global.Text_DisplayFullWhenSmall;
				rightClickZoom.Text = Global.Text_Filesize;
				rightClickZoomIn.Text = Global.ToolTips_Zoomin + " (Ctrl +)";
				rightClickZoomOut.Text = Global.ToolTips_Zoomout  + " (Ctrl -)";
				rightClickZoomNormal.Text = Global.Text_StateNormal + " 100%";
				rightClickCoOLDrive.Text = Global.Text_CoOLDrive;
				rightClickSendMMS.Text = Global.Text_MMS;
				rightClickSendFile.Text = Global.Text_SendFile;

				labelJPEGQuality.Text = Global.Text_labelJPEGQuality;
				labelQuality.Text = Global.Text_labelQuality;
				rightClickZoom40.Text = "40%";
				rightClickZoom64.Text = "64%";
				rightClickZoom156.Text = "156%";
				rightClickZoom244.Text = "244%";
			}
			catch
			{
			}
		}

		private void pasteFromClipBoard()
		{
			try
			{
				// Only bitmap clipboard data is taken. The image is handled like a capture, so it
				// has no file size and gets a timestamped temp name.
				if ( Clipboard.GetDataObject().GetDataPresent(System.Windows.Forms.DataFormats.Bitmap) )
				{
					captureMode = true;
					Image img = (Image)Clipboard.GetDataObject().GetData(System.Windows.Forms.DataFormats.Bitmap);
					this.updatePictureBox(null, img);
					MasterReset(null, img, 0, 0);
					// History is not cleared. With earlier snapshots the paste becomes a new undo
					// step and marks the image as changed. With none it becomes index 0.
					saveImageForUndo();
					updateLabelScreen( 0, 0 );
					rightClickDisplay_Click( null, null ); // do zoom
				}
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("pasteFromClipBoard: " + me.ToString());
			}
		}
		
		/// <summary>
		/// Returns true to mean stop, after Cancel or after Yes has saved. It returns false when
		/// nothing is unsaved or the user answers No.
		/// </summary>
		private bool PromptSave()
		{
			if (this.dirtyBit)
			{
				DialogResult dgResult = MessageBox.Show(Global.Text_DoYouWantToSaveLocalBeforeExit, Global.Text_CoOL, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (dgResult.Equals(DialogResult.Cancel))
				{
					return true;
				}
				if (dgResult.Equals(DialogResult.Yes))
				{
					btnSave_Click(null, null);
					return true;
				}
			}
			return false;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// 0x0100 and 0x0104 are WM_KEYDOWN and WM_SYSKEYDOWN. Handling both lets Alt-modified
			// presses reach the switch too.
			if ( msg.Msg == Global.WM_KEYDOWN || msg.Msg == Global.WM_SYSKEYDOWN)
			{
				switch ( keyData )
				{
					// Enter applies the crop and Escape leaves crop or brush mode. These handled
					// keys never reach focused controls.
					case Keys.Enter:
						cropImage();
						return true;
					case Keys.Escape:
						if ( cropMode )
						{
							btnCrop_Click ( null, null);
						}
						else if ( mouseBrushMode )
						{
							btnBrush_Click ( null, null);
						}
						return true;
					// keyData must match exactly, so Ctrl+Shift with the same key does not zoom.
					case Keys.Control | Keys.Oemplus:
						rightClickZoomIn_Click(null, null);
						return true;
					case Keys.Control | Keys.OemMinus:
						rightClickZoomOut_Click(null, null);
						return true;
					case Keys.Control | Keys.O:
						btnOpenFile_Click(null, null);
						return true;
					// Ctrl+P toggles crop mode the same way as the crop button.
					case Keys.Control | Keys.P:
						btnCrop_Click(null, null);
						return true;
					case Keys.Control | Keys.R:
						btnResize_Click(null, null);
						return true;
					case Keys.Control | Keys.S:
						btnSave_Click(null, null);
						return true;
					case Keys.Control | Keys.V:
						pasteFromClipBoard();
						return true;
				}
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// Shows the snapshot at undoIndex at its natural size. This undoes zoom and darkening on
		/// screen before a save or send. The null sender re-centres the picture without re-fitting
		/// it.
		/// </summary>
		private void restoreOriginalImage()
		{
			if ( pictureBox1.Image == null || undoIndex < 0 || undoIndex >= undoImage.Count )
			{
				return;
			}
			Image img = (Image)undoImage[undoIndex];
			pictureBox1.Image = img;
			pictureBox1.Width = img.Width;
			pictureBox1.Height = img.Height;
			this.ImageViewer_SizeChanged(null, null);
		}

		private void zoomImage(int mode, double ratio)
		{
			try
			{
				// A non-zero ratio is absolute and mode is then ignored. Otherwise -1 multiplies
				// the ratio by 0.8, +1 multiplies it by 1.25, and 0 resets it to 1. The preset
				// menu values are powers of these steps: 0.8^2 = 0.64, 0.8^4 ≈ 0.41, 1.25^2 ≈ 1.56
				// and 1.25^4 ≈ 2.44. This is why zoomPercent can match the menu checks after
				// stepping.
				if ( ratio != 0 )
				{
					currentZoomRatio = ratio;
				}
				else if ( mode < 0 )
				{
					currentZoomRatio *= 0.8;
				}
				else if ( mode > 0 )
				{
					currentZoomRatio *= 1.25;
				}
				else
				{
					// Reset returns before leaving crop mode when the ratio is already 1, so
					// Ctrl-free "100%" does nothing then.
					if ( currentZoomRatio == 1 )
					{
						return;
					}
					currentZoomRatio = 1;
				}
				// Crop coordinates are in displayed pixels, so crop mode is left before the size
				// changes.
				if ( cropMode )
				{
					btnCrop_Click(null, null);
				}

				if ( undoIndex >= undoImage.Count || undoIndex < 0 )
				{
					return;
				}
				// An empty history or an out-of-range index ends the zoom here, after the ratio
				// has already changed.
				Image img = (Image)undoImage[undoIndex];
				// Always resamples the current undo snapshot from originalSize, never the
				// displayed image, so repeated zooming does not compound scaling loss. Example:
				// 800x600 at 1.5625 gives 1250x937.
				int width = (int)(originalSize.Width * currentZoomRatio);
				int height = (int)(originalSize.Height * currentZoomRatio);
				updatePictureBox(null, ImageLib.FixedSize(img, width, height, pictureBox1.BackColor));
				// The label runs before setMenu because it recomputes zoomPercent, which setMenu
				// then reads.
				updateLabelScreen( 0, 0 );
				setMenu();
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("rightClickZoomNormal_Click: " + me.ToString());
			}
		}

		/// <summary>
		/// originalSize becomes the unzoomed size: from bmp, else from img, else from w and h. The
		/// zoom ratio resets to 1.
		/// </summary>
		private void MasterReset(Bitmap bmp, Image img, int w, int h)
		{
			try
			{
				if ( bmp != null )
				{
					w = bmp.Width;
					h = bmp.Height;
				}
				else if ( img != null )
				{
					w = img.Width;
					h = img.Height;
				}
				originalSize.Width = w;
				originalSize.Height = h;
				// A capture or paste has no file, so the size shows " - KB".
				if (captureMode)
				{
					this.fileSize = " - KB";
				}
				else if ( w > 0 && h > 0 && File.Exists(file))
				{
					FileInfo fileInfo = new FileInfo(file);
                    fileSize = Library.Common.byteFormat((uint)fileInfo.Length);
				}
				currentZoomRatio = 1.0;
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("MasterReset: " + me.ToString());
			}
		}

		/// <summary>
		/// Clears and re-checks one display item and at most one zoom item. A zoom that matches no
		/// preset, such as 125%, leaves every zoom item unchecked.
		/// </summary>
		private void setMenu()
		{
			try
			{
				rightClickDisplayNormal.Checked = false;
				rightClickDisplayFull.Checked = false;
				rightClickDisplayFullWhenLarge.Checked = false;
				rightClickDisplayFullWhenSmall.Checked = false;
				if ( zoomMode == 0 )
				{
					rightClickDisplayNormal.Checked = true;
				}
				else if ( zoomMode == 1 )
				{
					rightClickDisplayFull.Checked = true;
				}
				else if ( zoomMode == 2 )
				{
					rightClickDisplayFullWhenLarge.Checked = true;
				}
				else if ( zoomMode == 3 )
				{
					rightClickDisplayFullWhenSmall.Checked = true;
				}
				
				rightClickZoomNormal.Checked = false;
				rightClickZoom40.Checked = false;
				rightClickZoom64.Checked = false;
				rightClickZoom156.Checked = false;
				rightClickZoom244.Checked = false;
				if ( zoomPercent == 100 )
				{
					rightClickZoomNormal.Checked = true;
				}
				else if ( zoomPercent == 40 )
				{
					rightClickZoom40.Checked = true;
				}
				else if ( zoomPercent == 64 )
				{
					rightClickZoom64.Checked = true;
				}
				else if ( zoomPercent == 156 )
				{
					rightClickZoom156.Checked = true;
				}
				else if ( zoomPercent == 244 )
				{
					rightClickZoom244.Checked = true;
				}
				// Only the four known modes, 0 to 3, are stored for the next session.
				if ( zoomMode >= 0 && zoomMode < 4 )
				{
					Global.ini.IniWriteValue("ImageViewer", "ZoomMode", zoomMode.ToString());
				}
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show(": " + me.ToString());
			}
		}

		private void cropImage()
		{
			try
			{
				if ( !cropMode )
				{
					return;
				}
				// Crop mode must be turned off first. It restores the undarkened image and clears
				// cropMode, so updatePictureBox below does not toggle crop mode back on.
				btnCrop_Click(null, null);
				// Passing no images makes MasterReset take the selection's width and height as the
				// new originalSize. The rectangles below depend on that.
				MasterReset(null, null, cropSelector.EndX - cropSelector.StartX, cropSelector.EndY - cropSelector.StartY);
				// Source and destination share the new size. Only the source is offset to the
				// selection's start corner.
				Rectangle sourceRect = new Rectangle( cropSelector.StartX, cropSelector.StartY, originalSize.Width, originalSize.Height );
				Rectangle destRect = new Rectangle( 0, 0, originalSize.Width, originalSize.Height ); 
				// Example: a selection from (50,40) to (250,190) gives a 200x150 bitmap copied
				// from source position (50,40).
				Bitmap bmp = new Bitmap(originalSize.Width, originalSize.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				Graphics g = Graphics.FromImage( bmp );
				g.DrawImage( cropSourceImage, destRect, sourceRect, GraphicsUnit.Pixel );
				updatePictureBox(bmp, null);
				this.fileSize = "";
				// With a fixed ratio the cut is rescaled to exactly the width and height entered
				// in the dialog.
				if ( cropFixedRatio > 0 )
				{
					// Example: a 640x480 request with a 320x240 selection is scaled up to 640x480,
					// which then becomes originalSize.
					this.updatePictureBox(null, ImageLib.FixedSize(bmp, cropWidth, cropHeight, pictureBox1.BackColor));
					originalSize.Width = cropWidth;
					originalSize.Height = cropHeight;
				}
				g.Dispose();
				// The finished cut becomes a new undo step and marks the image as changed.
				saveImageForUndo();
				pictureBox1.Invalidate();
				updateLabelScreen( 0, 0 );
				setMenu();
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("cropImage: " + me.ToString());
			}		
		}

		/// <summary>
		/// Shows bmp if given, else img, and sizes the picture box to it. With both null the
		/// previous image stays, and brushBmp is rebuilt from it.
		/// </summary>
		private void updatePictureBox(Bitmap bmp, Image img)
		{
			try
			{
				if ( bmp != null )
				{
					this.pictureBox1.Width = bmp.Width;
					this.pictureBox1.Height = bmp.Height;
					pictureBox1.Image = bmp;
				}
				else if ( img != null )
				{
					this.pictureBox1.Width = img.Width;
					this.pictureBox1.Height = img.Height;
					pictureBox1.Image = img;
				}
				// brushBmp is rebuilt from every new image because updateLabelScreen samples
				// colours from it and brush strokes start from it.
				if ( this.brushBmp != null )
				{
					this.brushBmp.Dispose();
				}
				this.brushBmp = new Bitmap(pictureBox1.Image);
				// Any new image cancels an active crop, because the old selection would not match
				// it.
				if (this.cropMode)
				{
					btnCrop_Click(null, null);
				}
				// The null sender re-centres the picture box without re-applying the display mode.
				this.ImageViewer_SizeChanged(null, null);
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("updatePictureBox: " + me.ToString());
			}		
		}

		private Image copyImage(string file)
		{
			try
			{
				if ( !File.Exists(file))
				{
					return null;
				}
				
				// Image.FromFile keeps the file open. Non-animated images are copied into a new
				// Bitmap and the original is disposed, so the file is released. Animated images
				// keep the loaded image, because a copy would keep only one frame.
				Image orignImg = Image.FromFile(file);				
				if ( ImageAnimator.CanAnimate(orignImg) )
				{
					isAnimated = true;
					// These menus follow the last loaded file. They are disabled for animated
					// images and enabled again for any other.
					this.rightClickZoom.Enabled = false;
					this.rightClickDisplay.Enabled = false;
					return orignImg;
				}

				this.rightClickZoom.Enabled = true;
				this.rightClickDisplay.Enabled = true;
				isAnimated = false;
				Bitmap bmp = new Bitmap( orignImg );
				orignImg.Dispose();				
				return bmp;
			}
			catch(Exception me)
			{
				// Any load failure shows a format message and returns null. updatePictureBox then
				// keeps the previous image.
				MessageBox.Show(Global.Text_FormatNotSupported, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
				if ( Global.Debug > 0 )
					MessageBox.Show("copyImage: " + me.ToString());
				return null;
			}
		}

		/// <summary>
		/// Enters or leaves the darkened crop view. It replaces brushBmp and brushG when entering.
		/// </summary>
		private void setDarkenArea(bool mode)
		{
			try
			{
				if (mode)
				{
					if (this.brushBmp != null)
					{
						this.brushBmp.Dispose();
					}
					if ( pictureBox1.Image == null )
					{
						return;
					}
					this.brushBmp = new Bitmap(pictureBox1.Image);
					brushG = Graphics.FromImage( brushBmp );
					// blackBmp is drawn over the whole image area through imageAttributes, which
					// dims it.
					brushG.DrawImage( blackBmp, new Rectangle( 0, 0, pictureBox1.Image.Width, pictureBox1.Image.Height ), 0, 0, pictureBox1.Image.Width, pictureBox1.Image.Height, GraphicsUnit.Pixel, imageAttributes ); 
					pictureBox1.Image = brushBmp;
				}
				else
				{
					if (undoIndex >= 0 && undoIndex < undoImage.Count)
					{
						// Leaving shows the current snapshot itself rather than a copy.
						pictureBox1.Image = (Image)undoImage[undoIndex];
					}
				}
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("setDarkenArea: " + me.ToString());
			}		
		}

		private void saveImageForUndo()
		{
			try
			{
				if ( pictureBox1.Image == null )
				{
					return;
				}
				// Each snapshot is a 24bpp copy, so later brush or darken drawing on the displayed
				// bitmap never reaches the history.
				Bitmap bmp = new Bitmap( pictureBox1.Image.Width, pictureBox1.Image.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				Graphics g = Graphics.FromImage(bmp);
				g.DrawImage(pictureBox1.Image, new Point(0, 0));
				// undoImage holds 24bpp snapshots and undoIndex points at the one on screen. At
				// the top of the list a new snapshot is appended. Otherwise the next slot is
				// overwritten and every later entry is dropped, so redo history is lost. Example:
				// with [A,B,C] at index 0, a new edit D leaves [A,D] at index 1.
				if ( undoIndex >= undoImage.Count -1)
				{
					undoImage.Add(bmp);
					++undoIndex;
				}
				else
				{
					++undoIndex;
					undoImage[undoIndex] = bmp;
					for ( int i = undoImage.Count - 1; i > undoIndex; i-- )
					{
						undoImage.RemoveAt(i);
					}
				}
				// Index 0 is the snapshot taken right after opening, pasting or capturing. Only
				// later snapshots enable undo and mark the image as changed.
				if ( undoIndex > 0)
				{
					btnUndo.EnableBtn = true;
					dirtyBit = true;
				}
				// Any new snapshot leaves nothing ahead of undoIndex, so redo is always disabled
				// afterwards.
				btnRedo.EnableBtn = false;
				g.Dispose();
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("saveImageForUndo: " + me.ToString());
			}
		}

		/// <summary>
		/// Builds the hex digits least significant first into tempString and then reverses them.
		/// Zero gives "0". A negative number throws on the lookup, and the catch makes the result
		/// null.
		/// </summary>
		public static string DeciamlToHexadeciaml(int number)
		{
			string[] StringValue = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F" };
			string tempString = null;
			string newString = null;
			int Remainder = 0;
			try
			{
				while (true)
				{
					// Example: 26 gives remainder 10, so "A", then number 1 gives "1", making
					// "A1". The loop stops, and reversing gives "1A".
					Remainder = number % 16;
					tempString = tempString + StringValue[Remainder].ToString();
					if (number < 16)
					{
						break;
					}
					number = number / 16;
				}
				for (int i = tempString.Length - 1; i >= 0; i--)
				{
					newString = newString + tempString[i];
				}
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("DeciamlToHexadeciaml: " + me.ToString());
			}		
			return newString;
		}

		private void updateLabelScreen( int x, int y)
		{
			try
			{
				if ( pictureBox1.Image == null )
				{
					return;
				}
				// Selection size is taken from the corners and shown only in crop mode.
				int cropw = cropSelector.EndX - cropSelector.StartX;
				int croph = cropSelector.EndY - cropSelector.StartY;
                
				// Truncates, so 1.5625 shows as 156% and matches the menu check.
				zoomPercent = (int)(currentZoomRatio * 100);
				
				labelScreen.Text =  originalSize.Width + " X " + originalSize.Height + " " + fileSize + "\n" + zoomPercent + "%" ;
				if (cropMode)
				{
					labelScreen.Text = labelScreen.Text + Global.Text_CutSquare + cropw + " X " + croph + "\n(" + cropSelector.StartX + "," + cropSelector.StartY + ")";
				}
				else
				{
					// Outside crop mode these are picture-box coordinates, which differ from image
					// pixels when the zoom is not 100%.
					labelScreen.Text = labelScreen.Text + "\n" + x + "," + y;
				}
				
				if (!mouseBrushMode)
				{
					// Sampling is limited to inside the image. Row 0 and column 0 are skipped, and
					// the previous colour stays.
					if (x > 0 && y > 0 && x < originalSize.Width && y < originalSize.Height)
					{                        
                        colorCurrent.BackColor = brushBmp.GetPixel(x, y);
						
					}
					
					// The mask keeps bit 24, the lowest bit of alpha, above the three RGB bytes.
					// For an opaque colour that bit is set, so the value always has seven hex
					// digits. Substring(1) then drops the leading 1 and keeps red's zero padding.
					// For example, RGB(0, 0x12, 0x34) gives 0x1001234, then "1001234", then
					// "001234".
					int n=colorCurrent.BackColor.ToArgb() & 0x01ffffff;
                    
                    // Only the last six digits are kept, giving a "#RRGGBB" form.
                    labelColor.Text = "#" + DeciamlToHexadeciaml(n).Substring(1);
					
                    labelColor.Text = labelColor.Text + "\n" + colorCurrent.BackColor.R + "," + colorCurrent.BackColor.G + "," + colorCurrent.BackColor.B;
				}
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("updateLabelScreen: " + me.ToString());
			}		
		}

		private void SaveImageAs(string fileName, ImageFormat imageFormat)
		{
			try
			{
				if ( pictureBox1.Image == null )
				{
					return;
				}
				// Saves a copy of whatever is displayed, so callers restore the original first.
				Bitmap bmp = new Bitmap(pictureBox1.Image);
				// Every other format is written by Save with no encoder options.
				if ( imageFormat == ImageFormat.Jpeg )
				{
					long quality = 85;
					// Trackbar positions 0 to 4 map to JPEG qualities 65, 75, 85, 95 and 100. The
					// trackbar starts at 2, which is 85.
					switch (trackBar1.Value)
					{
						case 0:
							quality = 65;
							break;
						case 1:
							quality = 75;
							break;
						case 2:
							quality = 85;
							break;
						case 3:
							quality = 95;
							break;
						case 4:
							quality = 100;
							break;						
					}
					// save an image as a jpeg image, with the given quality 
					// Create an EncoderParameters object. 
					// An EncoderParameters object has an array of EncoderParameter 
					// objects. In this case, there is only one 
					// EncoderParameter object in the array. 
                    EncoderParameter myEncoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
					// The encoder is looked up by its MIME type through GetEncoderInfo.
					ImageCodecInfo myImageCodecInfo = GetEncoderInfo("image/jpeg");
					EncoderParameters myEncoderParameters = new EncoderParameters(1);
					myEncoderParameters.Param[0] = myEncoderParameter; 
					bmp.Save(fileName, myImageCodecInfo, myEncoderParameters);
				}
				else
				{
					bmp.Save(fileName, imageFormat);
				}
				// The changed flag clears only when Save returned without throwing.
				dirtyBit = false;
				bmp.Dispose();
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("SaveImageAs: " + me.ToString());
			}		
		}

		/// <summary>
		/// Scans the installed GDI+ encoders for an exact MIME type match and returns the first
		/// hit. It returns null when none matches or the scan throws.
		/// </summary>
		private static ImageCodecInfo GetEncoderInfo(String mimeType)
		{
			try
			{
				int j;
				ImageCodecInfo[] encoders;
				encoders = ImageCodecInfo.GetImageEncoders();
				for(j = 0; j < encoders.Length; ++j)
				{
					if(encoders[j].MimeType == mimeType)
					{
						return encoders[j];
					}
				}
				return null;
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("GetEncoderInfo: " + me.ToString());
				return null;
			}
		}

		//替換WM_QUERYENDSESSION消息
		protected override void WndProc(ref Message m)
		{
			try
			{
				//如果該消息的代碼是WM_QUERYENDSESSION
				if (m.Msg == 17)
				{
					//終止當前程序
					Environment.Exit(0);
				}
			}
			catch(Exception me)
			{
				if ( Global.Debug > 0 )
					MessageBox.Show("WndProc: " + me.ToString());
			}
			finally
			{
				// Runs in finally, so every message, including ones that raised an exception
				// above, still reaches the base handler.
				base.WndProc(ref m);
			}
		}
		
		

    }
}
