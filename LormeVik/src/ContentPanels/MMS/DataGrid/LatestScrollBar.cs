/*
 * Draws a vertical scroll bar from bitmap pieces and uses it to drive a LatestDataGrid. The up
 * arrow, thumb, shaft above the thumb, shaft below it and down arrow each keep a hit rectangle in
 * the Info array: Draw lays them out, the Draw_ methods repaint and update them, and CursorPOS
 * tests the mouse against them. Presses, drags, wheel turns and arrow or page keys change Value
 * through the Move_ methods or ThumbMover, which place the thumb in proportion to Value over
 * Maximum and raise Scroll. The PageUp and PageDown timers repeat a step while a button or key is
 * held, first after 500 ms and then every 50 ms. Most handlers then move the grid with
 * scrollToRow(Value), so setDataGrid must be called first, and a property setter must run Draw
 * before the first run-time paint, because ReDraw only reads Info.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

#endregion

namespace LormeVik.ContentPanels.MMS.DataGrid {
    /// <summary>
    /// ScrollBar.cs
    /// This control allows user interact with Datagrid content.
    /// If there is pop-up menu while Datagrid displays its rows' content, this control allow user to interact Datagrid content even pop-up menu open.
    /// </summary>
    public class LatestScrollBar : UserControl {
        #region Enums

        /// <summary>
        /// Only None, OnMouseMove and OnMouseDown are handled by the Draw_ methods; any other value
        /// leaves both Info and the screen unchanged, apart from the zero-height thumb case.
        /// </summary>
        public enum ControlEvents {
            None,
            OnClick,
            OnKeyDown,
            OnKeyPress,
            OnKeyUp,
            OnMouseDown,
            OnMouseEnter,
            OnMouseHover,
            OnMouseLeave,
            OnMouseMove,
            OnMouseUp
        } //ControlEvents

        public enum OrientationMode {
            HORIZONTAL,
            VERTICAL
        } //OrientationMode

        #endregion

        #region Global Var

        /// <summary>
        /// Grid that the mouse, key-up and wheel handlers move to the row equal to Value; it must
        /// be set through setDataGrid before any input reaches the control.
        /// </summary>
        private LatestDataGrid myDataGrid;
        /// <summary>
        /// Rows the grid shows and rows it holds. Input handlers act only while the total is at
        /// least the shown count, and both start at zero, so that test passes until they are set.
        /// </summary>
        private int intRowsDisplay;
        private int intTotalNumOfRows;

        private Container components = null;
        /// <summary>
        /// Loaded once in the constructor: thumb caps and middle tiles in normal and pressed form,
        /// arrow images in normal and pressed form, and two images for each shaft.
        /// </summary>
        private Bitmap bitmapTop;
        private Bitmap bitmapMiddle;
        private Bitmap bitmapMiddleMouseDown;
        private Bitmap bitmapBottom;
        private Bitmap bitmapArrowUp;
        private Bitmap bitmapArrowUpMouseDown;
        private Bitmap bitmapArrowDown;
        private Bitmap bitmapArrowDownMouseDown;
        private Bitmap bitmapUp;
        private Bitmap bitmapDown;
        private Bitmap bitmapUpRepeat;
        private Bitmap bitmapDownRepeat;
        /// <summary>
        /// Backing delegate for Scroll, invoked after each step of the Move_ methods and
        /// ThumbMover.
        /// </summary>
        private ScrollEventHandler scrollHandlers; //Delegate
        /// <summary>
        /// Repeat timers for upward and downward steps while a press is held; Draw replaces them,
        /// so they do not exist before Draw runs.
        /// </summary>
        private Timer PageUp;
        private Timer PageDown;
        /// <summary>
        /// Rectangles by index: 0 a zero-size entry, 1 thumb, 2 shaft above, 3 shaft below, 4 down
        /// arrow, 5 up arrow. Every switch on a region in this class uses these indexes.
        /// </summary>
        private ControlInfo[] Info;

        /// <summary>
        /// Chooses the step used by the repeat timers: true means a shaft press stepping by
        /// LargeChange, false means an arrow or key stepping by SmallChange.
        /// </summary>
        private bool ShaftMovingUp = false;
        private bool ShaftMovingDown = false;
        /// <summary>
        /// Index of the Info region the cursor was last over, 0 for none. Mouse up and leave use it
        /// to know which press to stop, and it stays fixed during a press because OnMouseMove
        /// returns before updating it.
        /// </summary>
        private int CurrentMouseMove = 0;
        /// <summary>
        /// Set on any press and cleared on mouse up; while it is set, hover tracking is skipped.
        /// </summary>
        private bool MouseDownNow = false;
        /// <summary>
        /// True from a press on the thumb until mouse up; mouse moves then drag the thumb through
        /// ThumbMover.
        /// </summary>
        private bool ThumbMoving = false;
        /// <summary>
        /// Client Y of the cursor at the press or at the last free drag step; ThumbMover moves the
        /// thumb by the cursor's travel since this value.
        /// </summary>
        private int MeterY = 0;

        /// <summary>
        /// Backing values for the properties; the defaults give a 0 to 100 range with steps of 1
        /// and 10.
        /// </summary>
        private int P_LargeChange = 10;
        private int P_Maximum = 100;
        private int P_Minimum = 0;
        private int P_SmallChange = 1;
        private int P_Value = 0;
        private OrientationMode P_Orientation = OrientationMode.VERTICAL;



        #endregion

        #region Constructor
        /// <summary>
        /// Loads the twelve skin images from resources embedded in this assembly, so each name must
        /// match an embedded resource exactly. No layout is built here: Info and the timers exist
        /// only after Draw runs.
        /// </summary>
        public LatestScrollBar() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            // Instantiate Images
            bitmapTop = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.top.bmp")));
            bitmapMiddle = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.middle.bmp")));
            bitmapMiddleMouseDown = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.middleMouseDown.bmp")));
            bitmapBottom = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.bottom.bmp")));
            bitmapArrowUp = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowUp.bmp")));
            bitmapArrowUpMouseDown = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowUpMouseDown.bmp")));
            bitmapArrowDown = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowDown.bmp")));
            bitmapArrowDownMouseDown = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowDownMouseDown.bmp")));
            bitmapUp = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.up.bmp")));
            bitmapDown = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.down.bmp")));
            bitmapUpRepeat = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.up_repeat.png")));
            bitmapDownRepeat = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.down_repeat.png")));
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.Name = "CoolScrollBar";
            this.Size = new System.Drawing.Size(16, 330);
        }

        #endregion

        #region Public

        /// <summary>
        /// Sets Value and then steps one SmallChange up, so the result is one step below the
        /// argument: with newValue 5 and SmallChange 1, Value ends at 4 and the thumb and Scroll
        /// follow. With newValue 0, Value stays 0, nothing is redrawn and Scroll is not raised.
        /// </summary>
        public void scrollUp(int newValue) {
            if (intTotalNumOfRows >= intRowsDisplay)
            {
                Value = newValue;
                this.Move_ThumbUp();
            }
        }
        /// <summary>
        /// Mirror of scrollUp: the result is newValue plus SmallChange, capped at Maximum. If
        /// newValue is already Maximum or above, only Value changes; nothing is drawn and Scroll is
        /// not raised.
        /// </summary>
        public void scrollDown(int newValue) {
            if (intTotalNumOfRows >= intRowsDisplay)
            {
                Value = newValue;
                this.Move_ThumbDown();
            }
        }
        public void setDataGrid(LatestDataGrid myDataGrid) {
            this.myDataGrid = myDataGrid;
        }
        /// <summary>
        /// Together with setTotalNumOfRow, feeds the row-count guard on the input handlers; nothing
        /// is redrawn here.
        /// </summary>
        public void setRowsDisplay(int intRowsDisplay) {
            this.intRowsDisplay = intRowsDisplay;
        }
        public void setTotalNumOfRow(int intTotalNumOfRows) {
            this.intTotalNumOfRows = intTotalNumOfRows;
        }
        #endregion

        #region Events

        /// <summary>
        /// Takes no arguments, so handlers read Value to learn the new position. ThumbMover raises
        /// it on every free drag step, even when the position is unchanged, but not when the thumb
        /// is already pinned at an end.
        /// </summary>
        public delegate void ScrollEventHandler();
        public event ScrollEventHandler Scroll {
            add { scrollHandlers += value; }
            // ReSharper disable once DelegateSubtraction
            remove { scrollHandlers -= value; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Like every setter here except Value's, a change runs Draw, which rebuilds the layout,
        /// replaces the timers and resets Value to 0.
        /// </summary>
        public int LargeChange {
            get { return P_LargeChange; }
            set { P_LargeChange = value; Draw();
            }
        }

        /// <summary>
        /// Also the divisor for thumb placement in the Move_ methods and the scale for Value in
        /// ThumbMover.
        /// </summary>
        public int Maximum {
            get { return P_Maximum; }
            set { P_Maximum = value; Draw();
            }
        }

        public int Minimum {
            get { return P_Minimum; }
            set { P_Minimum = value; Draw();
            }
        }

        public int SmallChange {
            get { return P_SmallChange; }
            set { P_SmallChange = value; Draw();
            }
        }

        /// <summary>
        /// Unlike the other setters, this one neither clamps nor redraws; the thumb moves only when
        /// a Move_ method or ThumbMover places it.
        /// </summary>
        public int Value {
            get { return P_Value; }
            set { P_Value = value; }
        }

        public OrientationMode Orientation {
            get { return P_Orientation; }
            set { P_Orientation = value; Draw();
            }
        }
        #endregion

        #region Other Private Methods

        /// <summary>
        /// Builds the whole layout from scratch and paints it with the thumb at the top. With the
        /// default 16 by 330 size and the fixed 50-pixel thumb: up arrow at 0 to 16, thumb at 17 to
        /// 67, an empty shaft above at 17, shaft below from 68 with height 330 - 34 - 51 = 245, and
        /// down arrow from 313.
        /// </summary>
        private void Draw() {
            // The thumb is placed at the top below, so Value is reset to match it; setting any of
            // the range properties therefore loses the current position.
            Value = 0;
            Info = new ControlInfo[6];
            Info[0] = new ControlInfo();
            Info[1] = new ControlInfo();
            Info[2] = new ControlInfo();
            Info[3] = new ControlInfo();
            Info[4] = new ControlInfo();
            Info[5] = new ControlInfo();

            // Fresh disabled timers with a 500 ms first delay, which the tick handlers shorten to
            // 50 ms for repeats.
            PageUp = new Timer();
            PageDown = new Timer();
            PageUp.Tick += PageUp_Tick;
            PageDown.Tick += PageDown_Tick;
            PageUp.Enabled = false;
            PageUp.Interval = 500;//500 ms
            PageDown.Enabled = false;
            PageDown.Interval = 500;//500 ms

            // All
            int X = 0;
            int Y = 0;
            int H = 0;
            int W = 0;
            // Entry 0 has zero width, so no X can satisfy X >= 0 and X < 0 in CursorPOS; it never
            // matches, and 0 doubles as the no-region result.
            Info[0].X = X;
            Info[0].Y = Y;
            Info[0].H = H;
            Info[0].W = W;
            Info[0].X2 = X + W;
            Info[0].Y2 = Y + H;
            Info[0].Name = "ALL";

            // Thumb
            int tH = Get_Thumb_Height();
            X = 0;
            // 17 is the up arrow's 16 pixels plus a one-pixel gap; the same constant marks the top
            // of the track throughout the class.
            Y = 17;
            H = tH;
            W = Width;
            Info[1].X = X;
            Info[1].Y = Y;
            Info[1].H = H;
            Info[1].W = W;
            Info[1].X2 = X + W;
            Info[1].Y2 = Y + H;
            Info[1].Name = "Thumb";
            Draw_Thumb(X, Y, W, H, ControlEvents.None);

            // Shaft Above
            X = 0;
            Y = 17;
            H = 0;
            W = Width;
            Info[2].X = X;
            Info[2].Y = Y;
            Info[2].H = H;
            Info[2].W = W;
            Info[2].X2 = X + W;
            Info[2].Y2 = Y + H;
            Info[2].Name = "Shaft Above";
            Draw_Shaft_Above(X, Y, W, H, ControlEvents.None);

            // Adds a one-pixel gap between the thumb and the shaft below, matching the + 1 in the
            // Move_ methods and ThumbMover; a zero-height thumb gets no gap.
            if (tH > 0) {
                tH++;
            }

            // Shaft Below
            X = 0;
            Y = 17 + tH;
            // The shaft below fills what is left: the height minus both 17-pixel arrow slots, the
            // thumb and the gap.
            H = Height - 17 - 17 - tH;
            W = Width;
            Info[3].X = X;
            Info[3].Y = Y;
            Info[3].H = H;
            Info[3].W = W;
            Info[3].X2 = X + W;
            Info[3].Y2 = Y + H;
            Info[3].Name = "Shaft Below";
            Draw_Shaft_Below(X, Y, W, H, ControlEvents.None);

            // Arrow Down
            X = 0;
            // The down arrow takes the last 17 pixels and is drawn 16 tall, plus the two extra
            // pixels Draw_Arrow_Down adds.
            Y = Height - 17;
            H = 16;
            W = Width;
            Info[4].X = X;
            Info[4].Y = Y;
            Info[4].H = H;
            Info[4].W = W;
            Info[4].X2 = X + W;
            Info[4].Y2 = Y + H;
            Info[4].Name = "Arrow Down";
            Draw_Arrow_Down(X, Y, W, H, ControlEvents.None);

            //Arrow Up
            X = 0;
            Y = 0;
            H = 16;
            W = Width;
            Info[5].X = X;
            Info[5].Y = Y;
            Info[5].H = H;
            Info[5].W = W;
            Info[5].X2 = X + W;
            Info[5].Y2 = Y + H;
            Info[5].Name = "Arrow Up";
            Draw_Arrow_Up(X, Y, W, H, ControlEvents.None);
        } //Draw

        /// <summary>
        /// Repaints all five regions in their normal look from the rectangles already in Info,
        /// recomputing only X2 and Y2. It never changes the layout, so the thumb stays where the
        /// last move left it.
        /// </summary>
        private void ReDraw() {
            int X;
            int Y;
            int H;
            int W;

            //Thumb
            X = Info[1].X;
            Y = Info[1].Y;
            H = Info[1].H;
            W = Info[1].W;
            Info[1].X = X;
            Info[1].Y = Y;
            Info[1].H = H;
            Info[1].W = W;
            Info[1].X2 = X + W;
            Info[1].Y2 = Y + H;
            Info[1].Name = "Thumb";
            Draw_Thumb(X, Y, W, H, ControlEvents.None);

            // Shaft Above
            X = Info[2].X;
            Y = Info[2].Y;
            H = Info[2].H;
            W = Info[2].W;
            Info[2].X = X;
            Info[2].Y = Y;
            Info[2].H = H;
            Info[2].W = W;
            Info[2].X2 = X + W;
            Info[2].Y2 = Y + H;
            Info[2].Name = "Shaft Above";
            Draw_Shaft_Above(X, Y, W, H, ControlEvents.None);

            // Shaft Below
            X = Info[3].X;
            Y = Info[3].Y;
            H = Info[3].H;
            W = Info[3].W;
            Info[3].X = X;
            Info[3].Y = Y;
            Info[3].H = H;
            Info[3].W = W;
            Info[3].X2 = X + W;
            Info[3].Y2 = Y + H;
            Info[3].Name = "Shaft Below";
            Draw_Shaft_Below(X, Y, W, H, ControlEvents.None);

            // Arrow Down
            X = Info[4].X;
            Y = Info[4].Y;
            H = Info[4].H;
            W = Info[4].W;
            Info[4].X = X;
            Info[4].Y = Y;
            Info[4].H = H;
            Info[4].W = W;
            Info[4].X2 = X + W;
            Info[4].Y2 = Y + H;
            Info[4].Name = "Arrow Down";
            Draw_Arrow_Down(X, Y, W, H, ControlEvents.None);

            //Arrow Up
            X = Info[5].X;
            Y = Info[5].Y;
            H = Info[5].H;
            W = Info[5].W;
            Info[5].X = X;
            Info[5].Y = Y;
            Info[5].H = H;
            Info[5].W = W;
            Info[5].X2 = X + W;
            Info[5].Y2 = Y + H;
            Info[5].Name = "Arrow Up";
            Draw_Arrow_Up(X, Y, W, H, ControlEvents.None);
        } //ReDraw

        /// <summary>
        /// Fixed at 50 pixels whatever the range or size; the placement formulas subtract this
        /// height from the track.
        /// </summary>
        private int Get_Thumb_Height() {
            return 50;
        } //Get_Thumb_Height


        /// <summary>
        /// Records the rectangle in Info[4] and paints the normal or pressed image at x 0,
        /// stretched to W by H + 2. Hover paints the same image as the normal state.
        /// </summary>
        public void Draw_Arrow_Down(int X, int Y, int W, int H, ControlEvents EventOf) {
            //Draw An Image of Arrow Down
            Graphics g = CreateGraphics();
            g.SmoothingMode = SmoothingMode.None;

            switch (EventOf) {
                case ControlEvents.None:
                    Info[4].X = X;
                    Info[4].Y = Y;
                    Info[4].H = H;
                    Info[4].W = W;
                    Info[4].X2 = X + W;
                    Info[4].Y2 = Y + H;
                    Info[4].Name = "Arrow Down";
                    g.DrawImage(bitmapArrowDown, 0, Y, W, H + 2);
                    break;
                case ControlEvents.OnMouseMove:
                    Info[4].X = X;
                    Info[4].Y = Y;
                    Info[4].H = H;
                    Info[4].W = W;
                    Info[4].X2 = X + W;
                    Info[4].Y2 = Y + H;
                    Info[4].Name = "Arrow Down";
                    g.DrawImage(bitmapArrowDown, 0, Y, W, H + 2);
                    break;
                case ControlEvents.OnMouseDown:
                    Info[4].X = X;
                    Info[4].Y = Y;
                    Info[4].H = H;
                    Info[4].W = W;
                    Info[4].X2 = X + W;
                    Info[4].Y2 = Y + H;
                    Info[4].Name = "Arrow Down";
                    g.DrawImage(bitmapArrowDownMouseDown, 0, Y, W, H + 2);
                    break;
            }//switch
            g.Dispose();
        } //Draw_Arrow_Down


        /// <summary>
        /// Same as Draw_Arrow_Down, for Info[5] and the up arrow images.
        /// </summary>
        public void Draw_Arrow_Up(int X, int Y, int W, int H, ControlEvents EventOf) {
            Graphics g = CreateGraphics();
            g.SmoothingMode = SmoothingMode.None;

            switch (EventOf) {
                case ControlEvents.None:
                    Info[5].X = X;
                    Info[5].Y = Y;
                    Info[5].H = H;
                    Info[5].W = W;
                    Info[5].X2 = X + W;
                    Info[5].Y2 = Y + H;
                    Info[5].Name = "Arrow Up";
                    g.DrawImage(bitmapArrowUp, 0, Y, W, H + 2);
                    break;
                case ControlEvents.OnMouseDown:
                    Info[5].X = X;
                    Info[5].Y = Y;
                    Info[5].H = H;
                    Info[5].W = W;
                    Info[5].X2 = X + W;
                    Info[5].Y2 = Y + H;
                    Info[5].Name = "Arrow Up";
                    g.DrawImage(bitmapArrowUpMouseDown, 0, Y, W, H + 2);
                    break;
                case ControlEvents.OnMouseMove:
                    Info[5].X = X;
                    Info[5].Y = Y;
                    Info[5].H = H;
                    Info[5].W = W;
                    Info[5].X2 = X + W;
                    Info[5].Y2 = Y + H;
                    Info[5].Name = "Arrow Up";
                    g.DrawImage(bitmapArrowUp, 0, Y, W, H + 2);
                    break;
            }//switch
            g.Dispose();
        } //Draw_Arrow_Up


        /// <summary>
        /// Records the thumb rectangle in Info[1] and paints it from a top cap, repeated middle
        /// tiles and a bottom cap. Callers rely on the record: the shaft drawing that follows each
        /// call reads the new Info[1].Y.
        /// </summary>
        public void Draw_Thumb(int X, int Y, int W, int H, ControlEvents EventOf) {
            // A zero-height thumb only updates the record and creates no graphics object.
            if (H == 0) {
                Info[1].X = X;
                Info[1].Y = Y;
                Info[1].H = H;
                Info[1].W = W;
                Info[1].X2 = X + W;
                Info[1].Y2 = Y + H;
                Info[1].Name = "Thumb";
                return;
            }

            Graphics g = CreateGraphics();
            g.SmoothingMode = SmoothingMode.None;

            switch (EventOf) {
                case ControlEvents.None:
                    Info[1].X = X;
                    Info[1].Y = Y;
                    Info[1].H = H;
                    Info[1].W = W;
                    Info[1].X2 = X + W;
                    Info[1].Y2 = Y + H;
                    Info[1].Name = "Thumb";

                    g.DrawImage(bitmapTop, 0, Y);
                    // Tiles start below the top cap and stop before the bottom cap's slot, and the
                    // bottom cap is drawn last over any overrun. If each piece were 5 pixels tall,
                    // with Y 17 and H 50, tiles would start at 22, 27 and so on while below 62,
                    // and the cap would go at 63.
                    for (int i = Y + bitmapTop.Height; i < Y + H - bitmapBottom.Height; i += bitmapMiddle.Height) {
                        g.DrawImage(bitmapMiddle, 0, i);
                    }
                    // The cap sits one pixel below the loop bound, so its last row lands on Y + H,
                    // inside the gap Draw leaves before the shaft below.
                    g.DrawImage(bitmapBottom, 0, Y + H - bitmapBottom.Height + 1);
                    break;
                case ControlEvents.OnMouseDown:
                    Info[1].X = X;
                    Info[1].Y = Y;
                    Info[1].H = H;
                    Info[1].W = W;
                    Info[1].X2 = X + W;
                    Info[1].Y2 = Y + H;
                    Info[1].Name = "Thumb";

                    g.DrawImage(bitmapTop, 0, Y);
                    for (int i = Y + bitmapTop.Height; i < Y + H - bitmapBottom.Height; i += bitmapMiddle.Height) {
                        // The pressed state swaps only the middle tiles; the caps are the same in
                        // every state.
                        g.DrawImage(bitmapMiddleMouseDown, 0, i);
                    }
                    g.DrawImage(bitmapBottom, 0, Y + H - bitmapBottom.Height + 1);
                    break;
                case ControlEvents.OnMouseMove:
                    Info[1].X = X;
                    Info[1].Y = Y;
                    Info[1].H = H;
                    Info[1].W = W;
                    Info[1].X2 = X + W;
                    Info[1].Y2 = Y + H;
                    Info[1].Name = "Thumb";

                    g.DrawImage(bitmapTop, 0, Y);
                    for (int i = Y + bitmapTop.Height; i < Y + H - bitmapBottom.Height; i += bitmapMiddle.Height) {
                        g.DrawImage(bitmapMiddle, 0, i);
                    }
                    g.DrawImage(bitmapBottom, 0, Y + H - bitmapBottom.Height + 1);
                    break;
            }//switch
            g.Dispose();
        } //Draw_Thumb


        /// <summary>
        /// Paints the shaft between the up arrow and the thumb and records it in Info[2]. All three
        /// handled states paint the same images, so the record, which hit testing reads, is what
        /// differs in effect.
        /// </summary>
        public void Draw_Shaft_Above(int X, int Y, int W, int H, ControlEvents EventOf) {
            Graphics g = CreateGraphics();
            g.SmoothingMode = SmoothingMode.None;

            switch (EventOf) {
                case ControlEvents.None:
                    drawShaftAboveImage(g, X, Y, W, H);

                    Info[2].X = X;
                    Info[2].Y = Y;
                    Info[2].H = H;
                    Info[2].W = W;
                    Info[2].X2 = X + W;
                    Info[2].Y2 = Y + H;
                    Info[2].Name = "Shaft Above";
                    break;
                case ControlEvents.OnMouseMove:
                    drawShaftAboveImage(g, X, Y, W, H);

                    Info[2].X = X;
                    Info[2].Y = Y;
                    Info[2].H = H;
                    Info[2].W = W;
                    Info[2].X2 = X + W;
                    Info[2].Y2 = Y + H;
                    Info[2].Name = "Shaft Above";
                    break;
                case ControlEvents.OnMouseDown:
                    drawShaftAboveImage(g, X, Y, W, H);

                    Info[2].X = X;
                    Info[2].Y = Y;
                    Info[2].H = H;
                    Info[2].W = W;
                    Info[2].X2 = X + W;
                    Info[2].Y2 = Y + H;
                    Info[2].Name = "Shaft Above";
                    break;
            }//switch
            g.Dispose();
        } //Draw_Shaft_Above


        /// <summary>
        /// Counterpart of Draw_Shaft_Above for the region between the thumb and the down arrow,
        /// recorded in Info[3].
        /// </summary>
        public void Draw_Shaft_Below(int X, int Y, int W, int H, ControlEvents EventOf) {
            Graphics g = CreateGraphics();
            g.SmoothingMode = SmoothingMode.None;

            switch (EventOf) {
                case ControlEvents.None:
                    drawShaftBelowImage(g, X, Y, W, H);

                    Info[3].X = X;
                    Info[3].Y = Y;
                    Info[3].H = H;
                    Info[3].W = W;
                    Info[3].X2 = X + W;
                    Info[3].Y2 = Y + H;
                    Info[3].Name = "Shaft Below";
                    break;
                case ControlEvents.OnMouseMove:
                    drawShaftBelowImage(g, X, Y, W, H);

                    Info[3].X = X;
                    Info[3].Y = Y;
                    Info[3].H = H;
                    Info[3].W = W;
                    Info[3].X2 = X + W;
                    Info[3].Y2 = Y + H;
                    Info[3].Name = "Shaft Below";
                    break;
                case ControlEvents.OnMouseDown:
                    drawShaftBelowImage(g, X, Y, W, H);

                    Info[3].X = X;
                    Info[3].Y = Y;
                    Info[3].H = H;
                    Info[3].W = W;
                    Info[3].X2 = X + W;
                    Info[3].Y2 = Y + H;
                    Info[3].Name = "Shaft Below";
                    break;
            }//switch
            g.Dispose();
        } //Draw_Shaft_Below

        /// <summary>
        /// The clip confines both images to the shaft rectangle, so the cap and the repeat image
        /// drawn below it are cut off wherever the shaft is shorter; with H 0 the clip is empty and
        /// nothing shows.
        /// </summary>
        private void drawShaftBelowImage(Graphics g, int X, int Y, int W, int H) {
            g.SetClip(new Rectangle(X, Y, W, H));
            g.DrawImageUnscaled(this.bitmapDown, 0, Y, W, H > this.bitmapDown.Height ? this.bitmapDown.Height : H);
            g.DrawImage(this.bitmapDownRepeat, X, Y + this.bitmapDown.Height);
        }

        /// <summary>
        /// Same clipping as drawShaftBelowImage for the region above the thumb, with the repeat
        /// image drawn from the shaft's top edge.
        /// </summary>
        private void drawShaftAboveImage(Graphics g, int X, int Y, int W, int H) {
            g.SetClip(new Rectangle(X, Y, W, H));
            g.DrawImageUnscaled(this.bitmapUp, 0, H - this.bitmapUp.Height, W, this.bitmapUp.Height);
            g.DrawImage(this.bitmapUpRepeat, X, Y);
        }

        /// <summary>
        /// Nearest-neighbour resize, pixel by pixel: each target pixel copies the source pixel at
        /// its floored scaled position. Shrinking a 16 by 100 image to 16 by 50 gives a Y factor of
        /// 2, so target row 7 copies source row 14. The loop variable named row walks the width and
        /// col walks the height.
        /// </summary>
        private Bitmap resizeBitmapPicture(Bitmap b, int nWidth, int nHeight) {
            Bitmap m = (Bitmap)b.Clone();
            b = new Bitmap(nWidth, nHeight, m.PixelFormat);
            double nXFactor = (double)m.Width / (double)nWidth;
            double nYFactor = (double)m.Height / (double)nHeight;
            for (int row = 0; row < b.Width; row++)
                for (int col = 0; col < b.Height; col++)
                    b.SetPixel(row, col, m.GetPixel((int)Math.Floor(row * nXFactor), (int)Math.Floor(col * nYFactor)));
            return b;
        } //resizeBitmapPicture

        /// <summary>
        /// Returns the index of the first Info rectangle holding the cursor, or 0 for none. X is
        /// tested half-open and Y inclusive at both ends, so a point on a shared edge goes to the
        /// lower index: at Y 17 the thumb (1) wins over an empty shaft above (2).
        /// </summary>
        private int CursorPOS() {
            //Get Mouse Cursor POS
            Point Client_Points = this.PointToClient(Cursor.Position);

            if (Info.Length == 0) {
                return 0;
            }

            int i = 0;
            for (i = 0; i < Info.Length; i++) {
                if (Client_Points.X >= Info[i].X && Client_Points.X < Info[i].X2 && Client_Points.Y >= Info[i].Y &&
                    Client_Points.Y <= Info[i].Y2) {
                    return i;
                }
            }
            return 0;
        } //CursorPOS

        /// <summary>
        /// Steps Value down by LargeChange, capped at Maximum, redraws the thumb and both shafts in
        /// the pressed look and raises Scroll; it does nothing when Value is already at Maximum.
        /// The thumb top is Value / Maximum of the travel between 17 and the down arrow minus the
        /// thumb: with the default layout, Value 10 and Maximum 100 give round(0.1 * (313 - 50 -
        /// 17) + 17) = round(41.6) = 42.
        /// </summary>
        private void Move_ShaftDown() {
            if (Value < Maximum) {
                if (Value + LargeChange > Maximum) {
                    Value = Maximum;
                }
                else {
                    Value += LargeChange;
                }

                int Y;
                if (Value == Maximum) {
                    // At the end the thumb sits one pixel above the down arrow, at 313 - 50 - 1 =
                    // 262 by default, the same stop ThumbMover uses.
                    Y = Info[4].Y - Info[1].H - 1;
                    Draw_Thumb(Info[1].X, Y, Info[1].W, Info[1].H, ControlEvents.OnMouseDown);
                    // Must follow Draw_Thumb, because the shaft sizes come from the Info[1].Y it
                    // just stored. With the thumb at 42, the shaft above is 25 tall and the shaft
                    // below starts at 93 with height 330 - 18 - 42 - 50 = 220, ending at the down
                    // arrow.
                    Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.None);
                    Draw_Shaft_Below(0, Y + Info[1].H + 1, Width, Height - 18 - Info[1].Y - Info[1].H, ControlEvents.OnMouseDown);
                }
                else {
                    Y = (int)Math.Round(((double)Value) / Maximum * (Info[4].Y - Info[1].H - 17) + 17);
                    Draw_Thumb(Info[1].X, Y, Info[1].W, Info[1].H, ControlEvents.OnMouseDown);
                    Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.None);
                    Draw_Shaft_Below(0, Y + Info[1].H + 1, Width, Height - 18 - Info[1].Y - Info[1].H, ControlEvents.OnMouseDown);
                }

                if (scrollHandlers != null) {
                    scrollHandlers();
                }
            }
        } //Move_ShaftDown

        /// <summary>
        /// Same placement as Move_ShaftDown, with a SmallChange step and the normal look. It backs
        /// the down arrow, the Down and PageDown keys, the wheel and scrollDown.
        /// </summary>
        private void Move_ThumbDown() {
            if (Value < Maximum) {
                if (Value + SmallChange > Maximum) {
                    Value = Maximum;
                }
                else {
                    Value += SmallChange;
                }

                int Y;
                if (Value == Maximum) {
                    Y = Info[4].Y - Info[1].H - 1;
                    Draw_Thumb(Info[1].X, Y, Info[1].W, Info[1].H, ControlEvents.None);
                    Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.None);
                    Draw_Shaft_Below(0, Y + Info[1].H + 1, Width, Height - 18 - Info[1].Y - Info[1].H, ControlEvents.None);
                }
                else {
                    Y = (int)Math.Round(((double)Value) / Maximum * (Info[4].Y - Info[1].H - 17) + 17);
                    Draw_Thumb(Info[1].X, Y, Info[1].W, Info[1].H, ControlEvents.None);
                    Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.None);
                    Draw_Shaft_Below(0, Y + Info[1].H + 1, Width, Height - 18 - Info[1].Y - Info[1].H, ControlEvents.None);
                }

                if (scrollHandlers != null) {
                    scrollHandlers();
                }
            }
        } //Move_ThumbDown

        /// <summary>
        /// Steps Value up by LargeChange, with zero rather than Minimum as the floor, and at zero
        /// puts the thumb at 17 with an empty shaft above. It does nothing, and raises no Scroll,
        /// when Value is already 0 or below.
        /// </summary>
        private void Move_ShaftUp() {
            if (Value > 0) {
                if (Value - LargeChange < 0) {
                    Value = 0;
                }
                else {
                    Value -= LargeChange;
                }

                int Y;
                if (Value == 0) {
                    Y = 17;
                    Draw_Thumb(Info[1].X, Y, Info[1].W, Info[1].H, ControlEvents.OnMouseDown);
                    Draw_Shaft_Above(0, 17, Width, 0, ControlEvents.OnMouseDown);
                    // With the thumb back at 17 this reproduces Draw's shaft below: it starts at
                    // 68 with height 245.
                    Draw_Shaft_Below(0, Y + Info[1].H + 1, Width, Height - 18 - Info[1].Y - Info[1].H, ControlEvents.None);
                }
                else {
                    Y = (int)Math.Round(((double)Value) / Maximum * (Info[4].Y - Info[1].H - 17) + 17);
                    Draw_Thumb(Info[1].X, Y, Info[1].W, Info[1].H, ControlEvents.OnMouseDown);
                    Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.OnMouseDown);
                    Draw_Shaft_Below(0, Y + Info[1].H + 1, Width, Height - 18 - Info[1].Y - Info[1].H, ControlEvents.None);
                }

                if (scrollHandlers != null) {
                    scrollHandlers();
                }
            }
        } //Move_ShaftUp

        /// <summary>
        /// SmallChange counterpart of Move_ShaftUp in the normal look. It backs the up arrow, the
        /// Up and PageUp keys, the wheel and scrollUp.
        /// </summary>
        private void Move_ThumbUp() {
            if (Value > 0) {
                if (Value - SmallChange < 0) {
                    Value = 0;
                }
                else {
                    Value -= SmallChange;
                }

                int Y;
                if (Value == 0) {
                    Y = 17;
                    Draw_Thumb(Info[1].X, Y, Info[1].W, Info[1].H, ControlEvents.None);
                    Draw_Shaft_Above(0, 17, Width, 0, ControlEvents.None);
                    Draw_Shaft_Below(0, Y + Info[1].H + 1, Width, Height - 18 - Info[1].Y - Info[1].H, ControlEvents.None);
                }
                else {
                    Y = (int)Math.Round(((double)Value) / Maximum * (Info[4].Y - Info[1].H - 17) + 17);
                    Draw_Thumb(Info[1].X, Y, Info[1].W, Info[1].H, ControlEvents.None);
                    Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.None);
                    Draw_Shaft_Below(0, Y + Info[1].H + 1, Width, Height - 18 - Info[1].Y - Info[1].H, ControlEvents.None);
                }

                if (scrollHandlers != null) {
                    scrollHandlers();
                }
            }
        } //Move_ThumbUp

        /// <summary>
        /// Drags the thumb by the cursor's vertical travel since MeterY and turns its position back
        /// into Value. Near either end the thumb snaps to that end and Value becomes Minimum or
        /// Maximum. The end branches do nothing when the thumb is already there, so holding past an
        /// end does not raise Scroll again.
        /// </summary>
        private void ThumbMover() {
            Point Client_Points = this.PointToClient(Cursor.Position);
            // A press at client Y 60 with the thumb at 17 sets MeterY to 60; moving to 70 then
            // gives 70 + 17 - 60 = 27, inside the track, so the thumb moves to 27.
            int Y = Client_Points.Y + Info[1].Y - MeterY;
            // The top snap zone reaches one pixel below the real top, so any target of 18 or less
            // goes to 17.
            if (Y <= 18) {
                if (Info[1].Y != 17) {
                    Draw_Thumb(0, 17, Width, Info[1].H, ControlEvents.OnMouseDown);
                    Draw_Shaft_Above(0, 0, Width, 0, ControlEvents.None);
                    // The shaft below starts at H + 18, which is 68 for the 50-pixel thumb, as in
                    // Draw.
                    Draw_Shaft_Below(0, Info[1].H + 18, Width, Height - 18 - 17 - Info[1].H,
                        ControlEvents.None);

                    Value = Minimum;
                    if (scrollHandlers != null) {
                        scrollHandlers();
                    }
                }
            }
            else if (Y >= Height - Info[1].H - 19) {
                if (Info[1].Y != Height - Info[1].H - 18) {
                    Draw_Thumb(Info[1].X, Height - Info[1].H - 18, Info[1].W, Info[1].H, ControlEvents.OnMouseDown);
                    Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.None);
                    Draw_Shaft_Below(0, 0, Width, 0, ControlEvents.None);

                    Value = Maximum;
                    if (scrollHandlers != null) {
                        scrollHandlers();
                    }
                }
            }
            else {
                Draw_Thumb(Info[1].X, Y, Info[1].W, Info[1].H, ControlEvents.OnMouseDown);
                Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.None);
                Draw_Shaft_Below(0, Y + Info[1].H + 1, Width, Height - 18 - Y - Info[1].H, ControlEvents.None);

                // MeterY advances only in this free-drag branch; the snap branches leave it at the
                // last free position.
                MeterY = Client_Points.Y;

                // m is the thumb's free travel, 330 - 34 - 50 = 246 by default. Value is Maximum
                // times the thumb's offset from 18 over m, so a thumb at 141 gives round(100 / 246
                // * 123) = 50.
                int m = (Height - 17 - 17 - Info[1].H);
                Value = (int)Math.Round(((double)Maximum) / m * (Info[1].Y - 17 - 1));

                if (scrollHandlers != null) {
                    scrollHandlers();
                }
            }
        } //ThumbMover

        #endregion

        #region Overriding

        /// <summary>
        /// Only the designer rebuilds the layout on resize; at run time Info keeps the geometry
        /// from the last Draw.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            if (DesignMode) {
                Draw();
            }
        } //OnResize

        /// <summary>
        /// Design mode rebuilds everything through Draw, which resets Value; at run time ReDraw
        /// repaints the stored rectangles without moving the thumb.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            if (DesignMode) {
                Draw();
            }
            else {
                ReDraw();
            }
        } //OnPaint

        /// <summary>
        /// Repeat step while an up press is held: a shaft press steps by LargeChange, an arrow or
        /// key by SmallChange. The first tick comes after 500 ms, and setting 50 here speeds up
        /// later ticks until a release restores 500. The tick raises Scroll but does not call
        /// scrollToRow; the grid follows on mouse up, mouse leave or key up.
        /// </summary>
        private void PageUp_Tick(object sender, EventArgs e) {
            if (ShaftMovingUp) {
                Move_ShaftUp();
            }
            else {
                Move_ThumbUp();
            }
            PageUp.Interval = 50; //Next time trigger after 50 ms
        } //PageUp_Tick

        /// <summary>
        /// Downward counterpart of PageUp_Tick, chosen by ShaftMovingDown.
        /// </summary>
        private void PageDown_Tick(object sender, EventArgs e) {
            if (ShaftMovingDown) {
                Move_ShaftDown();
            }
            else {
                Move_ThumbDown();
            }
            PageDown.Interval = 50; //Next time trigger after 50 ms
        } //PageDown_Tick


        /// <summary>
        /// Starts a press on the region under the cursor. The thumb enters drag mode; a shaft pages
        /// once and starts its repeat timer with the large step; an arrow steps once and starts its
        /// timer with the small step. MeterY is set to the press point so the first drag move is
        /// measured from here, and the grid is moved to the new Value.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            if (intTotalNumOfRows >= intRowsDisplay)
            {
                // CursorPOS reads the live cursor position rather than e, so the hit test uses
                // where the mouse is when this runs.
                Int32 i = CursorPOS();
                switch (i)
                {
                    case 1: //Thumb
                        ThumbMoving = true;
                        Draw_Thumb(Info[i].X, Info[i].Y, Info[i].W, Info[i].H, ControlEvents.OnMouseDown);
                        break;
                    case 2: //Shaft_Above
                        Draw_Shaft_Above(Info[i].X, Info[i].Y, Info[i].W, Info[i].H, ControlEvents.OnMouseDown);
                        Move_ShaftUp();
                        ShaftMovingUp = true;
                        PageUp.Enabled = true;
                        break;
                    case 3: //Shaft_Below
                        Draw_Shaft_Below(Info[i].X, Info[i].Y, Info[i].W, Info[i].H, ControlEvents.OnMouseDown);
                        Move_ShaftDown();
                        ShaftMovingDown = true;
                        PageDown.Enabled = true;
                        break;
                    case 4: //Arrow_Down
                        Draw_Arrow_Down(Info[i].X, Info[i].Y, Info[i].W, Info[i].H, ControlEvents.OnMouseDown);
                        Move_ThumbDown();
                        PageDown.Enabled = true;
                        break;
                    case 5: //Arrow_Up
                        Draw_Arrow_Up(Info[i].X, Info[i].Y, Info[i].W, Info[i].H, ControlEvents.OnMouseDown);
                        Move_ThumbUp();
                        PageUp.Enabled = true;
                        break;
                }//switch

                // Until mouse up, OnMouseMove now skips hover tracking, which keeps
                // CurrentMouseMove on the pressed region for OnMouseUp; a press outside every
                // region sets this flag too.
                MouseDownNow = true;
                MeterY = e.Y;
                myDataGrid.scrollToRow(Value);
            }
        } //OnMouseDown

        /// <summary>
        /// Empty, so entering changes no drawing; hover is handled in OnMouseMove.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e) {
        } //OnMouseEnter

        // ReSharper disable once RedundantOverridenMember
        protected override void OnMouseHover(EventArgs e) {
        } //OnMouseHover

        /// <summary>
        /// Stops any timer-driven press recorded in CurrentMouseMove, restores the normal images,
        /// forgets the hover region and moves the grid. MouseDownNow and ThumbMoving stay as they
        /// are; only OnMouseUp clears them.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e) {
            if (intTotalNumOfRows >= intRowsDisplay)
            {
                switch (CurrentMouseMove)
                {
                    case 1: //Thumb
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        break;

                    case 2: //Shaft_Above
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        ShaftMovingUp = false;
                        PageUp.Enabled = false;
                        // Restoring 500 ms makes the next press wait again before it repeats.
                        PageUp.Interval = 500; //500 ms
                        break;
                    case 3: //Shaft_Below
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        ShaftMovingDown = false;
                        PageDown.Enabled = false;
                        PageDown.Interval = 500; //500 ms
                        break;
                    case 4: //Arrow_Down
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.None);
                        PageDown.Enabled = false;
                        PageDown.Interval = 500; //500 ms
                        break;
                    case 5: //Arrow_Up
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.None);
                        PageUp.Enabled = false;
                        PageUp.Interval = 500; //500 ms
                        break;
                }//switch
                CurrentMouseMove = 0;
                myDataGrid.scrollToRow(Value);
            }
        } //OnMouseLeave

        /// <summary>
        /// While dragging, each move goes to ThumbMover; while any other press is held, moves are
        /// ignored. Otherwise, when the cursor crosses into a different region, the old region is
        /// repainted in its normal look and the new one in hover. The shafts are recorded in
        /// CurrentMouseMove but have no hover drawing.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            if (intTotalNumOfRows >= intRowsDisplay)
            {
                if (ThumbMoving)
                {
                    ThumbMover();
                    return;
                }

                if (MouseDownNow)
                {
                    return;
                }

                Int32 i = CursorPOS();
                // Repainting and moving the grid happen only on a change of region, so moves
                // within one region do nothing.
                if (i != CurrentMouseMove)
                {
                    switch (CurrentMouseMove)
                    {
                        case 1: //Thumb
                            Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                            break;
                        case 4: //Arrow_Down
                            Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.None);
                            break;
                        case 5: //Arrow_Up
                            Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.None);
                            break;
                    }//switch
                    CurrentMouseMove = i;

                    switch (i)
                    {
                        case 1: //Thumb
                            Draw_Thumb(Info[i].X, Info[i].Y, Info[i].W, Info[i].H, ControlEvents.OnMouseMove);
                            break;
                        case 4: //Arrow_Down
                            Draw_Arrow_Down(Info[i].X, Info[i].Y, Info[i].W, Info[i].H, ControlEvents.OnMouseMove);
                            break;
                        case 5: //Arrow_Up
                            Draw_Arrow_Up(Info[i].X, Info[i].Y, Info[i].W, Info[i].H, ControlEvents.OnMouseMove);
                            break;
                    }//switch
                    myDataGrid.scrollToRow(Value);
                }
            }
        } //OnMouseMove

        /// <summary>
        /// Clears both press flags first, so later moves resume hover tracking. Then it stops the
        /// repeat for the region recorded at the press and restores its 500 ms delay. After a drag
        /// only the thumb is repainted, since ThumbMover already set its final position and Value.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            if (intTotalNumOfRows >= intRowsDisplay)
            {
                MouseDownNow = false;
                ThumbMoving = false;
                switch (CurrentMouseMove)
                {
                    case 1: //Thumb
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        break;
                    case 2: //Shaft_Above
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        ShaftMovingUp = false;
                        PageUp.Enabled = false;
                        PageUp.Interval = 500; //500 ms
                        break;
                    case 3: //Shaft_Below
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        ShaftMovingDown = false;
                        PageDown.Enabled = false;
                        PageDown.Interval = 500; //500 ms
                        break;
                    case 4: //Arrow_Down
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.None);
                        PageDown.Enabled = false;
                        PageDown.Interval = 500; //500 ms
                        break;
                    case 5: //Arrow_Up
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.None);
                        PageUp.Enabled = false;
                        PageUp.Interval = 500; //500 ms
                        break;
                }//switch
                CurrentMouseMove = 0;
                myDataGrid.scrollToRow(Value);
            }
        } //OnMouseUp

        /// <summary>
        /// Releasing Up or PageUp stops the up timer, and Down or PageDown the down timer, each
        /// restoring the 500 ms delay and the normal images. The grid is then moved to Value for
        /// any key, listed or not.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e) {
            if (intTotalNumOfRows >= intRowsDisplay)
            {
                switch (e.KeyData)
                {
                    case Keys.Up:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.None);
                        PageUp.Enabled = false;
                        PageUp.Interval = 500; //500 ms
                        break;
                    case Keys.PageUp:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.None);
                        PageUp.Enabled = false;
                        PageUp.Interval = 500; //500 ms
                        break;
                    case Keys.Down:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.None);
                        PageDown.Enabled = false;
                        PageDown.Interval = 500; //500 ms
                        break;
                    case Keys.PageDown:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.None);
                        PageDown.Enabled = false;
                        PageDown.Interval = 500; //500 ms
                        break;
                }
                myDataGrid.scrollToRow(Value);
            }
        } //OnKeyUp

        /// <summary>
        /// Key-down side of keyboard scrolling. The first press of Up or PageUp presses the up
        /// arrow, steps once and starts the timer, and auto-repeat presses are ignored while the
        /// timer runs, because the timer already repeats. PageUp and PageDown step by SmallChange
        /// like the arrow keys, since ShaftMovingUp and ShaftMovingDown stay false. It returns true
        /// for any key, listed or not, and false only when a step throws.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData) {
            try {
                switch (keyData) {
                    case Keys.Up:
                        if (!PageUp.Enabled) {
                            Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.OnMouseDown);
                            Move_ThumbUp();
                            PageUp.Enabled = true;
                        }
                        break;
                    case Keys.PageUp:
                        if (!PageUp.Enabled) {
                            Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.OnMouseDown);
                            Move_ThumbUp();
                            PageUp.Enabled = true;
                        }
                        break;
                    case Keys.Down:
                        if (!PageDown.Enabled) {
                            Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.OnMouseDown);
                            Move_ThumbDown();
                            PageDown.Enabled = true;
                        }
                        break;
                    case Keys.PageDown:
                        if (!PageDown.Enabled) {
                            Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.OnMouseDown);
                            Move_ThumbDown();
                            PageDown.Enabled = true;
                        }
                        break;
                }
                return true;
            }
            catch {
                return false;
            }
        } //ProcessDialogKey

        /// <summary>
        /// One SmallChange per wheel event whatever the size of Delta, and a Delta of 0 counts as
        /// downward. Unlike the other input handlers, this one has no row-count guard.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e) {
            if (e.Delta > 0) {
                Move_ThumbUp();
            }
            else {
                Move_ThumbDown();
            }
            myDataGrid.scrollToRow(Value);
        } //OnMouseWheel

        #endregion
    } //ScrollBar
} //ScrollBar namespace
