using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using LormeVik.INI;

namespace LormeVik.WallPaperForm
{
    public partial class WallPaperPanel : System.Windows.Forms.UserControl
    {
        #region Tool numbers
        /// <summary>
        /// Tool numbers as selectTools takes them.
        /// </summary>
        private const int ACTIVESELECTIONTOOL = 1;
        private const int ACTIVEZOOMTOOL = 2;
        private const int ACTIVEZOOMOUTTOOL = 3;
        private const int ACTIVEERASERTOOL = 4;
        private const int ACTIVEDROPPERTOOL = 5;
        private const int ACTIVEBRUSHTOOL = 6;
        private const int ACTIVEBUCKETTOOL = 7;
        private const int ACTIVETYPETOOL = 8;
        private const int ACTIVELINETOOL = 9;
        private const int ACTIVERECTANGLETOOL = 10;
        private const int ACTIVEELLIPSETOOL = 11;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        private LormeVik.Library.CoolToggleButton.CoolToggleButton selectionToggleButton;
        private LormeVik.Library.CoolToggleButton.CoolToggleButton zoomToggleButton;
        private LormeVik.Library.CoolToggleButton.CoolToggleButton zoomOutToggleButton;
        private LormeVik.Library.CoolToggleButton.CoolToggleButton eraserToggleButton;
        private LormeVik.Library.CoolToggleButton.CoolToggleButton dropperToggleButton;
        private LormeVik.Library.CoolToggleButton.CoolToggleButton brushToggleButton;
        private LormeVik.Library.CoolToggleButton.CoolToggleButton bucketToggleButton;
        private LormeVik.Library.CoolToggleButton.CoolToggleButton typeToggleButton;
        private LormeVik.Library.CoolToggleButton.CoolToggleButton lineToggleButton;
        private LormeVik.Library.CoolToggleButton.CoolToggleButton rectangleToggleButton;
        private LormeVik.Library.CoolToggleButton.CoolToggleButton ellipseToggleButton;
        private LormeVik.Library.CoolToggleButton.CoolToggleButton brightnessToggleButton;
        private LormeVik.Library.CoolToggleButton.CoolToggleButton templateToggleButton;
        private LormeVik.Library.CoolButton.CoolButton newFileCoolButton;
        private LormeVik.Library.CoolButton.CoolButton openFileCoolButton;
        private LormeVik.Library.CoolButton.CoolButton saveFileCoolButton;
        private LormeVik.Library.CoolButton.CoolButton cutCoolButton;
        private LormeVik.Library.CoolButton.CoolButton copyCoolButton;
        private LormeVik.Library.CoolButton.CoolButton pasteCoolButton;
        private LormeVik.Library.CoolButton.CoolButton undoCoolButton;
        private LormeVik.Library.CoolButton.CoolButton redoCoolButton;
        private LormeVik.Library.CoolButton.CoolButton hFlipcoolButton;
        private LormeVik.Library.CoolButton.CoolButton vflipCoolButton;
        private LormeVik.Library.CoolButton.CoolButton mirrorCoolButton;
        private LormeVik.Library.CoolButton.CoolButton rotateCoolButton;
        private LormeVik.Library.CoolButton.CoolButton blurCoolButton;
        private LormeVik.Library.CoolButton.CoolButton sharpenCoolButton;
        private LormeVik.Library.CoolButton.CoolButton ImageSelectorZoomIncoolButton;
        private LormeVik.Library.CoolButton.CoolButton ImageSelectorZoomOutcoolButton;
        private LormeVik.Library.CoolButton.CoolButton ImageSelectorSelectAllcoolButton;
        private LormeVik.Library.CoolButton.CoolButton ImageSelectorCropcoolButton;
        private LormeVik.Library.CoolButton.CoolButton btnRecipient;
        private LormeVik.Library.CoolButton.CoolButton btnConfirmSend;
        private LormeVik.Library.CoolButton.CoolButton btnPlayMidi;
        private LormeVik.Library.CoolButton.CoolButton btnMidiHeader;
        private LormeVik.Library.CoolButton.CoolButton btnBrowseMidi;
        private LormeVik.Library.CoolButton.CoolButton btnClearMidi;
        private LormeVik.Library.CoolButton.CoolButton btnVolumnDown;
        private LormeVik.Library.CoolButton.CoolButton btnVolumnUp;
        private System.Windows.Forms.Panel canvasPanel;
        private System.Windows.Forms.Panel internalPanel;
        private System.Windows.Forms.PictureBox mainPictureBox;
        private System.Windows.Forms.PictureBox internalPictureBox;
        private System.Windows.Forms.TextBox textBoxForMainPictureBox;
        private AnimatedPanel animatedPanel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel imageSelectorPanel;
        private System.Windows.Forms.PictureBox selectorPictureBox;
        private System.Windows.Forms.Label lblImageSelectorZoomRatio;
        private System.Windows.Forms.Label lblImageSelectorPictureSize;
        private System.Windows.Forms.Label lblSelectionSizeInImageSelector;
        private System.Windows.Forms.NumericUpDown nudZoomRatio;
        private LormeVik.Library.ChargeNotes.ChargeNotes chargeNotes;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtBoxMidiFile;
        private System.Windows.Forms.Label colorLabel;
        private System.Windows.Forms.Label backColorLabel;
        private System.Windows.Forms.PictureBox swapColorpictureBox;
        private System.Windows.Forms.PictureBox brushPictureBox;
        private System.Windows.Forms.NumericUpDown nudPenWidth;
        private System.Windows.Forms.Label lblCoordinate;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.Label lblZoomRatio;
        private System.Windows.Forms.Label lblSelectionBoxSize;
        private System.Windows.Forms.Button btnChangeFont;
        private System.Windows.Forms.ComboBox comboBoxMobileBrandName;
        private System.Windows.Forms.ComboBox comboBoxMobileBrandNo;
        private System.Windows.Forms.PictureBox pictureBoxWidth;
        private System.Windows.Forms.PictureBox widthComboBoxStartpicturebox;
        private System.Windows.Forms.ComboBox comboBoxWidth;
        private System.Windows.Forms.PictureBox widthComboBoxEndpicturebox;
        private System.Windows.Forms.PictureBox pictureBoxHeight;
        private System.Windows.Forms.PictureBox heightComboBoxStartpicturebox;
        private System.Windows.Forms.ComboBox comboBoxHeight;
        private System.Windows.Forms.PictureBox heightComboBoxEndpicturebox;
        private System.Windows.Forms.Label WapPushMessageLabel;
        private System.Windows.Forms.TextBox txtBoxPeople;
        private System.Windows.Forms.TextBox txtWapPushMessage;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer timer_for_drawText;
        private LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.MelrerelMusicPlayerPanel objMusicPlayer;
        #endregion

        #region State
        /// <summary>The picture being edited, at canvas size.</summary>
        private Bitmap bitmap;
        private CoOLImage coolImage;
        private vicwin.imgdes vimage;
        /// <summary>The opened picture shown in the image selector, at full size.</summary>
        private Bitmap selectorbitmap;
        private Bitmap clipboardBitmap;
        private Bitmap paintBrushBitmap;
        private Bitmap tempBitmapForMainPictureBox;
        private Bitmap tempBitmapForImageSelector;
        /// <summary>The crop made by the imageSelector form.</summary>
        public static Bitmap sharedBitmap;

        private DrawTools drawTools;
        private DrawRect drawRect;
        private DrawLine drawLine;
        private DrawEllipse drawEllipse;
        private DrawPaintBrush drawPaintBrush;
        private DrawText drawText;
        private DrawSelectionRect selectionRect;
        private DrawSelectionRect imageSelectorSelectionRect;

        /// <summary>The crop box of the image selector, in pixels of selectorbitmap.</summary>
        private int imageSelectorSelectionRectStartX = 0;
        private int imageSelectorSelectionRectStartY = 0;
        private int imageSelectorSelectionRectWidth = 0;
        private int imageSelectorSelectionRectHeight = 0;
        /// <summary>Zoom of the image selector in percent.</summary>
        private decimal imageSelectorZoomRatio = 100;
        private int intActiveHandleInImageSelector = -1;
        private int intActiveToolNo = 0;

        private Point ptStart;
        private Point ptEnd;
        private Point ptTempStart;

        private bool blnIsClipboardActive = false;
        private bool blnhaveRect = false;
        private bool blnmouseDown = false;
        private bool blnmouseDownInInternal = false;
        private bool blnmouseMoving = false;
        private bool boolCanChangeFilePath = false;
        private bool boolCanDisposeWallPaper = true;
        private bool boolSaveWallPaper = false;
        private bool isAfterUndo = false;
        private bool isAllowMoveInImageSelector = false;
        private bool isAnimatedGifLoaded = false;
        private bool isMidiPlaying = false;
        private bool isMouseDownInImageSelector = false;
        private bool isPastedFromClipboard = false;
        private bool isPictureEdited = false;
        private bool isPictureLoadedInImageSelector = false;
        private bool isRestoringPreviousMobileSetting = false;
        private bool isToShowTextCursor = false;
        private bool sendingNow = false;
        private bool widthHeightComboBoxSetByProgram = false;

        private string animatedGifFileName = string.Empty;
        private string lastDir = string.Empty;
        private string lastMidiFolder = string.Empty;
        private string pathWallPaperFile = string.Empty;
        private INIFile iniFile;
        private LormeVik.AddressBook.Data.AddrBookDataManager objDataManager;
        /// <summary>MIDI preview volume, 0 to 14.</summary>
        private int volume = 7;

        private Image playNormalImage;
        private Image playOverImage;
        private Image playDownImage;
        private Image stopNormalImage;
        private Image stopOverImage;
        private Image stopDownImage;
        #endregion

        /// <summary>
        /// A new blank canvas for the last used phone, or 128x128 when there is none.
        /// </summary>
        public WallPaperPanel()
        {
            InitializeComponent();
            try
            {
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WallPaperPanel));
                playNormalImage = (Image)resources.GetObject("playNormalImage");
                playOverImage = (Image)resources.GetObject("playOverImage");
                playDownImage = (Image)resources.GetObject("playDownImage");
                stopNormalImage = (Image)resources.GetObject("stopNormalImage");
                stopOverImage = (Image)resources.GetObject("stopOverImage");
                stopDownImage = (Image)resources.GetObject("stopDownImage");

                for (int i = 64; i <= 320; i++)
                {
                    comboBoxWidth.Items.Add(i);
                    comboBoxHeight.Items.Add(i);
                }

                coolImage = new CoOLImage(128, 128, 24);
                coolImage.TheFont = new Font("Arial", 12F);
                coolImage.FontSize = 12F;
                coolImage.TheFontStyle = FontStyle.Regular;
                coolImage.PenWidth = (int)nudPenWidth.Value;
                fontDialog1.Font = coolImage.TheFont;

                drawTools = new DrawTools();
                drawRect = new DrawRect();
                drawLine = new DrawLine();
                drawEllipse = new DrawEllipse();
                drawPaintBrush = new DrawPaintBrush();
                drawText = new DrawText();
                drawText.textBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.drawText_textBox1_KeyUp);
                selectionRect = new DrawSelectionRect();
                imageSelectorSelectionRect = new DrawSelectionRect(0, 0, 0, 0);

                readSettingINIFile();
                try
                {
                    volume = Int32.Parse(Global.ini.IniReadValue("CoOL!", "wallPaperMidiPreviewVolume"));
                }
                catch
                {
                    volume = 7;
                }
                objMusicPlayer.setVolumeFromScrollBar(20 - volume * 20 / 14);

                setToolTips();
                showMidiPanel(true);
                btnPlayMidi.Enabled = false;
                changePlayButton(isMidiPlaying);

                configureColor(coolImage.ColorBit);
                configureImageEditor(false);
                hideInternalPictureBox();
                newImage();
                widthHeightComboBoxSetByProgram = true;
                comboBoxWidth.SelectedIndex = coolImage.Width - 64;
                comboBoxHeight.SelectedIndex = coolImage.Height - 64;
                widthHeightComboBoxSetByProgram = false;
                getFontName();

                loadMobileType();
                loadSetting();

                selectTools(ACTIVESELECTIONTOOL);
                boolCanDisposeWallPaper = true;
                boolSaveWallPaper = false;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0) MessageBox.Show("WallPaperPanel: " + exp.ToString());
            }
        }

        /// <summary>
        /// True while the picture has changes that are not saved.
        /// </summary>
        public bool IsSaveWallPaper
        {
            get
            {
                return boolSaveWallPaper;
            }
            set
            {
                boolSaveWallPaper = value;
            }
        }

        /// <summary>
        /// True when the picture can be thrown away without asking.
        /// </summary>
        public bool CanDisposeWallPaper
        {
            get
            {
                return boolCanDisposeWallPaper;
            }
            set
            {
                boolCanDisposeWallPaper = value;
            }
        }

        /// <summary>
        /// Puts the bitmap into the image descriptor.
        /// </summary>
        public static unsafe void bitmapToVicimage(Bitmap srcBitmap, vicwin.imgdes* resimg)
        {
            resimg->hBitmap = srcBitmap.GetHbitmap().ToInt64();
        }

        /// <summary>
        /// Reduces the colours to coolImage.ColorBit: 1 gives black and white, 8 gives 256 colours
        /// (3 bits red, 3 green, 2 blue), any other depth is left as it is. The result is a 32-bit
        /// bitmap, so it can still be drawn on; transparent parts become white.
        /// </summary>
        private unsafe void convertImageColorBit(ref Bitmap bmp)
        {
            try
            {
                if (bmp == null || (coolImage.ColorBit != 1 && coolImage.ColorBit != 8))
                    return;

                Bitmap result = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format32bppArgb);
                Graphics g = Graphics.FromImage(result);
                g.Clear(Color.White);
                g.DrawImage(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
                g.Dispose();

                BitmapData data = result.LockBits(new Rectangle(0, 0, result.Width, result.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                for (int y = 0; y < data.Height; y++)
                {
                    byte* p = (byte*)data.Scan0 + y * data.Stride;
                    for (int x = 0; x < data.Width; x++, p += 4)
                    {
                        if (coolImage.ColorBit == 1)
                        {
                            // Blue, green, red: a grey of 128 or more is white.
                            byte v = (byte)((p[2] * 299 + p[1] * 587 + p[0] * 114) / 1000 >= 128 ? 255 : 0);
                            p[0] = v;
                            p[1] = v;
                            p[2] = v;
                        }
                        else
                        {
                            p[0] = (byte)((p[0] >> 6) * 255 / 3);
                            p[1] = (byte)((p[1] >> 5) * 255 / 7);
                            p[2] = (byte)((p[2] >> 5) * 255 / 7);
                        }
                        p[3] = 255;
                    }
                }
                result.UnlockBits(data);
                bmp = result;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0) MessageBox.Show("convertImageColorBit: " + exp.ToString());
            }
        }

        /// <summary>
        /// Operations that give a new image. 1 rotates bitmap by angle degrees onto an image of the
        /// rotated bounds (white behind), fitted back to the canvas. 2 puts a 24-bit copy of bitmap
        /// into vimage, so the filters can work on a 1-bit picture.
        /// </summary>
        private unsafe void menu_processToNewImage(int index)
        {
            try
            {
                Graphics g;
                if (index == 1)
                {
                    Bitmap rotated;
                    fixed (vicwin.imgdes* img = &vimage)
                    {
                        bitmapToVicimage(bitmap, img);
                        int statuscode = vicwin.rotate(angle, img, img);
                        if (statuscode != 0)
                        {
                            error_handler(statuscode, "");
                            return;
                        }
                        rotated = vicimagetoBitmap(img);
                    }

                    Bitmap fitted = new Bitmap(coolImage.Width, coolImage.Height);
                    g = Graphics.FromImage(fitted);
                    g.DrawImage(rotated, new Rectangle(0, 0, coolImage.Width, coolImage.Height), new Rectangle(0, 0, rotated.Width, rotated.Height), GraphicsUnit.Pixel);
                    g.Dispose();
                    rotated.Dispose();

                    bitmap = fitted;
                    convertImageColorBit(ref bitmap);
                    setDirty();
                }
                else if (index == 2)
                {
                    Bitmap fullColor = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format24bppRgb);
                    g = Graphics.FromImage(fullColor);
                    g.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                    g.Dispose();
                    fixed (vicwin.imgdes* img = &vimage)
                    {
                        bitmapToVicimage(fullColor, img);
                    }
                    fullColor.Dispose();
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0) MessageBox.Show("menu_processToNewImage: " + exp.ToString());
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WallPaperPanel));
            this.newFileCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.openFileCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.saveFileCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.cutCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.copyCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.pasteCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.undoCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.redoCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.hFlipcoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.vflipCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.mirrorCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.rotateCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.blurCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.sharpenCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.brightnessToggleButton = new LormeVik.Library.CoolToggleButton.CoolToggleButton();
            this.templateToggleButton = new LormeVik.Library.CoolToggleButton.CoolToggleButton();
            this.selectionToggleButton = new LormeVik.Library.CoolToggleButton.CoolToggleButton();
            this.dropperToggleButton = new LormeVik.Library.CoolToggleButton.CoolToggleButton();
            this.zoomToggleButton = new LormeVik.Library.CoolToggleButton.CoolToggleButton();
            this.zoomOutToggleButton = new LormeVik.Library.CoolToggleButton.CoolToggleButton();
            this.brushToggleButton = new LormeVik.Library.CoolToggleButton.CoolToggleButton();
            this.eraserToggleButton = new LormeVik.Library.CoolToggleButton.CoolToggleButton();
            this.bucketToggleButton = new LormeVik.Library.CoolToggleButton.CoolToggleButton();
            this.typeToggleButton = new LormeVik.Library.CoolToggleButton.CoolToggleButton();
            this.lineToggleButton = new LormeVik.Library.CoolToggleButton.CoolToggleButton();
            this.rectangleToggleButton = new LormeVik.Library.CoolToggleButton.CoolToggleButton();
            this.ellipseToggleButton = new LormeVik.Library.CoolToggleButton.CoolToggleButton();
            this.colorLabel = new System.Windows.Forms.Label();
            this.backColorLabel = new System.Windows.Forms.Label();
            this.swapColorpictureBox = new System.Windows.Forms.PictureBox();
            this.brushPictureBox = new System.Windows.Forms.PictureBox();
            this.nudPenWidth = new System.Windows.Forms.NumericUpDown();
            this.canvasPanel = new System.Windows.Forms.Panel();
            this.internalPanel = new System.Windows.Forms.Panel();
            this.internalPictureBox = new System.Windows.Forms.PictureBox();
            this.mainPictureBox = new System.Windows.Forms.PictureBox();
            this.textBoxForMainPictureBox = new System.Windows.Forms.TextBox();
            this.animatedPanel = new LormeVik.WallPaperForm.AnimatedPanel();
            this.lblCoordinate = new System.Windows.Forms.Label();
            this.lblSize = new System.Windows.Forms.Label();
            this.lblZoomRatio = new System.Windows.Forms.Label();
            this.lblSelectionBoxSize = new System.Windows.Forms.Label();
            this.btnChangeFont = new System.Windows.Forms.Button();
            this.comboBoxMobileBrandName = new System.Windows.Forms.ComboBox();
            this.comboBoxMobileBrandNo = new System.Windows.Forms.ComboBox();
            this.pictureBoxWidth = new System.Windows.Forms.PictureBox();
            this.widthComboBoxStartpicturebox = new System.Windows.Forms.PictureBox();
            this.comboBoxWidth = new System.Windows.Forms.ComboBox();
            this.widthComboBoxEndpicturebox = new System.Windows.Forms.PictureBox();
            this.pictureBoxHeight = new System.Windows.Forms.PictureBox();
            this.heightComboBoxStartpicturebox = new System.Windows.Forms.PictureBox();
            this.comboBoxHeight = new System.Windows.Forms.ComboBox();
            this.heightComboBoxEndpicturebox = new System.Windows.Forms.PictureBox();
            this.WapPushMessageLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.imageSelectorPanel = new System.Windows.Forms.Panel();
            this.selectorPictureBox = new System.Windows.Forms.PictureBox();
            this.ImageSelectorZoomIncoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.ImageSelectorZoomOutcoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.ImageSelectorSelectAllcoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.ImageSelectorCropcoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.lblImageSelectorZoomRatio = new System.Windows.Forms.Label();
            this.lblImageSelectorPictureSize = new System.Windows.Forms.Label();
            this.lblSelectionSizeInImageSelector = new System.Windows.Forms.Label();
            this.nudZoomRatio = new System.Windows.Forms.NumericUpDown();
            this.chargeNotes = new LormeVik.Library.ChargeNotes.ChargeNotes(3);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnMidiHeader = new LormeVik.Library.CoolButton.CoolButton();
            this.txtBoxMidiFile = new System.Windows.Forms.TextBox();
            this.btnBrowseMidi = new LormeVik.Library.CoolButton.CoolButton();
            this.btnClearMidi = new LormeVik.Library.CoolButton.CoolButton();
            this.btnPlayMidi = new LormeVik.Library.CoolButton.CoolButton();
            this.btnVolumnDown = new LormeVik.Library.CoolButton.CoolButton();
            this.btnVolumnUp = new LormeVik.Library.CoolButton.CoolButton();
            this.txtBoxPeople = new System.Windows.Forms.TextBox();
            this.btnRecipient = new LormeVik.Library.CoolButton.CoolButton();
            this.txtWapPushMessage = new System.Windows.Forms.TextBox();
            this.btnConfirmSend = new LormeVik.Library.CoolButton.CoolButton();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer_for_drawText = new System.Windows.Forms.Timer(this.components);
            this.objMusicPlayer = new LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.MelrerelMusicPlayerPanel();
            ((System.ComponentModel.ISupportInitialize)(this.nudPenWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudZoomRatio)).BeginInit();
            this.canvasPanel.SuspendLayout();
            this.internalPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.imageSelectorPanel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // newFileCoolButton
            // 
            this.newFileCoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("newFileCoolButton.DisableImage")));
            this.newFileCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("newFileCoolButton.MouseDownImage")));
            this.newFileCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("newFileCoolButton.MouseOverImage")));
            this.newFileCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("newFileCoolButton.OriginalImage")));
            this.newFileCoolButton.Location = new System.Drawing.Point(4, 4);
            this.newFileCoolButton.Name = "newFileCoolButton";
            this.newFileCoolButton.Size = new System.Drawing.Size(26, 26);
            this.newFileCoolButton.Click += new System.EventHandler(this.newFileCoolButton_Click);
            // 
            // openFileCoolButton
            // 
            this.openFileCoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("openFileCoolButton.DisableImage")));
            this.openFileCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("openFileCoolButton.MouseDownImage")));
            this.openFileCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("openFileCoolButton.MouseOverImage")));
            this.openFileCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("openFileCoolButton.OriginalImage")));
            this.openFileCoolButton.Location = new System.Drawing.Point(32, 4);
            this.openFileCoolButton.Name = "openFileCoolButton";
            this.openFileCoolButton.Size = new System.Drawing.Size(26, 26);
            this.openFileCoolButton.Click += new System.EventHandler(this.openFileCoolButton_Click);
            // 
            // saveFileCoolButton
            // 
            this.saveFileCoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("saveFileCoolButton.DisableImage")));
            this.saveFileCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("saveFileCoolButton.MouseDownImage")));
            this.saveFileCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("saveFileCoolButton.MouseOverImage")));
            this.saveFileCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("saveFileCoolButton.OriginalImage")));
            this.saveFileCoolButton.Location = new System.Drawing.Point(60, 4);
            this.saveFileCoolButton.Name = "saveFileCoolButton";
            this.saveFileCoolButton.Size = new System.Drawing.Size(26, 26);
            this.saveFileCoolButton.Click += new System.EventHandler(this.saveFileCoolButton_Click);
            // 
            // cutCoolButton
            // 
            this.cutCoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("cutCoolButton.DisableImage")));
            this.cutCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("cutCoolButton.MouseDownImage")));
            this.cutCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("cutCoolButton.MouseOverImage")));
            this.cutCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("cutCoolButton.OriginalImage")));
            this.cutCoolButton.Location = new System.Drawing.Point(96, 4);
            this.cutCoolButton.Name = "cutCoolButton";
            this.cutCoolButton.Size = new System.Drawing.Size(26, 26);
            this.cutCoolButton.Click += new System.EventHandler(this.cutCoolButton_Click);
            // 
            // copyCoolButton
            // 
            this.copyCoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("copyCoolButton.DisableImage")));
            this.copyCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("copyCoolButton.MouseDownImage")));
            this.copyCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("copyCoolButton.MouseOverImage")));
            this.copyCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("copyCoolButton.OriginalImage")));
            this.copyCoolButton.Location = new System.Drawing.Point(124, 4);
            this.copyCoolButton.Name = "copyCoolButton";
            this.copyCoolButton.Size = new System.Drawing.Size(26, 26);
            this.copyCoolButton.Click += new System.EventHandler(this.copyCoolButton_Click);
            // 
            // pasteCoolButton
            // 
            this.pasteCoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("pasteCoolButton.DisableImage")));
            this.pasteCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("pasteCoolButton.MouseDownImage")));
            this.pasteCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("pasteCoolButton.MouseOverImage")));
            this.pasteCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("pasteCoolButton.OriginalImage")));
            this.pasteCoolButton.Location = new System.Drawing.Point(152, 4);
            this.pasteCoolButton.Name = "pasteCoolButton";
            this.pasteCoolButton.Size = new System.Drawing.Size(26, 26);
            this.pasteCoolButton.Click += new System.EventHandler(this.pasteCoolButton_Click);
            // 
            // undoCoolButton
            // 
            this.undoCoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("undoCoolButton.DisableImage")));
            this.undoCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("undoCoolButton.MouseDownImage")));
            this.undoCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("undoCoolButton.MouseOverImage")));
            this.undoCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("undoCoolButton.OriginalImage")));
            this.undoCoolButton.Location = new System.Drawing.Point(180, 4);
            this.undoCoolButton.Name = "undoCoolButton";
            this.undoCoolButton.Size = new System.Drawing.Size(26, 26);
            this.undoCoolButton.Click += new System.EventHandler(this.undoCoolButton_Click);
            // 
            // redoCoolButton
            // 
            this.redoCoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("redoCoolButton.DisableImage")));
            this.redoCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("redoCoolButton.MouseDownImage")));
            this.redoCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("redoCoolButton.MouseOverImage")));
            this.redoCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("redoCoolButton.OriginalImage")));
            this.redoCoolButton.Location = new System.Drawing.Point(208, 4);
            this.redoCoolButton.Name = "redoCoolButton";
            this.redoCoolButton.Size = new System.Drawing.Size(26, 26);
            this.redoCoolButton.Click += new System.EventHandler(this.redoCoolButton_Click);
            // 
            // hFlipcoolButton
            // 
            this.hFlipcoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("hFlipcoolButton.DisableImage")));
            this.hFlipcoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("hFlipcoolButton.MouseDownImage")));
            this.hFlipcoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("hFlipcoolButton.MouseOverImage")));
            this.hFlipcoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("hFlipcoolButton.OriginalImage")));
            this.hFlipcoolButton.Location = new System.Drawing.Point(244, 4);
            this.hFlipcoolButton.Name = "hFlipcoolButton";
            this.hFlipcoolButton.Size = new System.Drawing.Size(26, 26);
            this.hFlipcoolButton.Click += new System.EventHandler(this.hFlipcoolButton_Click);
            // 
            // vflipCoolButton
            // 
            this.vflipCoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("vflipCoolButton.DisableImage")));
            this.vflipCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("vflipCoolButton.MouseDownImage")));
            this.vflipCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("vflipCoolButton.MouseOverImage")));
            this.vflipCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("vflipCoolButton.OriginalImage")));
            this.vflipCoolButton.Location = new System.Drawing.Point(272, 4);
            this.vflipCoolButton.Name = "vflipCoolButton";
            this.vflipCoolButton.Size = new System.Drawing.Size(26, 26);
            this.vflipCoolButton.Click += new System.EventHandler(this.vflipCoolButton_Click);
            // 
            // mirrorCoolButton
            // 
            this.mirrorCoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("mirrorCoolButton.DisableImage")));
            this.mirrorCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("mirrorCoolButton.MouseDownImage")));
            this.mirrorCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("mirrorCoolButton.MouseOverImage")));
            this.mirrorCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("mirrorCoolButton.OriginalImage")));
            this.mirrorCoolButton.Location = new System.Drawing.Point(300, 4);
            this.mirrorCoolButton.Name = "mirrorCoolButton";
            this.mirrorCoolButton.Size = new System.Drawing.Size(26, 26);
            this.mirrorCoolButton.Click += new System.EventHandler(this.mirrorCoolButton_Click);
            // 
            // rotateCoolButton
            // 
            this.rotateCoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("rotateCoolButton.DisableImage")));
            this.rotateCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("rotateCoolButton.MouseDownImage")));
            this.rotateCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("rotateCoolButton.MouseOverImage")));
            this.rotateCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("rotateCoolButton.OriginalImage")));
            this.rotateCoolButton.Location = new System.Drawing.Point(328, 4);
            this.rotateCoolButton.Name = "rotateCoolButton";
            this.rotateCoolButton.Size = new System.Drawing.Size(26, 26);
            this.rotateCoolButton.Click += new System.EventHandler(this.rotateCoolButton_Click);
            // 
            // blurCoolButton
            // 
            this.blurCoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("blurCoolButton.DisableImage")));
            this.blurCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("blurCoolButton.MouseDownImage")));
            this.blurCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("blurCoolButton.MouseOverImage")));
            this.blurCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("blurCoolButton.OriginalImage")));
            this.blurCoolButton.Location = new System.Drawing.Point(356, 4);
            this.blurCoolButton.Name = "blurCoolButton";
            this.blurCoolButton.Size = new System.Drawing.Size(26, 26);
            this.blurCoolButton.Click += new System.EventHandler(this.blurCoolButton_Click);
            // 
            // sharpenCoolButton
            // 
            this.sharpenCoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("sharpenCoolButton.DisableImage")));
            this.sharpenCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("sharpenCoolButton.MouseDownImage")));
            this.sharpenCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("sharpenCoolButton.MouseOverImage")));
            this.sharpenCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("sharpenCoolButton.OriginalImage")));
            this.sharpenCoolButton.Location = new System.Drawing.Point(384, 4);
            this.sharpenCoolButton.Name = "sharpenCoolButton";
            this.sharpenCoolButton.Size = new System.Drawing.Size(26, 26);
            this.sharpenCoolButton.Click += new System.EventHandler(this.sharpenCoolButton_Click);
            // 
            // brightnessToggleButton
            // 
            this.brightnessToggleButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("brightnessToggleButton.DisableImage")));
            this.brightnessToggleButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("brightnessToggleButton.MouseDownImage")));
            this.brightnessToggleButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("brightnessToggleButton.MouseOverImage")));
            this.brightnessToggleButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("brightnessToggleButton.SelectedImage")));
            this.brightnessToggleButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("brightnessToggleButton.OriginalImage")));
            this.brightnessToggleButton.Location = new System.Drawing.Point(420, 4);
            this.brightnessToggleButton.Name = "brightnessToggleButton";
            this.brightnessToggleButton.Size = new System.Drawing.Size(26, 26);
            this.brightnessToggleButton.Click += new System.EventHandler(this.brightnessToggleButton_Click);
            // 
            // templateToggleButton
            // 
            this.templateToggleButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("templateToggleButton.DisableImage")));
            this.templateToggleButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("templateToggleButton.MouseDownImage")));
            this.templateToggleButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("templateToggleButton.MouseOverImage")));
            this.templateToggleButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("templateToggleButton.SelectedImage")));
            this.templateToggleButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("templateToggleButton.OriginalImage")));
            this.templateToggleButton.Location = new System.Drawing.Point(448, 4);
            this.templateToggleButton.Name = "templateToggleButton";
            this.templateToggleButton.Size = new System.Drawing.Size(26, 26);
            this.templateToggleButton.Click += new System.EventHandler(this.templateToggleButton_Click);
            // 
            // selectionToggleButton
            // 
            this.selectionToggleButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("selectionToggleButton.DisableImage")));
            this.selectionToggleButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("selectionToggleButton.MouseDownImage")));
            this.selectionToggleButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("selectionToggleButton.MouseOverImage")));
            this.selectionToggleButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("selectionToggleButton.SelectedImage")));
            this.selectionToggleButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("selectionToggleButton.OriginalImage")));
            this.selectionToggleButton.Location = new System.Drawing.Point(4, 40);
            this.selectionToggleButton.Name = "selectionToggleButton";
            this.selectionToggleButton.Size = new System.Drawing.Size(26, 26);
            this.selectionToggleButton.Click += new System.EventHandler(this.selectionToggleButton_Click);
            // 
            // dropperToggleButton
            // 
            this.dropperToggleButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("dropperToggleButton.DisableImage")));
            this.dropperToggleButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("dropperToggleButton.MouseDownImage")));
            this.dropperToggleButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("dropperToggleButton.MouseOverImage")));
            this.dropperToggleButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("dropperToggleButton.SelectedImage")));
            this.dropperToggleButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("dropperToggleButton.OriginalImage")));
            this.dropperToggleButton.Location = new System.Drawing.Point(32, 40);
            this.dropperToggleButton.Name = "dropperToggleButton";
            this.dropperToggleButton.Size = new System.Drawing.Size(26, 26);
            this.dropperToggleButton.Click += new System.EventHandler(this.dropperToggleButton_Click);
            // 
            // zoomToggleButton
            // 
            this.zoomToggleButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("zoomToggleButton.DisableImage")));
            this.zoomToggleButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("zoomToggleButton.MouseDownImage")));
            this.zoomToggleButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("zoomToggleButton.MouseOverImage")));
            this.zoomToggleButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("zoomToggleButton.SelectedImage")));
            this.zoomToggleButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("zoomToggleButton.OriginalImage")));
            this.zoomToggleButton.Location = new System.Drawing.Point(4, 68);
            this.zoomToggleButton.Name = "zoomToggleButton";
            this.zoomToggleButton.Size = new System.Drawing.Size(26, 26);
            this.zoomToggleButton.Click += new System.EventHandler(this.zoomToggleButton_Click);
            // 
            // zoomOutToggleButton
            // 
            this.zoomOutToggleButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("zoomOutToggleButton.DisableImage")));
            this.zoomOutToggleButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("zoomOutToggleButton.MouseDownImage")));
            this.zoomOutToggleButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("zoomOutToggleButton.MouseOverImage")));
            this.zoomOutToggleButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("zoomOutToggleButton.SelectedImage")));
            this.zoomOutToggleButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("zoomOutToggleButton.OriginalImage")));
            this.zoomOutToggleButton.Location = new System.Drawing.Point(32, 68);
            this.zoomOutToggleButton.Name = "zoomOutToggleButton";
            this.zoomOutToggleButton.Size = new System.Drawing.Size(26, 26);
            this.zoomOutToggleButton.Click += new System.EventHandler(this.zoomOutToggleButton_Click);
            // 
            // brushToggleButton
            // 
            this.brushToggleButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("brushToggleButton.DisableImage")));
            this.brushToggleButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("brushToggleButton.MouseDownImage")));
            this.brushToggleButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("brushToggleButton.MouseOverImage")));
            this.brushToggleButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("brushToggleButton.SelectedImage")));
            this.brushToggleButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("brushToggleButton.OriginalImage")));
            this.brushToggleButton.Location = new System.Drawing.Point(4, 96);
            this.brushToggleButton.Name = "brushToggleButton";
            this.brushToggleButton.Size = new System.Drawing.Size(26, 26);
            this.brushToggleButton.Click += new System.EventHandler(this.brushToggleButton_Click);
            // 
            // eraserToggleButton
            // 
            this.eraserToggleButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("eraserToggleButton.DisableImage")));
            this.eraserToggleButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("eraserToggleButton.MouseDownImage")));
            this.eraserToggleButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("eraserToggleButton.MouseOverImage")));
            this.eraserToggleButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("eraserToggleButton.SelectedImage")));
            this.eraserToggleButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("eraserToggleButton.OriginalImage")));
            this.eraserToggleButton.Location = new System.Drawing.Point(32, 96);
            this.eraserToggleButton.Name = "eraserToggleButton";
            this.eraserToggleButton.Size = new System.Drawing.Size(26, 26);
            this.eraserToggleButton.Click += new System.EventHandler(this.eraserToggleButton_Click);
            // 
            // bucketToggleButton
            // 
            this.bucketToggleButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("bucketToggleButton.DisableImage")));
            this.bucketToggleButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("bucketToggleButton.MouseDownImage")));
            this.bucketToggleButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("bucketToggleButton.MouseOverImage")));
            this.bucketToggleButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("bucketToggleButton.SelectedImage")));
            this.bucketToggleButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("bucketToggleButton.OriginalImage")));
            this.bucketToggleButton.Location = new System.Drawing.Point(4, 124);
            this.bucketToggleButton.Name = "bucketToggleButton";
            this.bucketToggleButton.Size = new System.Drawing.Size(26, 26);
            this.bucketToggleButton.Click += new System.EventHandler(this.bucketToggleButton_Click);
            // 
            // typeToggleButton
            // 
            this.typeToggleButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("typeToggleButton.DisableImage")));
            this.typeToggleButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("typeToggleButton.MouseDownImage")));
            this.typeToggleButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("typeToggleButton.MouseOverImage")));
            this.typeToggleButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("typeToggleButton.SelectedImage")));
            this.typeToggleButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("typeToggleButton.OriginalImage")));
            this.typeToggleButton.Location = new System.Drawing.Point(32, 124);
            this.typeToggleButton.Name = "typeToggleButton";
            this.typeToggleButton.Size = new System.Drawing.Size(26, 26);
            this.typeToggleButton.Click += new System.EventHandler(this.typeToggleButton_Click);
            // 
            // lineToggleButton
            // 
            this.lineToggleButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("lineToggleButton.DisableImage")));
            this.lineToggleButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("lineToggleButton.MouseDownImage")));
            this.lineToggleButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("lineToggleButton.MouseOverImage")));
            this.lineToggleButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("lineToggleButton.SelectedImage")));
            this.lineToggleButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("lineToggleButton.OriginalImage")));
            this.lineToggleButton.Location = new System.Drawing.Point(4, 152);
            this.lineToggleButton.Name = "lineToggleButton";
            this.lineToggleButton.Size = new System.Drawing.Size(26, 26);
            this.lineToggleButton.Click += new System.EventHandler(this.lineToggleButton_Click);
            // 
            // rectangleToggleButton
            // 
            this.rectangleToggleButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("rectangleToggleButton.DisableImage")));
            this.rectangleToggleButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("rectangleToggleButton.MouseDownImage")));
            this.rectangleToggleButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("rectangleToggleButton.MouseOverImage")));
            this.rectangleToggleButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("rectangleToggleButton.SelectedImage")));
            this.rectangleToggleButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("rectangleToggleButton.OriginalImage")));
            this.rectangleToggleButton.Location = new System.Drawing.Point(32, 152);
            this.rectangleToggleButton.Name = "rectangleToggleButton";
            this.rectangleToggleButton.Size = new System.Drawing.Size(26, 26);
            this.rectangleToggleButton.Click += new System.EventHandler(this.rectangleToggleButton_Click);
            // 
            // ellipseToggleButton
            // 
            this.ellipseToggleButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("ellipseToggleButton.DisableImage")));
            this.ellipseToggleButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("ellipseToggleButton.MouseDownImage")));
            this.ellipseToggleButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("ellipseToggleButton.MouseOverImage")));
            this.ellipseToggleButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("ellipseToggleButton.SelectedImage")));
            this.ellipseToggleButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("ellipseToggleButton.OriginalImage")));
            this.ellipseToggleButton.Location = new System.Drawing.Point(4, 180);
            this.ellipseToggleButton.Name = "ellipseToggleButton";
            this.ellipseToggleButton.Size = new System.Drawing.Size(26, 26);
            this.ellipseToggleButton.Click += new System.EventHandler(this.ellipseToggleButton_Click);
            // 
            // colorLabel
            // 
            this.colorLabel.BackColor = System.Drawing.Color.Black;
            this.colorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.colorLabel.Location = new System.Drawing.Point(4, 214);
            this.colorLabel.Name = "colorLabel";
            this.colorLabel.Size = new System.Drawing.Size(24, 24);
            this.colorLabel.Click += new System.EventHandler(this.colorLabel_Click);
            // 
            // backColorLabel
            // 
            this.backColorLabel.BackColor = System.Drawing.Color.White;
            this.backColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.backColorLabel.Location = new System.Drawing.Point(32, 214);
            this.backColorLabel.Name = "backColorLabel";
            this.backColorLabel.Size = new System.Drawing.Size(24, 24);
            this.backColorLabel.Click += new System.EventHandler(this.labelBackColor_Click);
            // 
            // swapColorpictureBox
            // 
            this.swapColorpictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.swapColorpictureBox.Location = new System.Drawing.Point(4, 242);
            this.swapColorpictureBox.Name = "swapColorpictureBox";
            this.swapColorpictureBox.Size = new System.Drawing.Size(52, 12);
            this.swapColorpictureBox.Click += new System.EventHandler(this.swapColorpictureBox_Click);
            // 
            // brushPictureBox
            // 
            this.brushPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.brushPictureBox.Location = new System.Drawing.Point(4, 262);
            this.brushPictureBox.Name = "brushPictureBox";
            this.brushPictureBox.Size = new System.Drawing.Size(20, 20);
            this.brushPictureBox.Click += new System.EventHandler(this.brushPictureBox_Click);
            // 
            // nudPenWidth
            // 
            this.nudPenWidth.Location = new System.Drawing.Point(26, 262);
            this.nudPenWidth.Maximum = new decimal(new int[] {20, 0, 0, 0});
            this.nudPenWidth.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.nudPenWidth.Name = "nudPenWidth";
            this.nudPenWidth.Size = new System.Drawing.Size(34, 20);
            this.nudPenWidth.Value = new decimal(new int[] {1, 0, 0, 0});
            this.nudPenWidth.Click += new System.EventHandler(this.nudPenWidth_Click);
            this.nudPenWidth.Leave += new System.EventHandler(this.nudPenWidth_Leave);
            this.nudPenWidth.ValueChanged += new System.EventHandler(this.nudPenWidth_ValueChanged);
            // 
            // canvasPanel
            // 
            this.canvasPanel.AutoScroll = true;
            this.canvasPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.canvasPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.canvasPanel.Controls.Add(this.internalPanel);
            this.canvasPanel.Controls.Add(this.animatedPanel);
            this.canvasPanel.Location = new System.Drawing.Point(64, 40);
            this.canvasPanel.Name = "canvasPanel";
            this.canvasPanel.Size = new System.Drawing.Size(290, 300);
            // 
            // internalPanel
            // 
            this.internalPanel.BackColor = System.Drawing.Color.White;
            this.internalPanel.Controls.Add(this.internalPictureBox);
            this.internalPanel.Controls.Add(this.mainPictureBox);
            this.internalPanel.Controls.Add(this.textBoxForMainPictureBox);
            this.internalPanel.Location = new System.Drawing.Point(0, 0);
            this.internalPanel.Name = "internalPanel";
            this.internalPanel.Size = new System.Drawing.Size(128, 128);
            // 
            // internalPictureBox
            // 
            this.internalPictureBox.Location = new System.Drawing.Point(0, 0);
            this.internalPictureBox.Name = "internalPictureBox";
            this.internalPictureBox.Size = new System.Drawing.Size(0, 0);
            this.internalPictureBox.Visible = false;
            this.internalPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.internalPictureBox_Paint);
            this.internalPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.internalPictureBox_MouseDown);
            this.internalPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.internalPictureBox_MouseMove);
            this.internalPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.internalPictureBox_MouseUp);
            // 
            // mainPictureBox
            // 
            this.mainPictureBox.BackColor = System.Drawing.Color.White;
            this.mainPictureBox.Location = new System.Drawing.Point(0, 0);
            this.mainPictureBox.Name = "mainPictureBox";
            this.mainPictureBox.Size = new System.Drawing.Size(128, 128);
            this.mainPictureBox.Click += new System.EventHandler(this.mainPictureBox_Click);
            this.mainPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.mainPictureBox_Paint);
            this.mainPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mainPictureBox_MouseDown);
            this.mainPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mainPictureBox_MouseMove);
            this.mainPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mainPictureBox_MouseUp);
            // 
            // textBoxForMainPictureBox
            // 
            this.textBoxForMainPictureBox.Location = new System.Drawing.Point(0, 0);
            this.textBoxForMainPictureBox.Name = "textBoxForMainPictureBox";
            this.textBoxForMainPictureBox.Size = new System.Drawing.Size(1, 1);
            this.textBoxForMainPictureBox.TabStop = false;
            // 
            // animatedPanel
            // 
            this.animatedPanel.Location = new System.Drawing.Point(0, 0);
            this.animatedPanel.Name = "animatedPanel";
            this.animatedPanel.Visible = false;
            this.animatedPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.animatedPanel_MouseDown);
            // 
            // lblCoordinate
            // 
            this.lblCoordinate.Location = new System.Drawing.Point(64, 344);
            this.lblCoordinate.Name = "lblCoordinate";
            this.lblCoordinate.Size = new System.Drawing.Size(70, 16);
            this.lblCoordinate.Text = "0,0";
            // 
            // lblSize
            // 
            this.lblSize.Location = new System.Drawing.Point(136, 344);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(70, 16);
            // 
            // lblZoomRatio
            // 
            this.lblZoomRatio.Location = new System.Drawing.Point(208, 344);
            this.lblZoomRatio.Name = "lblZoomRatio";
            this.lblZoomRatio.Size = new System.Drawing.Size(50, 16);
            // 
            // lblSelectionBoxSize
            // 
            this.lblSelectionBoxSize.Location = new System.Drawing.Point(260, 344);
            this.lblSelectionBoxSize.Name = "lblSelectionBoxSize";
            this.lblSelectionBoxSize.Size = new System.Drawing.Size(90, 16);
            this.lblSelectionBoxSize.Text = "0x0";
            // 
            // btnChangeFont
            // 
            this.btnChangeFont.Location = new System.Drawing.Point(64, 364);
            this.btnChangeFont.Name = "btnChangeFont";
            this.btnChangeFont.Size = new System.Drawing.Size(290, 24);
            this.btnChangeFont.Click += new System.EventHandler(this.btnChangeFont_Click);
            // 
            // comboBoxMobileBrandName
            // 
            this.comboBoxMobileBrandName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMobileBrandName.Location = new System.Drawing.Point(4, 394);
            this.comboBoxMobileBrandName.Name = "comboBoxMobileBrandName";
            this.comboBoxMobileBrandName.Size = new System.Drawing.Size(170, 21);
            this.comboBoxMobileBrandName.SelectedIndexChanged += new System.EventHandler(this.comboBoxMobileBrandName_SelectedIndexChanged);
            // 
            // comboBoxMobileBrandNo
            // 
            this.comboBoxMobileBrandNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMobileBrandNo.Location = new System.Drawing.Point(180, 394);
            this.comboBoxMobileBrandNo.Name = "comboBoxMobileBrandNo";
            this.comboBoxMobileBrandNo.Size = new System.Drawing.Size(174, 21);
            this.comboBoxMobileBrandNo.SelectedIndexChanged += new System.EventHandler(this.comboBoxMobileBrandNo_SelectedIndexChanged);
            // 
            // pictureBoxWidth
            // 
            this.pictureBoxWidth.Location = new System.Drawing.Point(4, 422);
            this.pictureBoxWidth.Name = "pictureBoxWidth";
            this.pictureBoxWidth.Size = new System.Drawing.Size(16, 21);
            // 
            // widthComboBoxStartpicturebox
            // 
            this.widthComboBoxStartpicturebox.Location = new System.Drawing.Point(20, 422);
            this.widthComboBoxStartpicturebox.Name = "widthComboBoxStartpicturebox";
            this.widthComboBoxStartpicturebox.Size = new System.Drawing.Size(4, 21);
            // 
            // comboBoxWidth
            // 
            this.comboBoxWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWidth.Location = new System.Drawing.Point(24, 422);
            this.comboBoxWidth.Name = "comboBoxWidth";
            this.comboBoxWidth.Size = new System.Drawing.Size(70, 21);
            this.comboBoxWidth.SelectedIndexChanged += new System.EventHandler(this.comboBoxWidth_SelectedIndexChanged);
            // 
            // widthComboBoxEndpicturebox
            // 
            this.widthComboBoxEndpicturebox.Location = new System.Drawing.Point(94, 422);
            this.widthComboBoxEndpicturebox.Name = "widthComboBoxEndpicturebox";
            this.widthComboBoxEndpicturebox.Size = new System.Drawing.Size(4, 21);
            // 
            // pictureBoxHeight
            // 
            this.pictureBoxHeight.Location = new System.Drawing.Point(110, 422);
            this.pictureBoxHeight.Name = "pictureBoxHeight";
            this.pictureBoxHeight.Size = new System.Drawing.Size(16, 21);
            // 
            // heightComboBoxStartpicturebox
            // 
            this.heightComboBoxStartpicturebox.Location = new System.Drawing.Point(126, 422);
            this.heightComboBoxStartpicturebox.Name = "heightComboBoxStartpicturebox";
            this.heightComboBoxStartpicturebox.Size = new System.Drawing.Size(4, 21);
            // 
            // comboBoxHeight
            // 
            this.comboBoxHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHeight.Location = new System.Drawing.Point(130, 422);
            this.comboBoxHeight.Name = "comboBoxHeight";
            this.comboBoxHeight.Size = new System.Drawing.Size(70, 21);
            this.comboBoxHeight.SelectedIndexChanged += new System.EventHandler(this.comboBoxHeight_SelectedIndexChanged);
            // 
            // heightComboBoxEndpicturebox
            // 
            this.heightComboBoxEndpicturebox.Location = new System.Drawing.Point(200, 422);
            this.heightComboBoxEndpicturebox.Name = "heightComboBoxEndpicturebox";
            this.heightComboBoxEndpicturebox.Size = new System.Drawing.Size(4, 21);
            // 
            // WapPushMessageLabel
            // 
            this.WapPushMessageLabel.Location = new System.Drawing.Point(4, 422);
            this.WapPushMessageLabel.Name = "WapPushMessageLabel";
            this.WapPushMessageLabel.Size = new System.Drawing.Size(350, 56);
            this.WapPushMessageLabel.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.imageSelectorPanel);
            this.groupBox1.Controls.Add(this.ImageSelectorZoomIncoolButton);
            this.groupBox1.Controls.Add(this.ImageSelectorZoomOutcoolButton);
            this.groupBox1.Controls.Add(this.ImageSelectorSelectAllcoolButton);
            this.groupBox1.Controls.Add(this.ImageSelectorCropcoolButton);
            this.groupBox1.Controls.Add(this.lblImageSelectorZoomRatio);
            this.groupBox1.Controls.Add(this.lblImageSelectorPictureSize);
            this.groupBox1.Controls.Add(this.lblSelectionSizeInImageSelector);
            this.groupBox1.Controls.Add(this.nudZoomRatio);
            this.groupBox1.Controls.Add(this.chargeNotes);
            this.groupBox1.Location = new System.Drawing.Point(360, 32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(390, 320);
            this.groupBox1.TabStop = false;
            // 
            // imageSelectorPanel
            // 
            this.imageSelectorPanel.AutoScroll = true;
            this.imageSelectorPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.imageSelectorPanel.Controls.Add(this.selectorPictureBox);
            this.imageSelectorPanel.Location = new System.Drawing.Point(10, 15);
            this.imageSelectorPanel.Name = "imageSelectorPanel";
            this.imageSelectorPanel.Size = new System.Drawing.Size(370, 270);
            // 
            // selectorPictureBox
            // 
            this.selectorPictureBox.Location = new System.Drawing.Point(0, 0);
            this.selectorPictureBox.Name = "selectorPictureBox";
            this.selectorPictureBox.Size = new System.Drawing.Size(0, 0);
            this.selectorPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.selectorPictureBox_Paint);
            this.selectorPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.selectorPictureBox_MouseUp);
            // 
            // ImageSelectorZoomIncoolButton
            // 
            this.ImageSelectorZoomIncoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorZoomIncoolButton.DisableImage")));
            this.ImageSelectorZoomIncoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorZoomIncoolButton.MouseDownImage")));
            this.ImageSelectorZoomIncoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorZoomIncoolButton.MouseOverImage")));
            this.ImageSelectorZoomIncoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorZoomIncoolButton.OriginalImage")));
            this.ImageSelectorZoomIncoolButton.Location = new System.Drawing.Point(10, 290);
            this.ImageSelectorZoomIncoolButton.Name = "ImageSelectorZoomIncoolButton";
            this.ImageSelectorZoomIncoolButton.Size = new System.Drawing.Size(40, 24);
            this.ImageSelectorZoomIncoolButton.Click += new System.EventHandler(this.ImageSelectorZoomIncoolButton_Click);
            // 
            // ImageSelectorZoomOutcoolButton
            // 
            this.ImageSelectorZoomOutcoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorZoomOutcoolButton.DisableImage")));
            this.ImageSelectorZoomOutcoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorZoomOutcoolButton.MouseDownImage")));
            this.ImageSelectorZoomOutcoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorZoomOutcoolButton.MouseOverImage")));
            this.ImageSelectorZoomOutcoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorZoomOutcoolButton.OriginalImage")));
            this.ImageSelectorZoomOutcoolButton.Location = new System.Drawing.Point(60, 290);
            this.ImageSelectorZoomOutcoolButton.Name = "ImageSelectorZoomOutcoolButton";
            this.ImageSelectorZoomOutcoolButton.Size = new System.Drawing.Size(40, 24);
            this.ImageSelectorZoomOutcoolButton.Click += new System.EventHandler(this.ImageSelectorZoomOutcoolButton_Click);
            // 
            // ImageSelectorSelectAllcoolButton
            // 
            this.ImageSelectorSelectAllcoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorSelectAllcoolButton.DisableImage")));
            this.ImageSelectorSelectAllcoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorSelectAllcoolButton.MouseDownImage")));
            this.ImageSelectorSelectAllcoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorSelectAllcoolButton.MouseOverImage")));
            this.ImageSelectorSelectAllcoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorSelectAllcoolButton.OriginalImage")));
            this.ImageSelectorSelectAllcoolButton.Location = new System.Drawing.Point(250, 290);
            this.ImageSelectorSelectAllcoolButton.Name = "ImageSelectorSelectAllcoolButton";
            this.ImageSelectorSelectAllcoolButton.Size = new System.Drawing.Size(40, 24);
            this.ImageSelectorSelectAllcoolButton.Click += new System.EventHandler(this.ImageSelectorSelectAllcoolButton_Click);
            // 
            // ImageSelectorCropcoolButton
            // 
            this.ImageSelectorCropcoolButton.DisableImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorCropcoolButton.DisableImage")));
            this.ImageSelectorCropcoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorCropcoolButton.MouseDownImage")));
            this.ImageSelectorCropcoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorCropcoolButton.MouseOverImage")));
            this.ImageSelectorCropcoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("ImageSelectorCropcoolButton.OriginalImage")));
            this.ImageSelectorCropcoolButton.Location = new System.Drawing.Point(340, 290);
            this.ImageSelectorCropcoolButton.Name = "ImageSelectorCropcoolButton";
            this.ImageSelectorCropcoolButton.Size = new System.Drawing.Size(40, 24);
            this.ImageSelectorCropcoolButton.Click += new System.EventHandler(this.ImageSelectorCropcoolButton_Click);
            // 
            // lblImageSelectorZoomRatio
            // 
            this.lblImageSelectorZoomRatio.Location = new System.Drawing.Point(105, 294);
            this.lblImageSelectorZoomRatio.Name = "lblImageSelectorZoomRatio";
            this.lblImageSelectorZoomRatio.Size = new System.Drawing.Size(45, 16);
            this.lblImageSelectorZoomRatio.Text = "100%";
            // 
            // lblImageSelectorPictureSize
            // 
            this.lblImageSelectorPictureSize.Location = new System.Drawing.Point(150, 294);
            this.lblImageSelectorPictureSize.Name = "lblImageSelectorPictureSize";
            this.lblImageSelectorPictureSize.Size = new System.Drawing.Size(90, 16);
            this.lblImageSelectorPictureSize.Text = "0x0";
            // 
            // lblSelectionSizeInImageSelector
            // 
            this.lblSelectionSizeInImageSelector.Location = new System.Drawing.Point(245, 294);
            this.lblSelectionSizeInImageSelector.Name = "lblSelectionSizeInImageSelector";
            this.lblSelectionSizeInImageSelector.Size = new System.Drawing.Size(90, 16);
            this.lblSelectionSizeInImageSelector.Text = "0x0";
            // 
            // nudZoomRatio
            // 
            this.nudZoomRatio.DecimalPlaces = 1;
            this.nudZoomRatio.Location = new System.Drawing.Point(105, 290);
            this.nudZoomRatio.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.nudZoomRatio.Maximum = new decimal(new int[] {100, 0, 0, 0});
            this.nudZoomRatio.Name = "nudZoomRatio";
            this.nudZoomRatio.Size = new System.Drawing.Size(45, 20);
            this.nudZoomRatio.Value = new decimal(new int[] {100, 0, 0, 0});
            this.nudZoomRatio.Visible = false;
            this.nudZoomRatio.Click += new System.EventHandler(this.nudZoomRatio_Click);
            this.nudZoomRatio.ValueChanged += new System.EventHandler(this.nudZoomRatio_ValueChanged);
            // 
            // chargeNotes
            // 
            this.chargeNotes.Location = new System.Drawing.Point(15, 306);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnMidiHeader);
            this.groupBox2.Controls.Add(this.txtBoxMidiFile);
            this.groupBox2.Controls.Add(this.btnBrowseMidi);
            this.groupBox2.Controls.Add(this.btnClearMidi);
            this.groupBox2.Controls.Add(this.btnPlayMidi);
            this.groupBox2.Controls.Add(this.btnVolumnDown);
            this.groupBox2.Controls.Add(this.btnVolumnUp);
            this.groupBox2.Location = new System.Drawing.Point(360, 354);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(390, 52);
            this.groupBox2.TabStop = false;
            // 
            // btnMidiHeader
            // 
            this.btnMidiHeader.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnMidiHeader.DisableImage")));
            this.btnMidiHeader.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnMidiHeader.MouseDownImage")));
            this.btnMidiHeader.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnMidiHeader.MouseOverImage")));
            this.btnMidiHeader.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnMidiHeader.OriginalImage")));
            this.btnMidiHeader.Location = new System.Drawing.Point(8, 18);
            this.btnMidiHeader.Name = "btnMidiHeader";
            this.btnMidiHeader.Size = new System.Drawing.Size(26, 26);
            this.btnMidiHeader.Click += new System.EventHandler(this.btnMidiHeader_Click);
            // 
            // txtBoxMidiFile
            // 
            this.txtBoxMidiFile.Location = new System.Drawing.Point(38, 20);
            this.txtBoxMidiFile.Name = "txtBoxMidiFile";
            this.txtBoxMidiFile.ReadOnly = true;
            this.txtBoxMidiFile.Size = new System.Drawing.Size(200, 21);
            // 
            // btnBrowseMidi
            // 
            this.btnBrowseMidi.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnBrowseMidi.DisableImage")));
            this.btnBrowseMidi.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnBrowseMidi.MouseDownImage")));
            this.btnBrowseMidi.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnBrowseMidi.MouseOverImage")));
            this.btnBrowseMidi.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnBrowseMidi.OriginalImage")));
            this.btnBrowseMidi.Location = new System.Drawing.Point(242, 18);
            this.btnBrowseMidi.Name = "btnBrowseMidi";
            this.btnBrowseMidi.Size = new System.Drawing.Size(26, 26);
            this.btnBrowseMidi.Click += new System.EventHandler(this.btnBrowseMidi_Click);
            // 
            // btnClearMidi
            // 
            this.btnClearMidi.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnClearMidi.DisableImage")));
            this.btnClearMidi.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnClearMidi.MouseDownImage")));
            this.btnClearMidi.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnClearMidi.MouseOverImage")));
            this.btnClearMidi.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnClearMidi.OriginalImage")));
            this.btnClearMidi.Location = new System.Drawing.Point(270, 18);
            this.btnClearMidi.Name = "btnClearMidi";
            this.btnClearMidi.Size = new System.Drawing.Size(26, 26);
            this.btnClearMidi.Click += new System.EventHandler(this.btnClearMidi_Click);
            // 
            // btnPlayMidi
            // 
            this.btnPlayMidi.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnPlayMidi.DisableImage")));
            this.btnPlayMidi.Location = new System.Drawing.Point(298, 18);
            this.btnPlayMidi.Name = "btnPlayMidi";
            this.btnPlayMidi.Size = new System.Drawing.Size(26, 26);
            this.btnPlayMidi.Click += new System.EventHandler(this.btnPlayMidi_Click);
            // 
            // btnVolumnDown
            // 
            this.btnVolumnDown.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnVolumnDown.DisableImage")));
            this.btnVolumnDown.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnVolumnDown.MouseDownImage")));
            this.btnVolumnDown.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnVolumnDown.MouseOverImage")));
            this.btnVolumnDown.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnVolumnDown.OriginalImage")));
            this.btnVolumnDown.Location = new System.Drawing.Point(330, 18);
            this.btnVolumnDown.Name = "btnVolumnDown";
            this.btnVolumnDown.Size = new System.Drawing.Size(26, 26);
            this.btnVolumnDown.Click += new System.EventHandler(this.btnVolumnDown_Click);
            // 
            // btnVolumnUp
            // 
            this.btnVolumnUp.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnVolumnUp.DisableImage")));
            this.btnVolumnUp.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnVolumnUp.MouseDownImage")));
            this.btnVolumnUp.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnVolumnUp.MouseOverImage")));
            this.btnVolumnUp.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnVolumnUp.OriginalImage")));
            this.btnVolumnUp.Location = new System.Drawing.Point(358, 18);
            this.btnVolumnUp.Name = "btnVolumnUp";
            this.btnVolumnUp.Size = new System.Drawing.Size(26, 26);
            this.btnVolumnUp.Click += new System.EventHandler(this.btnVolumnUp_Click);
            // 
            // txtBoxPeople
            // 
            this.txtBoxPeople.Location = new System.Drawing.Point(360, 416);
            this.txtBoxPeople.Name = "txtBoxPeople";
            this.txtBoxPeople.Size = new System.Drawing.Size(300, 21);
            this.txtBoxPeople.TextChanged += new System.EventHandler(this.txtBoxPeople_TextChanged);
            this.txtBoxPeople.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBoxPeople_KeyPress);
            this.txtBoxPeople.Leave += new System.EventHandler(this.txtBoxPeople_Leave);
            // 
            // btnRecipient
            // 
            this.btnRecipient.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.DisableImage")));
            this.btnRecipient.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.MouseDownImage")));
            this.btnRecipient.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.MouseOverImage")));
            this.btnRecipient.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.OriginalImage")));
            this.btnRecipient.Location = new System.Drawing.Point(668, 414);
            this.btnRecipient.Name = "btnRecipient";
            this.btnRecipient.Size = new System.Drawing.Size(80, 26);
            this.btnRecipient.Click += new System.EventHandler(this.btnRecipient_Click);
            // 
            // txtWapPushMessage
            // 
            this.txtWapPushMessage.Location = new System.Drawing.Point(360, 446);
            this.txtWapPushMessage.Multiline = true;
            this.txtWapPushMessage.Name = "txtWapPushMessage";
            this.txtWapPushMessage.Size = new System.Drawing.Size(300, 34);
            this.txtWapPushMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWapPushMessage_KeyPress);
            this.txtWapPushMessage.MouseEnter += new System.EventHandler(this.txtWapPushMessage_MouseEnter);
            this.txtWapPushMessage.MouseLeave += new System.EventHandler(this.txtWapPushMessage_MouseLeave);
            // 
            // btnConfirmSend
            // 
            this.btnConfirmSend.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.DisableImage")));
            this.btnConfirmSend.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.MouseDownImage")));
            this.btnConfirmSend.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.MouseOverImage")));
            this.btnConfirmSend.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.OriginalImage")));
            this.btnConfirmSend.Location = new System.Drawing.Point(668, 450);
            this.btnConfirmSend.Name = "btnConfirmSend";
            this.btnConfirmSend.Size = new System.Drawing.Size(80, 26);
            this.btnConfirmSend.Click += new System.EventHandler(this.btnConfirmSend_Click);
            // 
            // timer_for_drawText
            // 
            this.timer_for_drawText.Interval = 500;
            this.timer_for_drawText.Tick += new System.EventHandler(this.timer_for_drawText_Tick);
            // 
            // objMusicPlayer
            // 
            this.objMusicPlayer.Location = new System.Drawing.Point(0, 0);
            this.objMusicPlayer.Name = "objMusicPlayer";
            this.objMusicPlayer.Visible = false;
            // 
            // WallPaperPanel
            // 
            this.AllowDrop = true;
            this.Controls.Add(this.newFileCoolButton);
            this.Controls.Add(this.openFileCoolButton);
            this.Controls.Add(this.saveFileCoolButton);
            this.Controls.Add(this.cutCoolButton);
            this.Controls.Add(this.copyCoolButton);
            this.Controls.Add(this.pasteCoolButton);
            this.Controls.Add(this.undoCoolButton);
            this.Controls.Add(this.redoCoolButton);
            this.Controls.Add(this.hFlipcoolButton);
            this.Controls.Add(this.vflipCoolButton);
            this.Controls.Add(this.mirrorCoolButton);
            this.Controls.Add(this.rotateCoolButton);
            this.Controls.Add(this.blurCoolButton);
            this.Controls.Add(this.sharpenCoolButton);
            this.Controls.Add(this.brightnessToggleButton);
            this.Controls.Add(this.templateToggleButton);
            this.Controls.Add(this.selectionToggleButton);
            this.Controls.Add(this.dropperToggleButton);
            this.Controls.Add(this.zoomToggleButton);
            this.Controls.Add(this.zoomOutToggleButton);
            this.Controls.Add(this.brushToggleButton);
            this.Controls.Add(this.eraserToggleButton);
            this.Controls.Add(this.bucketToggleButton);
            this.Controls.Add(this.typeToggleButton);
            this.Controls.Add(this.lineToggleButton);
            this.Controls.Add(this.rectangleToggleButton);
            this.Controls.Add(this.ellipseToggleButton);
            this.Controls.Add(this.colorLabel);
            this.Controls.Add(this.backColorLabel);
            this.Controls.Add(this.swapColorpictureBox);
            this.Controls.Add(this.brushPictureBox);
            this.Controls.Add(this.nudPenWidth);
            this.Controls.Add(this.canvasPanel);
            this.Controls.Add(this.lblCoordinate);
            this.Controls.Add(this.lblSize);
            this.Controls.Add(this.lblZoomRatio);
            this.Controls.Add(this.lblSelectionBoxSize);
            this.Controls.Add(this.btnChangeFont);
            this.Controls.Add(this.comboBoxMobileBrandName);
            this.Controls.Add(this.comboBoxMobileBrandNo);
            this.Controls.Add(this.WapPushMessageLabel);
            this.Controls.Add(this.pictureBoxWidth);
            this.Controls.Add(this.widthComboBoxStartpicturebox);
            this.Controls.Add(this.comboBoxWidth);
            this.Controls.Add(this.widthComboBoxEndpicturebox);
            this.Controls.Add(this.pictureBoxHeight);
            this.Controls.Add(this.heightComboBoxStartpicturebox);
            this.Controls.Add(this.comboBoxHeight);
            this.Controls.Add(this.heightComboBoxEndpicturebox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.txtBoxPeople);
            this.Controls.Add(this.btnRecipient);
            this.Controls.Add(this.txtWapPushMessage);
            this.Controls.Add(this.btnConfirmSend);
            this.Controls.Add(this.objMusicPlayer);
            this.Name = "WallPaperPanel";
            this.Size = new System.Drawing.Size(755, 485);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.WallPaperPanel_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.WallPaperPanel_DragEnter);
            this.Disposed += new System.EventHandler(this.WallPaperPanel_Disposed);
            ((System.ComponentModel.ISupportInitialize)(this.nudPenWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudZoomRatio)).EndInit();
            this.canvasPanel.ResumeLayout(false);
            this.internalPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.imageSelectorPanel.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
