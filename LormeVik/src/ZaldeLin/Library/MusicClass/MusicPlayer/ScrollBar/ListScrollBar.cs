/*
 * Draws a custom vertical scroll bar from embedded images and turns mouse, wheel and key input
 * into an integer Value, which it passes to a playlist box, a player and any Scroll subscribers.
 * Draw lays out six hit-test rectangles in Info (a zero-size entry, the thumb, the shaft above,
 * the shaft below, the down arrow and the up arrow) and paints them. The Move_ methods, ThumbMover
 * and the input handlers then place the thumb from Value, or set Value from the thumb, and repaint
 * only the parts that change. A press starts triggerTimer; if the button is still down 500 ms
 * later, scrollTimer repeats the press through ScrollBarUpDown until the button is released. Info
 * is filled only by Draw, which runs from the range and orientation setters and from design-time
 * paint or resize, so one of these must run first; until then the move and paint methods fail
 * inside their try blocks and do nothing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.PlayListBox;

namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.ScrollBar
{
    /// <summary>
    /// Each drawing method paints through its own CreateGraphics surface, so every Draw_ call shows
    /// on screen at once. OnPaint does not use the event's Graphics; it only starts those calls
    /// again.
    /// </summary>
    public class ListScrollBar : UserControl
    {
        private const int STEP = 4;
        private const int MAXBOXNUM = 14;

        private PlayListBox.PlayListBox playListBox;
        private MelrerelMusicPlayerPanel objMusicPlayer;
        /// <summary>
        /// The Draw_ methods act only on None, OnMouseDown and OnMouseMove. For any other value
        /// they paint nothing and leave Info unchanged, except Draw_Thumb with a zero height, which
        /// records its rectangle before it looks at the event.
        /// </summary>
        public enum ControlEvents
        {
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
            OnMouseUp,
            OnMouseWheel
        }
        /// <summary>
        /// Orientation stores one of these values and calls Draw, but Draw lays the parts out top
        /// to bottom whatever the value is.
        /// </summary>
        public enum OrientationMode
        {
            HORIZONTAL,
            VERTICAL
        }
        /// <summary>
        /// Set while the shaft above or the shaft below is held down. Mouse up and mouse leave
        /// clear them.
        /// </summary>
        bool ShaftMovingUp = false;
        bool ShaftMovingDown = false;
        /// <summary>
        /// Info index of the part last pressed or hovered, 0 for none. Mouse up, mouse leave and
        /// hover tracking read it to know which part to repaint in its normal look.
        /// </summary>
        int CurrentMouseMove = 0;
        /// <summary>
        /// True from a press in MouseDown or ScrollBarUpDown until MouseUp. While it is set, hover
        /// repainting is skipped, and triggerTimer_Tick uses it to decide whether auto-repeat
        /// starts.
        /// </summary>
        bool MouseDownNow = false;
        /// <summary>
        /// Set when a press lands on the thumb. While it is true, every mouse move is handed to
        /// ThumbMover and hover tracking is skipped.
        /// </summary>
        bool ThumbMoving = false;
        /// <summary>
        /// Mouse Y at the last drag step, or at the press. ThumbMover moves the thumb by the
        /// difference between the current mouse Y and this value, so the thumb keeps its offset
        /// from the cursor instead of jumping its top edge to it.
        /// </summary>
        int MeterY = 0;
        /// <summary>
        /// Defaults: a shaft press moves by 4, an arrow press by 1, over a range of 0 to 20. Value
        /// has no clamping of its own, so every stepping path in this file clamps to 0 and Maximum
        /// before it stores the result.
        /// </summary>
        int P_LargeChange = 4;
        int P_Maximum = 20;
        /// <summary>
        /// Minimum is read only when the thumb is dragged to the top. Every other lower bound in
        /// this file is the literal 0.
        /// </summary>
        int P_Minimum = 0;
        int P_SmallChange = 1;
        int P_Value = 0;
        /// <summary>
        /// Value at the first shaft press of a hold; -1 means nothing is recorded. Together with
        /// isUp it lets scrollTimer_Tick end the repeat. MouseUp and scrollTimer_Tick set it back
        /// to -1.
        /// </summary>
        int P_OldValue = -1;
        /// <summary>
        /// True when the recorded press was on the shaft above, false when it was on the shaft
        /// below.
        /// </summary>
        bool isUp = false;
        OrientationMode P_Orientation = OrientationMode.VERTICAL;
        /// <summary>
        /// Repeats ScrollBarUpDown on every tick once triggerTimer has fired with the button still
        /// down. Its interval is never set, so it runs at the Windows Forms timer default of 100
        /// ms.
        /// </summary>
        private Timer scrollTimer;
        /// <summary>
        /// Filled once by loadImages: the thumb's top cap, middle tile (normal and pressed) and
        /// bottom cap; the arrows, normal and pressed; and for each shaft a cap drawn against the
        /// thumb plus one image drawn beyond it.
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
        /// A one-shot 500 ms delay between a press and the start of auto-repeat. It stops itself on
        /// its first tick.
        /// </summary>
        private Timer triggerTimer;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Takes no arguments, so subscribers read Value themselves.
        /// </summary>
        public delegate void ScrollEventHandler();
        /// <summary>
        /// Backs the Scroll event. It is invoked after every Move_ method and after every
        /// ThumbMover step that changes the thumb.
        /// </summary>
        ScrollEventHandler scrollHandlers;
        /// <summary>
        /// Draw builds new PageUp and PageDown timers each time it runs, disabled and at 500 ms.
        /// Their Enabled flag also works as a latch: ProcessDialogKey moves only while the flag is
        /// off, and KeyUp, MouseUp and MouseLeave turn it off again.
        /// </summary>
        Timer PageUp;
        Timer PageDown;
        /// <summary>
        /// The six hit-test rectangles: 0 zero size, 1 thumb, 2 shaft above, 3 shaft below, 4 down
        /// arrow, 5 up arrow. CursorPOS returns these indices, and the handlers switch on them.
        /// </summary>
        ControlInfo[] Info;
        /// <summary>
        /// Sets up the timers and handlers, loads the images and hooks the wheel. It does not build
        /// Info, so nothing can be hit-tested until Draw has run.
        /// </summary>
        public ListScrollBar()
        {
            InitializeComponent();
            loadImages();
            base.MouseWheel +=new MouseEventHandler(ScrollMouseWheel);
        }


        /// <summary>
        /// components owns scrollTimer and triggerTimer, so disposing it also disposes both of
        /// them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Wires the two timers and the mouse and key handlers, and gives the control a default
        /// size of 12 by 200 pixels, which the layout examples below assume.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.scrollTimer = new System.Windows.Forms.Timer(this.components);
            this.triggerTimer = new System.Windows.Forms.Timer(this.components);
            // 
            // scrollTimer
            // 
            this.scrollTimer.Tick += new EventHandler(this.scrollTimer_Tick);
            // 
            // triggerTimer
            // 
            this.triggerTimer.Interval = 500;
            this.triggerTimer.Tick += new EventHandler(this.triggerTimer_Tick);
            // 
            // ListScrollBar
            // 
            this.Name = "ListScrollBar";
            this.Size = new System.Drawing.Size(12, 200);
            this.MouseUp += new MouseEventHandler(this.ListScrollBar_MouseUp);
            this.MouseHover += new System.EventHandler(this.ListScrollBar_MouseHover);
            this.KeyUp += new KeyEventHandler(this.ListScrollBar_KeyUp);
            this.MouseMove += new MouseEventHandler(this.ListScrollBar_MouseMove);
            this.MouseLeave += new System.EventHandler(this.ListScrollBar_MouseLeave);
            this.MouseDown += new MouseEventHandler(this.ListScrollBar_MouseDown);

        }

        /// <summary>
        /// Each image is read from an embedded resource and copied into a new Bitmap. If one load
        /// fails, the try block ends there, and that bitmap and every one after it stay null. The
        /// drawing methods that need them then throw inside their own try blocks and paint nothing.
        /// </summary>
        private void loadImages()
        {
            try
            {
                //start of theme images
                this.bitmapTop = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.ScrollBar.MusicPlayerScrollBarImages.top.png")));
                this.bitmapMiddle = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.ScrollBar.MusicPlayerScrollBarImages.middle.png")));
                this.bitmapMiddleMouseDown = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.ScrollBar.MusicPlayerScrollBarImages.middleMouseDown.png")));
                this.bitmapBottom = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.ScrollBar.MusicPlayerScrollBarImages.bottom.png")));
                this.bitmapArrowUp = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.ScrollBar.MusicPlayerScrollBarImages.arrowUp.png")));
                this.bitmapArrowUpMouseDown = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.ScrollBar.MusicPlayerScrollBarImages.arrowUpMouseDown.png")));
                this.bitmapArrowDown = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.ScrollBar.MusicPlayerScrollBarImages.arrowDown.png")));
                this.bitmapArrowDownMouseDown = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.ScrollBar.MusicPlayerScrollBarImages.arrowDownMouseDown.png")));
                this.bitmapUp = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.ScrollBar.MusicPlayerScrollBarImages.up.png")));
                this.bitmapDown = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.ScrollBar.MusicPlayerScrollBarImages.down.png")));
                this.bitmapUpRepeat = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.ScrollBar.MusicPlayerScrollBarImages.up_repeat.png")));
                this.bitmapDownRepeat = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.ScrollBar.MusicPlayerScrollBarImages.down_repeat.png")));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets Value from outside and places the thumb with Move_ThumbUp, which also raises
        /// Scroll. The equality test runs before the range check, so asking for the current value
        /// does nothing at all. A value below 0 or above Maximum becomes 0. With Maximum 20,
        /// scrollUp(25) while Value is 5 moves the thumb to the top with Value 0.
        /// </summary>
        public void scrollUp(int newValue)
        {
            try
            {
                if (Value != newValue)
                {
                    if (newValue < 0 || newValue > P_Maximum)
                        newValue = 0;
                    Value = newValue;
                    Move_ThumbUp();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Mirror of scrollUp, except that an out-of-range request becomes Maximum: with Maximum
        /// 20, scrollDown(-3) while Value is 5 sets Value 20 and redraws the thumb at the bottom.
        /// </summary>
        public void scrollDown(int newValue)
        {
            try
            {
                if (Value != newValue)
                {
                    if (newValue < 0 || newValue > P_Maximum)
                        newValue = Maximum;
                    Value = newValue;
                    Move_ThumbDown();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// After this call, every input handler passes Value to the box through
        /// SetListFromScrollBar. The bar is enabled when the box reports IsScrollBarEnabled but is
        /// never disabled here. Value is reset to 0 and the thumb drawn at the top, which raises
        /// Scroll once. Any failure, such as a null box, is swallowed after the field has been
        /// stored.
        /// </summary>
        public void SetPlayListBox(PlayListBox.PlayListBox playListBox)
        {
            try
            {
                this.playListBox = playListBox;
                if (playListBox.IsScrollBarEnabled)
                    this.Enabled = true;

                this.Value = 0;
                this.Move_ThumbUp();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Makes the bar the volume bar of a player: each move sets the player's volume from
        /// Value (0 loudest, 20 mute).
        /// </summary>
        public void setMusicPlayerObj(MelrerelMusicPlayerPanel objMusicPlayer)
        {
            // The handler is added only while no player is stored yet. A second call with another
            // player swaps the target without adding a second handler, and setPlayerVolume always
            // reads the current field.
            if (this.objMusicPlayer == null)
                this.Scroll += new ScrollEventHandler(setPlayerVolume);
            this.objMusicPlayer = objMusicPlayer;
            // Applies the bar's current Value to the new player straight away, without waiting for
            // the next move.
            setPlayerVolume();
        }

        /// <summary>
        /// Runs through Scroll after each move and passes the raw Value with no scaling.
        /// </summary>
        private void setPlayerVolume()
        {
            objMusicPlayer.setVolumeFromScrollBar(Value);
        }

        /// <summary>
        /// The accessors combine and remove delegates by hand. MethodImplOptions.Synchronized on
        /// these instance accessors makes add and remove take a lock on the control itself.
        /// </summary>
        public event ListScrollBar.ScrollEventHandler Scroll
        {
            // Raising the event reads scrollHandlers once and calls every subscriber in order,
            // with no arguments.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                scrollHandlers = scrollHandlers
                + value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                scrollHandlers = scrollHandlers
                - value;
            }
        }

        /// <summary>
        /// The step for one shaft press. Setting it runs Draw, which rebuilds Info from the current
        /// Value and replaces PageUp and PageDown.
        /// </summary>
        public int LargeChange
        {
            get
            {
                return P_LargeChange;
            }
            set
            {
                P_LargeChange = value;
                Draw();
            }
        }

        /// <summary>
        /// Every thumb position is Value divided by this, then scaled to the track. Setting it runs
        /// Draw, but Value is not clamped to the new maximum.
        /// </summary>
        public int Maximum
        {
            get
            {
                return P_Maximum;
            }
            set
            {
                P_Maximum = value;
                Draw();
            }
        }

        /// <summary>
        /// Setting it runs Draw. Only the drag-to-top branch of ThumbMover assigns it to Value.
        /// </summary>
        public int Minimum
        {
            get
            {
                return P_Minimum;
            }
            set
            {
                P_Minimum = value;
                Draw();
            }
        }

        /// <summary>
        /// The step for one arrow press or Up/Down key. Setting it runs Draw.
        /// </summary>
        public int SmallChange
        {
            get
            {
                return P_SmallChange;
            }
            set
            {
                P_SmallChange = value;
                Draw();
            }
        }
        /// <summary>
        /// Stores the number only, with no redraw, no event and no range check. To show a change,
        /// call Move_ThumbUp or Move_ThumbDown afterwards, or use scrollUp or scrollDown, which do
        /// both.
        /// </summary>
        public int Value
        {
            get
            {
                return P_Value;
            }
            set
            {
                P_Value = value;
            }
        }

        /// <summary>
        /// Stored and followed by Draw, which does not read it.
        /// </summary>
        public OrientationMode Orientation
        {
            get
            {
                return P_Orientation;
            }
            set
            {
                P_Orientation = value;
                Draw();
            }
        }
        /// <summary>
        /// Full layout from Height, Width, Value and Maximum. It fills Info and paints the thumb,
        /// shafts and arrows in that order. It runs from the range and orientation setters and from
        /// design-time paint or resize, never from the run-time paint path.
        /// </summary>
        private void Draw()
        {
            try
            {
                // A new array each time, so handlers that read Info afterwards see only this
                // layout.
                Info = new ControlInfo[6];
                Info[0] = new ControlInfo();
                Info[1] = new ControlInfo();
                Info[2] = new ControlInfo();
                Info[3] = new ControlInfo();
                Info[4] = new ControlInfo();
                Info[5] = new ControlInfo();
                PageUp = new Timer();
                PageDown = new Timer();
                PageUp.Enabled = false;
                PageUp.Interval = 500;
                PageDown.Enabled = false;
                PageDown.Interval = 500;
                int X = 0;
                int Y = 0;
                int H = 0;
                int W = 0;
                // Entry 0 has zero width, so the test X < X2 in CursorPOS can never hold for it.
                // That is why index 0 also means "no part".
                Info[0].X = X;
                Info[0].Y = Y;
                Info[0].H = H;
                Info[0].W = W;
                Info[0].X2 = X + W;
                Info[0].Y2 = Y + H;
                Info[0].Name = "ALL";
                int Thumb_Height = Get_Thumb_Height();
                // The thumb's top row. The track is Height minus the thumb minus two 17-pixel
                // arrow bands, starting at 17. For Height 200: 200-15-34 = 151 pixels. Value 10 of
                // 20 gives 0.5*151 = 75.5, which Math.Round takes to the even 76, and adding 17
                // gives 93. Value 0 gives 17; Value 20 gives 168, so the thumb's bottom lands on
                // 183, where the down arrow starts.
                int Value_Y = (int)System.Math.Round((((double)this.Value / (double)this.Maximum) * (this.Height - Thumb_Height - 34)) + 17);
                X = 0;
                Y = Value_Y;
                H = Thumb_Height;
                W = this.Width;
                Info[1].X = X;
                Info[1].Y = Y;
                Info[1].H = H;
                Info[1].W = W;
                Info[1].X2 = X + W;
                Info[1].Y2 = Y + H;
                Info[1].Name = "Thumb";
                Draw_Thumb(X, Y, W, H, ControlEvents.None);
                X = 0;
                Y = 17;
                // The shaft above runs from just under the up arrow to the thumb's top row. With
                // Value_Y 93 it spans 17 to 93, a height of 76. At Value 0 the height is 0.
                H = Value_Y - 17;
                W = this.Width;
                Info[2].X = X;
                Info[2].Y = Y;
                Info[2].H = H;
                Info[2].W = W;
                Info[2].X2 = X + W;
                Info[2].Y2 = Y + H;
                Info[2].Name = "Shaft Above";
                Draw_Shaft_Above(X, Y, W, H, ControlEvents.None);
                // Bumping the height by one starts the shaft below one pixel past the thumb's Y+H
                // row.
                if (Thumb_Height > 0)
                {
                    Thumb_Height = Thumb_Height + 1;
                }
                
                X = 0;                        
                // With Value_Y 93 this gives Y 109 and a height of 200-17-93-16 = 74, ending at
                // 183, the down arrow's top.
                Y = Value_Y + Thumb_Height;
                H = this.Height - 17 - Value_Y - Thumb_Height;
                W = this.Width;
                Info[3].X = X;
                Info[3].Y = Y;
                Info[3].H = H;
                Info[3].W = W;
                Info[3].X2 = X + W;
                Info[3].Y2 = Y + H;
                Info[3].Name = "Shaft Below";
                Draw_Shaft_Below(X, Y, W, H, ControlEvents.None);

                // The up arrow takes the top 16 rows. Draw_Arrow_Up stretches its image to H+2, so
                // 18 pixels are painted.
                X = 0;
                Y = 0;
                H = 16;
                W = this.Width;
                Info[5].X = X;
                Info[5].Y = Y;
                Info[5].H = H;
                Info[5].W = W;
                Info[5].X2 = X + W;
                Info[5].Y2 = Y + H;
                Info[5].Name = "Arrow Up";
                Draw_Arrow_Up(X, Y, W, H, ControlEvents.None);

                X = 0;
                // The down arrow starts 17 rows from the bottom. The Move_ methods later use
                // Info[4].Y as the bottom of the thumb track.
                Y = this.Height - 17;
                H = 16;
                W = this.Width;
                Info[4].X = X;
                Info[4].Y = Y;
                Info[4].H = H;
                Info[4].W = W;
                Info[4].X2 = X + W;
                Info[4].Y2 = Y + H;
                Info[4].Name = "Arrow Down";
                Draw_Arrow_Down(X, Y, W, H, ControlEvents.None);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Repaints each part from the rectangles already stored in Info, without working them out
        /// again from Value or size. This is the run-time paint path, so a resize outside the
        /// designer keeps the last layout until something calls Draw.
        /// </summary>
        private void ReDraw()
        {
            try
            {
                // Reads the rectangle back and writes the same numbers again, so Info is unchanged
                // by a repaint. Parts are drawn thumb, shafts, down arrow, then up arrow.
                int X = Info[1].X;
                int Y = Info[1].Y;
                int H = Info[1].H;
                int W = Info[1].W;
                Info[1].X = X;
                Info[1].Y = Y;
                Info[1].H = H;
                Info[1].W = W;
                Info[1].X2 = X + W;
                Info[1].Y2 = Y + H;
                Info[1].Name = "Thumb";
                Draw_Thumb(X, Y, W, H, ControlEvents.None);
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
            }
            catch
            {
            }
        }
        /// <summary>
        /// A fixed 15 pixels. Draw stores it in Info[1].H, and every other method reads the thumb
        /// height from there.
        /// </summary>
        private int Get_Thumb_Height()
        {
            return 15;
        }
        /// <summary>
        /// Stores the rectangle in Info[4], then draws the down arrow stretched to W by H+2 at x 0;
        /// the X argument is stored but not used for drawing. OnMouseDown uses the pressed image;
        /// None and OnMouseMove use the normal one.
        /// </summary>
        public void Draw_Arrow_Down(int X, int Y, int W, int H, ControlEvents EventOf)
        {
            try
            {
                using (Graphics G = this.CreateGraphics())
                {
                G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                switch (EventOf)
                {
                    case ControlEvents.None:
                        Info[4].X = X;
                        Info[4].Y = Y;
                        Info[4].H = H;
                        Info[4].W = W;
                        Info[4].X2 = X + W;
                        Info[4].Y2 = Y + H;
                        Info[4].Name = "Arrow Down";
                        G.DrawImage(bitmapArrowDown, 0, Y, W, H + 2);
                        break;
                    case ControlEvents.OnMouseMove:
                        Info[4].X = X;
                        Info[4].Y = Y;
                        Info[4].H = H;
                        Info[4].W = W;
                        Info[4].X2 = X + W;
                        Info[4].Y2 = Y + H;
                        Info[4].Name = "Arrow Down";
                        G.DrawImage(bitmapArrowDown, 0, Y, W, H + 2);
                        break;
                    case ControlEvents.OnMouseDown:
                        Info[4].X = X;
                        Info[4].Y = Y;
                        Info[4].H = H;
                        Info[4].W = W;
                        Info[4].X2 = X + W;
                        Info[4].Y2 = Y + H;
                        Info[4].Name = "Arrow Down";
                        G.DrawImage(bitmapArrowDownMouseDown, 0, Y, W, H + 2);
                        break;
                }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Same as Draw_Arrow_Down for the up arrow and Info[5]. Hover uses the normal image, so
        /// only a press changes its look.
        /// </summary>
        public void Draw_Arrow_Up(int X, int Y, int W, int H, ControlEvents EventOf)
        {
            try
            {
                using (Graphics G = this.CreateGraphics())
                {
                G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                switch (EventOf)
                {
                    case ControlEvents.None:
                        Info[5].X = X;
                        Info[5].Y = Y;
                        Info[5].H = H;
                        Info[5].W = W;
                        Info[5].X2 = X + W;
                        Info[5].Y2 = Y + H;
                        Info[5].Name = "Arrow Up";
                        G.DrawImage(bitmapArrowUp, 0, Y, W, H + 2);
                        break;
                    case ControlEvents.OnMouseDown:
                        Info[5].X = X;
                        Info[5].Y = Y;
                        Info[5].H = H;
                        Info[5].W = W;
                        Info[5].X2 = X + W;
                        Info[5].Y2 = Y + H;
                        Info[5].Name = "Arrow Up";
                        G.DrawImage(bitmapArrowUpMouseDown, 0, Y, W, H + 2);
                        break;
                    case ControlEvents.OnMouseMove:
                        Info[5].X = X;
                        Info[5].Y = Y;
                        Info[5].H = H;
                        Info[5].W = W;
                        Info[5].X2 = X + W;
                        Info[5].Y2 = Y + H;
                        Info[5].Name = "Arrow Up";
                        G.DrawImage(bitmapArrowUp, 0, Y, W, H + 2);
                        break;
                }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Stores the thumb's rectangle in Info[1] before drawing. The Move_ methods rely on this:
        /// they read Info[1].Y right after this call to size the shafts. A zero height records the
        /// rectangle and draws nothing.
        /// </summary>
        public void Draw_Thumb(int X, int Y, int W, int H, ControlEvents EventOf)
        {
            try
            {
                if (H == 0)
                {
                    Info[1].X = X;
                    Info[1].Y = Y;
                    Info[1].H = H;
                    Info[1].W = W;
                    Info[1].X2 = X + W;
                    Info[1].Y2 = Y + H;
                    Info[1].Name = "Thumb";
                    return;
                }
                using (Graphics G = this.CreateGraphics())
                {
                int I;
                G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                switch (EventOf)
                {
                    case ControlEvents.None:
                        Info[1].X = X;
                        Info[1].Y = Y;
                        Info[1].H = H;
                        Info[1].W = W;
                        Info[1].X2 = X + W;
                        Info[1].Y2 = Y + H;
                        Info[1].Name = "Thumb";
                        // Top cap at Y; middle tiles from just below the cap, one per tile height,
                        // while a tile still starts at or above Y+H minus the bottom cap's height;
                        // then the bottom cap one row lower than that, covering the end of the
                        // last tile.
                        G.DrawImage(bitmapTop, 0, Y);
                        for (I = Y + bitmapTop.Height; I <= Y + H - bitmapBottom.Height; I += bitmapMiddle.Height)
                        {
                            G.DrawImage(bitmapMiddle, 0, I);
                        }
                        G.DrawImage(bitmapBottom, 0, Y + H - bitmapBottom.Height + 1);
                        break;
                    // A press swaps only the middle tile for its pressed image; the caps stay the
                    // same.
                    case ControlEvents.OnMouseDown:
                        Info[1].X = X;
                        Info[1].Y = Y;
                        Info[1].H = H;
                        Info[1].W = W;
                        Info[1].X2 = X + W;
                        Info[1].Y2 = Y + H;
                        Info[1].Name = "Thumb";
                        G.DrawImage(bitmapTop, 0, Y);
                        for (I = Y + bitmapTop.Height; I <= Y + H - bitmapBottom.Height; I += bitmapMiddle.Height)
                        {
                            G.DrawImage(bitmapMiddleMouseDown, 0, I);
                        }
                        G.DrawImage(bitmapBottom, 0, Y + H - bitmapBottom.Height + 1);
                        break;
                    // Hover draws exactly what None draws.
                    case ControlEvents.OnMouseMove:
                         Info[1].X = X;
                        Info[1].Y = Y;
                        Info[1].H = H;
                        Info[1].W = W;
                        Info[1].X2 = X + W;
                        Info[1].Y2 = Y + H;
                        Info[1].Name = "Thumb";
                        G.DrawImage(bitmapTop, 0, Y);
                        for (I = Y + bitmapTop.Height; I <= Y + H - bitmapBottom.Height; I += bitmapMiddle.Height)
                        {
                            G.DrawImage(bitmapMiddle, 0, I);
                        }
                        G.DrawImage(bitmapBottom, 0, Y + H - bitmapBottom.Height + 1);
                        break;
                }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Paints the shaft above the thumb and then stores its rectangle in Info[2]. All three
        /// event values paint the same images, so a press or hover changes only Info.
        /// </summary>
        public void Draw_Shaft_Above(int X, int Y, int W, int H, ControlEvents EventOf)
        {
            try
            {
                using (Graphics G = this.CreateGraphics())
                {
                G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                switch (EventOf)
                {
                    case ControlEvents.None:
                        drawShaftAboveImage(G, X, Y, W, H);

                        Info[2].X = X;
                        Info[2].Y = Y;
                        Info[2].H = H;
                        Info[2].W = W;
                        Info[2].X2 = X + W;
                        Info[2].Y2 = Y + H;
                        Info[2].Name = "Shaft Above";
                        break;
                    case ControlEvents.OnMouseMove:
                        drawShaftAboveImage(G, X, Y, W, H);

                        Info[2].X = X;
                        Info[2].Y = Y;
                        Info[2].H = H;
                        Info[2].W = W;
                        Info[2].X2 = X + W;
                        Info[2].Y2 = Y + H;
                        Info[2].Name = "Shaft Above";
                        break;
                    case ControlEvents.OnMouseDown:
                        drawShaftAboveImage(G, X, Y, W, H);

                        Info[2].X = X;
                        Info[2].Y = Y;
                        Info[2].H = H;
                        Info[2].W = W;
                        Info[2].X2 = X + W;
                        Info[2].Y2 = Y + H;
                        Info[2].Name = "Shaft Above";
                        break;
                }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same as Draw_Shaft_Above for the shaft below and Info[3]. Again all three event values
        /// produce the same picture.
        /// </summary>
        public void Draw_Shaft_Below(int X, int Y, int W, int H, ControlEvents EventOf)
        {
            try
            {

                using (Graphics G = this.CreateGraphics())
                {
                G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                switch (EventOf)
                {
                    case ControlEvents.None:
                        drawShaftBelowImage(G, X, Y, W, H);
                        Info[3].X = X;
                        Info[3].Y = Y;
                        Info[3].H = H;
                        Info[3].W = W;
                        Info[3].X2 = X + W;
                        Info[3].Y2 = Y + H;
                        Info[3].Name = "Shaft Below";
                        break;
                    case ControlEvents.OnMouseMove:
                        drawShaftBelowImage(G, X, Y, W, H);
                        Info[3].X = X;
                        Info[3].Y = Y;
                        Info[3].H = H;
                        Info[3].W = W;
                        Info[3].X2 = X + W;
                        Info[3].Y2 = Y + H;
                        Info[3].Name = "Shaft Below";
                        break;
                    case ControlEvents.OnMouseDown:
                        drawShaftBelowImage(G, X, Y, W, H);
                        Info[3].X = X;
                        Info[3].Y = Y;
                        Info[3].H = H;
                        Info[3].W = W;
                        Info[3].X2 = X + W;
                        Info[3].Y2 = Y + H;
                        Info[3].Name = "Shaft Below";
                        break;
                }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clips to the shaft rectangle so nothing spills onto the thumb or the arrow. The cap is
        /// drawn at the top edge, next to the thumb. The repeat image is drawn once directly below
        /// the cap, and the clip cuts off whatever passes the shaft's bottom. The clip lives only
        /// on this Graphics, which the caller creates and disposes.
        /// </summary>
        private void drawShaftBelowImage(Graphics g, int X, int Y, int W, int H)
        {
            try
            {
                g.Clip = new Region(new Rectangle(X, Y, W, H));
                // When the shaft is shorter than the cap, the requested height is cut down to H.
                // With H 0 the clip region is empty and nothing shows.
                g.DrawImageUnscaled(bitmapDown, X, Y, W, H > bitmapDown.Height ? bitmapDown.Height : H);
                g.DrawImage(bitmapDownRepeat, X, Y + bitmapDown.Height);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirror of drawShaftBelowImage, anchored at the bottom edge Y+H, against the thumb's top.
        /// The repeat image is drawn once directly above the cap. If the shaft is shorter than the
        /// cap, the clip cuts off the cap's upper part.
        /// </summary>
        private void drawShaftAboveImage(Graphics g, int X, int Y, int W, int H)
        {
            try
            {
                g.Clip = new Region(new Rectangle(X, Y, W, H));
                g.DrawImageUnscaled(bitmapUp, X, H - bitmapUp.Height + Y, W, bitmapUp.Height);
                g.DrawImage(bitmapUpRepeat, X, H - bitmapUp.Height + Y - bitmapUpRepeat.Height);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps the cursor's current screen position, not an event's coordinates, to an Info index.
        /// The first rectangle that matches wins. X excludes the right edge but Y includes the
        /// bottom edge, so a row shared by two parts goes to the lower index. In the default
        /// layout, row 93 belongs to the shaft above and the thumb and resolves to the thumb (1);
        /// row 183 ends the shaft below and starts the down arrow and resolves to 3. It returns 0
        /// on no match or on an exception.
        /// </summary>
        private int CursorPOS()
        {
            try
            {
                Point MousePosition = this.PointToClient(Cursor.Position);
                if (Info.Length == 0)
                {
                    return 0;
                }
                int I = 0;
                for (I = 0; I < Info.Length; I++)
                {
                    if (MousePosition.X >= Info[I].X && MousePosition.X < Info[I].X2 && MousePosition.Y >= Info[I].Y && MousePosition.Y <= Info[I].Y2)
                    {
                        return I;
                    }
                }
            }
            catch
            {
            }
            return 0;
        }
        /// <summary>
        /// One page down: adds LargeChange, clamped to Maximum, places the thumb in its pressed
        /// look, repaints both shafts and raises Scroll. For example, Value 18 with LargeChange 4
        /// gives 22, which is stored as 20. The playlist box is not updated here; the callers do
        /// that.
        /// </summary>
        private void Move_ShaftDown()
        {
            try
            {
                if (Value <= Maximum)
                {
                    if ((Value + this.LargeChange) > Maximum)
                    {
                        Value = Maximum;
                    }
                    else
                    {
                        Value = Value + this.LargeChange;
                    }

                    int Value_Y;
                    // At Maximum the thumb sits one row above the down arrow: 183-15-1 = 167.
                    // Otherwise the rounding covers the added 17 too: Value 10 of 20 on the
                    // 151-pixel track gives 75.5+17 = 92.5, which Math.Round takes to the even 92.
                    if (Value == Maximum)
                    {
                        Value_Y = Info[4].Y - Info[1].H - 1;
                        // The thumb must be drawn first. Draw_Thumb stores the new position in
                        // Info[1], and the next two lines size the shafts from Info[1].Y. Swapping
                        // the order would size them from the old position.
                        Draw_Thumb(Info[1].X, Value_Y, Info[1].W, Info[1].H, ControlEvents.OnMouseDown);
                        Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.None);
                        Draw_Shaft_Below(0, (Value_Y + Info[1].H) + 1, Width, Height - 18 - (Info[1].Y + Info[1].H), ControlEvents.OnMouseDown);
                    }
                    else
                    {
                        Value_Y = (int)System.Math.Round((double)(((double)Value / (double)Maximum) * (Info[4].Y - Info[1].H - 17) + 17));
                        Draw_Thumb(Info[1].X, Value_Y, Info[1].W, Info[1].H, ControlEvents.OnMouseDown);
                        Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.None);
                        Draw_Shaft_Below(0, (Value_Y + Info[1].H) + 1, Width, Height - 18 - (Info[1].Y + Info[1].H), ControlEvents.OnMouseDown);
                    }

                    if (scrollHandlers != null)
                    {
                        scrollHandlers();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Repaints for a Value that the caller has already set and clamped, without changing it,
        /// in the normal look, then raises Scroll. It shares its position rules with
        /// Move_ShaftDown.
        /// </summary>
        private void Move_ThumbDown()
        {
            try
            {
                if (Value <= Maximum)
                {
                    int Value_Y;
                    if (Value == Maximum)
                    {
                        Value_Y = Info[4].Y - Info[1].H - 1;
                        Draw_Thumb(Info[1].X, Value_Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.None);
                        Draw_Shaft_Below(0, Value_Y + Info[1].H + 1, Width, Height - 18 - (Info[1].Y + Info[1].H), ControlEvents.None);
                    }
                    else
                    {
                        Value_Y = (int)System.Math.Round((double)(((double)Value / (double)Maximum) * (Info[4].Y - Info[1].H - 17) + 17));
                        Draw_Thumb(Info[1].X, Value_Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.None);
                        Draw_Shaft_Below(0, Value_Y + Info[1].H + 1, Width, Height - 18 - (Info[1].Y + Info[1].H), ControlEvents.None);
                    }

                    if (scrollHandlers != null)
                    {
                        scrollHandlers();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// One page up: subtracts LargeChange, clamped to 0, then places the thumb in its pressed
        /// look and raises Scroll. For example, Value 3 with LargeChange 4 gives -1, which is
        /// stored as 0.
        /// </summary>
        private void Move_ShaftUp()
        {
            try
            {
                if (Value >= 0)
                {
                    if ((Value - this.LargeChange) < 0)
                    {
                        Value = 0;
                    }
                    else
                    {
                        Value = this.Value - this.LargeChange;
                    }
                    int Value_Y;
                    // At 0 the thumb is pinned at row 17 and the shaft above gets zero height, so
                    // no rounding can leave a gap under the up arrow.
                    if (Value == 0)
                    {
                        Value_Y = 17;
                        Draw_Thumb(Info[1].X, Value_Y, Info[1].W, Info[1].H, ControlEvents.OnMouseDown);
                        Draw_Shaft_Above(0, 17, Width, 0, ControlEvents.OnMouseDown);
                        Draw_Shaft_Below(0, Value_Y + Info[1].H + 1, Width, Height - 18 - (Info[1].Y + Info[1].H), ControlEvents.None);
                    }
                    else
                    {
                        Value_Y = (int)System.Math.Round((double)(((double)Value / (double)Maximum) * (Info[4].Y - Info[1].H - 17) + 17));
                        Draw_Thumb(Info[1].X, (int)Value_Y, Info[1].W, Info[1].H, ControlEvents.OnMouseDown);
                        Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.OnMouseDown);
                        Draw_Shaft_Below(0, Value_Y + Info[1].H + 1, Width, Height - 18 - (Info[1].Y + Info[1].H), ControlEvents.None);
                    }
                    if (scrollHandlers != null)
                    {
                        scrollHandlers();
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Repaints for a Value already set and clamped by the caller, in the normal look, then
        /// raises Scroll. scrollUp, SetPlayListBox, the wheel, the up arrow and the up keys all end
        /// here.
        /// </summary>
        private void Move_ThumbUp()
        {
            try
            {
                if (Value >= 0)
                {
                    int Value_Y;
                    if (Value == 0)
                    {
                        Value_Y = 17;
                        Draw_Thumb(Info[1].X, Value_Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(0, 17, Width, 0, ControlEvents.None);
                        Draw_Shaft_Below(0, Value_Y + Info[1].H + 1, Width, Height - 18 - (Info[1].Y + Info[1].H), ControlEvents.None);
                    }
                    else
                    {
                        Value_Y = (int)System.Math.Round((double)(((double)Value / (double)Maximum) * (Info[4].Y - Info[1].H - 17) + 17));
                        Draw_Thumb(Info[1].X, (int)Value_Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.None);
                        Draw_Shaft_Below(0, Value_Y + Info[1].H + 1, Width, Height - 18 - (Info[1].Y + Info[1].H), ControlEvents.None);
                    }
                    if (scrollHandlers != null)
                    {
                        scrollHandlers();
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// One drag step: moves the thumb by the mouse's movement since MeterY, turns the thumb
        /// position back into Value, raises Scroll and updates the playlist box.
        /// </summary>
        void ThumbMover()
        {
            try
            {
                Point MousePosition = this.PointToClient(Cursor.Position);
                // For example, the thumb at 93, MeterY 100 and the mouse now at 110 give NewYPos
                // 103.
                int NewYPos = MousePosition.Y + Info[1].Y - MeterY;
                // Near the top the thumb snaps to row 17 and Value becomes Minimum. This happens
                // only if the thumb is not already there, so repeated moves at the top raise no
                // further events.
                if (NewYPos <= 18)
                {
                    if (Info[1].Y != 17)
                    {
                        Draw_Thumb(0, 17, Width, Info[1].H, ControlEvents.OnMouseDown);
                        Draw_Shaft_Above(0, 0, Width, 0, ControlEvents.None);
                        Draw_Shaft_Below(0, Info[1].H + 18, Width, Height - 18 - 17 - Info[1].H, ControlEvents.None);
                        Value = Minimum;
                        if (scrollHandlers != null)
                        {
                            scrollHandlers();
                        }
                        if (this.playListBox != null)
                        {
                            this.playListBox.SetListFromScrollBar(Value);
                        }
                    }
                }
                else if (NewYPos >= (Height - Info[1].H - 19))
                {
                    // Near the bottom the thumb snaps to Height-15-18, row 167 at the default
                    // size, and Value becomes Maximum, again only when it is not already there.
                    if (Info[1].Y != (Height - Info[1].H - 18))
                    {
                        Draw_Thumb(Info[1].X, Height - Info[1].H - 18, Info[1].W, Info[1].H, ControlEvents.OnMouseDown);
                        Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.None);
                        Draw_Shaft_Below(0, 0, Width, 0, ControlEvents.None);
                        Value = Maximum;
                        if (scrollHandlers != null)
                        {
                            scrollHandlers();
                        }
                        if (this.playListBox != null)
                        {
                            this.playListBox.SetListFromScrollBar(Value);
                        }
                    }
                }
                else
                {
                    Draw_Thumb(Info[1].X, NewYPos, Info[1].W, Info[1].H, ControlEvents.OnMouseDown);
                    Draw_Shaft_Above(0, 17, Width, Info[1].Y - 17, ControlEvents.None);
                    Draw_Shaft_Below(0, NewYPos + Info[1].H + 1, Width, Height - 18 - NewYPos - Info[1].H, ControlEvents.None);
                    // MeterY is updated only on this in-range branch. After a snap, the next delta
                    // is still measured from the last in-range mouse position.
                    MeterY = MousePosition.Y;
                    int TrueHeight = Height - 34 - Info[1].H;
                    // The reverse of the layout formula. With Height 200 the true height is
                    // 200-34-15 = 151, and a thumb at 103 gives 20/151*86 = 11.39, stored as 11.
                    Value = (int)System.Math.Round((double)(((double)Maximum / (double)TrueHeight) * (Info[1].Y - 17)));
                    if (scrollHandlers != null)
                    {
                        scrollHandlers();
                    }
                    if (this.playListBox != null)
                    {
                        this.playListBox.SetListFromScrollBar(Value);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Lays out again only in the designer. At run time a resize leaves Info as it is.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            try
            {
                if (this.DesignMode)
                {
                    Draw();
                }

            }
            catch
            {
            }
        }
        /// <summary>
        /// In the designer the full layout is rebuilt; at run time ReDraw repaints the stored
        /// rectangles.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (this.DesignMode)
                {
                    Draw();
                }
                else
                {
                    ReDraw();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Repeats a shaft page while ShaftMovingUp is set, otherwise an arrow step, then drops the
        /// interval to 50 ms after the first tick.
        /// </summary>
        private void PageUp_Tick(object sender, EventArgs e)
        {
            try
            {
                if (ShaftMovingUp)
                {
                    Move_ShaftUp();
                }
                else
                {
                    Move_ThumbUp();
                }
                PageUp.Interval = 50;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Mirror of PageUp_Tick for the downward direction.
        /// </summary>
        private void PageDown_Tick(object sender, EventArgs e)
        {
            try
            {
                if (ShaftMovingDown)
                {
                    Move_ShaftDown();
                }
                else
                {
                    Move_ThumbDown();
                }
                PageDown.Interval = 50;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Only the sign of Delta counts: each wheel event moves 3 in that direction, clamped to
        /// 0..Maximum, whatever the size of the turn. Wheel up lowers Value.
        /// </summary>
        private void ScrollMouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Delta > 0)
                {
                    this.Value -= 3;
                    if (Value < 0)
                    {
                        this.Value = 0;
                    }
                    this.Move_ThumbUp();
                }
                else
                {
                    this.Value += 3;
                    if (Value > Maximum)
                    {
                        this.Value = Maximum;
                    }
                    this.Move_ThumbDown();
                }
                if (this.playListBox != null)
                {
                    this.playListBox.SetListFromScrollBar(Value);
                }
            }
            catch
            {
            }
        }

        private void ListScrollBar_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Which part was pressed decides the action; 0 (nothing) only records the press.
                int ptr = CursorPOS();
                switch (ptr)
                {
                    case 1:
                        // A press on the thumb starts a drag, and ListScrollBar_MouseMove routes
                        // moves to ThumbMover from now on.
                        ThumbMoving = true;
                        Draw_Thumb(Info[ptr].X, Info[ptr].Y, Info[ptr].W, Info[ptr].H, ControlEvents.OnMouseDown);
                        break;
                    case 2:
                        Draw_Shaft_Above(Info[ptr].X, Info[ptr].Y, Info[ptr].W, Info[ptr].H, ControlEvents.OnMouseDown);
                        Move_ShaftUp();
                        ShaftMovingUp = true;
                        PageUp.Enabled = true;
                        // Only the first shaft press of a hold records the starting value and
                        // direction. P_OldValue stays set until MouseUp or scrollTimer_Tick clears
                        // it.
                        if (P_OldValue == -1)
                        {
                            P_OldValue = Value;
                            isUp = true;
                        }
                        break;
                    case 3:
                        Draw_Shaft_Below(Info[ptr].X, Info[ptr].Y, Info[ptr].W, Info[ptr].H, ControlEvents.OnMouseDown);
                        Move_ShaftDown();
                        ShaftMovingDown = true;
                        PageDown.Enabled = true;
                        if (P_OldValue == -1)
                        {
                            P_OldValue = Value;
                            isUp = false;
                        }
                        break;
                    // Down arrow: one SmallChange step, clamped to Maximum, shown pressed.
                    // PageDown.Enabled is set so the up/down bookkeeping in MouseUp stays
                    // consistent.
                    case 4:
                        Draw_Arrow_Down(Info[ptr].X, Info[ptr].Y, Info[ptr].W, Info[ptr].H, ControlEvents.OnMouseDown);
                        if (Value + SmallChange > Maximum)
                        {
                            Value = Maximum;
                        }
                        else
                        {
                            Value += SmallChange;
                        }
                        Move_ThumbDown();
                        PageDown.Enabled = true;
                        break;
                    // Up arrow: one SmallChange step, clamped to 0, the mirror of the down-arrow
                    // case.
                    case 5:
                        Draw_Arrow_Up(Info[ptr].X, Info[ptr].Y, Info[ptr].W, Info[ptr].H, ControlEvents.OnMouseDown);
                        if (Value - SmallChange < 0)
                        {
                            Value = 0;
                        }
                        else
                        {
                            Value -= SmallChange;
                        }
                        Move_ThumbUp();
                        PageUp.Enabled = true;
                        break;
                }
                MouseDownNow = true;
                // Arms the 500 ms delay. If the button is still down when it fires, scrollTimer
                // starts repeating the press.
                triggerTimer.Start();
                // Anchors the drag at the press row. ThumbMover measures the first move from here.
                MeterY = e.Y;
                // Remembered so that MouseUp and MouseLeave know which part to repaint in its
                // normal look.
                CurrentMouseMove = ptr;

                // Every handler ends by passing the current Value to the playlist box, even when
                // nothing changed.
                if (this.playListBox != null)
                    this.playListBox.SetListFromScrollBar(Value);
            }
            catch
            {
            }
        }

        private void ListScrollBar_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // During a drag, every move is a drag step and hover tracking is skipped.
                if (ThumbMoving)
                {
                    ThumbMover();
                    return;
                }
                // With a button held somewhere other than the thumb, hover looks are left alone so
                // the pressed look stays.
                if (MouseDownNow)
                {
                    return;
                }
                int ptr = CursorPOS();
                // A repaint happens only when the cursor crosses into a different part.
                if (ptr == CurrentMouseMove)
                {
                    return;
                }
                // Restores the part the cursor left. Shafts need no restore because their hover
                // and normal looks are the same.
                switch (CurrentMouseMove)
                {
                    case 1:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        break;
                    case 4:
                        Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.None);
                        break;
                    case 5:
                        Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.None);
                        break;
                }
                CurrentMouseMove = ptr;
                // Draws the newly entered part in its hover state. For the thumb and arrows this
                // uses the normal images, so hover does not change their look.
                switch (ptr)
                {
                    case 1:
                        Draw_Thumb(Info[ptr].X, Info[ptr].Y, Info[ptr].W, Info[ptr].H, ControlEvents.OnMouseMove);
                        break;
                    case 4:
                        Draw_Arrow_Down(Info[ptr].X, Info[ptr].Y, Info[ptr].W, Info[ptr].H, ControlEvents.OnMouseMove);
                        break;
                    case 5:
                        Draw_Arrow_Up(Info[ptr].X, Info[ptr].Y, Info[ptr].W, Info[ptr].H, ControlEvents.OnMouseMove);
                        break;
                }
                if (this.playListBox != null)
                    this.playListBox.SetListFromScrollBar(Value);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Ends every press: clears the flags, stops both timers, forgets the recorded start value
        /// and ends any drag.
        /// </summary>
        private void ListScrollBar_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                MouseDownNow = false;
                triggerTimer.Stop();
                this.scrollTimer.Stop();
                P_OldValue = -1;
                ThumbMoving = false;
                // Repaints the released part and, for shafts and arrows, disables its PageUp or
                // PageDown flag and restores its 500 ms interval.
                switch (CurrentMouseMove)
                {
                    case 1:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        break;
                    case 2:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        ShaftMovingUp = false;
                        PageUp.Enabled = false;
                        PageUp.Interval = 500;
                        break;
                    case 3:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        ShaftMovingDown = false;
                        PageDown.Enabled = false;
                        PageDown.Interval = 500;
                        break;
                    case 4:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.None);
                        PageDown.Enabled = false;
                        PageDown.Interval = 500;
                        break;
                    case 5:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.None);
                        PageUp.Enabled = false;
                        PageUp.Interval = 500;
                        break;
                }
                // Resets to "no part", so the next move repaints whatever is under the cursor.
                CurrentMouseMove = 0;

                if (this.playListBox != null)
                    this.playListBox.SetListFromScrollBar(Value);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Repaints and releases the part last pressed or hovered, as MouseUp does. MouseDownNow,
        /// ThumbMoving, P_OldValue and the two press timers are left as they are.
        /// </summary>
        private void ListScrollBar_MouseLeave(object sender, System.EventArgs e)
        {
            try
            {
                switch (CurrentMouseMove)
                {
                    case 1:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        break;
                    case 2:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        ShaftMovingUp = false;
                        PageUp.Enabled = false;
                        PageUp.Interval = 500;
                        break;
                    case 3:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        ShaftMovingDown = false;
                        PageDown.Enabled = false;
                        PageDown.Interval = 500;
                        break;
                    case 4:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.None);
                        PageDown.Enabled = false;
                        PageDown.Interval = 500;
                        break;
                    case 5:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.None);
                        PageUp.Enabled = false;
                        PageUp.Interval = 500;
                        break;
                }
                CurrentMouseMove = 0;
                if (this.playListBox != null)
                    this.playListBox.SetListFromScrollBar(Value);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Key release restores the normal look and turns off the PageUp or PageDown flag.
        /// ProcessDialogKey then moves again on the next press of that key.
        /// </summary>
        private void ListScrollBar_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.KeyData)
                {
                    case Keys.Up:
                    {
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.None);
                        PageUp.Enabled = false;
                        PageUp.Interval = 500;
                    }
                        break;
                    case Keys.PageUp:
                    {
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.None);
                        PageUp.Enabled = false;
                        PageUp.Interval = 500;
                    }
                        break;
                    case Keys.Down:
                    {
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.None);
                        PageDown.Enabled = false;
                        PageDown.Interval = 500;
                    }
                        break;
                    case Keys.PageDown:
                    {
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.None);
                        PageDown.Enabled = false;
                        PageDown.Interval = 500;
                    }
                        break;
                    // Right is taken with no action, matching ProcessDialogKey.
                    case Keys.Right:
                        break;
                }
                if (this.playListBox != null)
                    this.playListBox.SetListFromScrollBar(Value);
            }
            catch
            {
            }

        }
        /// <summary>
        /// Handles Up, Down, PageUp, PageDown and Right before normal key handling. Each move
        /// happens only while the matching PageUp or PageDown flag is off and then sets it. A held
        /// key therefore moves once, and moves again only after KeyUp clears the flag.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            try
            {
                switch (keyData)
                {
                    case Keys.Up:
                    {
                       if (PageUp.Enabled == false)
                        {
                            // Up: one SmallChange step with the arrow shown pressed, clamped at 0.
                            Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.OnMouseDown);
                            if (Value - SmallChange < 0)
                            {
                                Value = 0;
                            }
                            else
                            {
                                Value -= SmallChange;
                            }
                            Move_ThumbUp();
                            PageUp.Enabled = true;
                        }
                    }
                        break;
                    case Keys.PageUp:
                    {
                        if (PageUp.Enabled == false)
                        {
                            // PageUp moves a fixed 13, not LargeChange. Value 5 gives -8, which is
                            // clamped to 0.
                            Value -= 13;
                            if (Value < 0)
                            {
                                Value = 0;
                            }

                            Move_ThumbUp();
                            PageUp.Enabled = true;
                        }
                    }
                        break;
                    case Keys.Down:
                    {
                        if (PageDown.Enabled == false)
                        {
                            // Down: one SmallChange step with the arrow shown pressed, clamped at
                            // Maximum.
                            Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.OnMouseDown);
                            if (Value + SmallChange > Maximum)
                            {
                                Value = Maximum;
                            }
                            else
                            {
                                Value += SmallChange;
                            }
                            Move_ThumbDown();
                            PageDown.Enabled = true;
                        }
                    }
                        break;
                    case Keys.PageDown:
                    {
                        if (PageDown.Enabled == false)
                        {
                            // PageDown moves a fixed 13: Value 12 with Maximum 20 gives 25, which
                            // is clamped to 20.
                            Value += 13;
                            if (Value > Maximum)
                            {
                                Value = Maximum;
                            }
                            Move_ThumbDown();
                            PageDown.Enabled = true;
                        }
                    }
                        break;
                    case Keys.Right:
                        break;
                    default:
                        return base.ProcessDialogKey(keyData);
                }
                // The listed keys are reported as handled; any other key, such as Tab, gets the
                // base class's handling.
                return true;
            }
            catch
            {
            }
            // Reached only after an exception, reporting the key as not handled.
            return false;
        }
        /// <summary>
        /// One auto-repeat step. It hit-tests the cursor again, so it acts on whatever part is
        /// under the cursor now rather than on the part first pressed. When paging brings the thumb
        /// under a still cursor, the result is 1 and the repeat turns into a drag. Unlike
        /// MouseDown, it neither records P_OldValue nor restarts triggerTimer.
        /// </summary>
        private void ScrollBarUpDown()
        {
            try
            {
                int ptr = CursorPOS();
                switch (ptr)
                {
                    case 1:
                        ThumbMoving = true;
                        Draw_Thumb(Info[ptr].X, Info[ptr].Y, Info[ptr].W, Info[ptr].H, ControlEvents.OnMouseDown);
                        break;
                    case 2:
                        Draw_Shaft_Above(Info[ptr].X, Info[ptr].Y, Info[ptr].W, Info[ptr].H, ControlEvents.OnMouseDown);
                        Move_ShaftUp();
                        ShaftMovingUp = true;
                        PageUp.Enabled = true;
                        break;
                    case 3:
                        Draw_Shaft_Below(Info[ptr].X, Info[ptr].Y, Info[ptr].W, Info[ptr].H, ControlEvents.OnMouseDown);
                        Move_ShaftDown();
                        ShaftMovingDown = true;
                        PageDown.Enabled = true;
                        break;
                    case 4:
                        Draw_Arrow_Down(Info[ptr].X, Info[ptr].Y, Info[ptr].W, Info[ptr].H, ControlEvents.OnMouseDown);
                        if (Value + SmallChange > Maximum)
                        {
                            Value = Maximum;
                        }
                        else
                        {
                            Value += SmallChange;
                        }
                        Move_ThumbDown();
                        PageDown.Enabled = true;
                        break;
                    case 5:
                        Draw_Arrow_Up(Info[ptr].X, Info[ptr].Y, Info[ptr].W, Info[ptr].H, ControlEvents.OnMouseDown);
                        if (Value - SmallChange < 0)
                        {
                            Value = 0;
                        }
                        else
                        {
                            Value -= SmallChange;
                        }
                        Move_ThumbUp();
                        PageUp.Enabled = true;
                        break;
                }
                MouseDownNow = true;
                Point MousePosition = this.PointToClient(Cursor.Position);
                // MeterY is set from the live cursor position, because this runs from a timer with
                // no mouse event, keeping a repeat-started drag anchored where the cursor is now.
                MeterY = MousePosition.Y;
                CurrentMouseMove = ptr;

                if (this.playListBox != null)
                    this.playListBox.SetListFromScrollBar(Value);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs about every 100 ms while the button stays down after the 500 ms delay.
        /// </summary>
        private void scrollTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Writes Value, P_OldValue and isUp to the trace listeners on every tick.
                System.Diagnostics.Trace.WriteLine(Value.ToString() + "*" + P_OldValue.ToString() + "*" + isUp.ToString());
                if (P_OldValue != -1)
                {
                    // With a value recorded, the repeat stops and the record is cleared once Value
                    // is above it for an up press, or below it for a down press. Otherwise each
                    // tick repeats the press.
                    if (isUp && Value > P_OldValue || !isUp && Value < P_OldValue)
                    {
                        this.scrollTimer.Stop();
                        P_OldValue = -1;
                        return;
                    }
                }
                this.ScrollBarUpDown();
            }
            catch
            {
            }
        }
        private void ListScrollBar_MouseHover(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fires once, 500 ms after a press. Auto-repeat starts only if the button has not been
        /// released in the meantime.
        /// </summary>
        private void triggerTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                triggerTimer.Stop();
                if (MouseDownNow)
                {
                    this.scrollTimer.Start();
                }
            }
            catch
            {
            }
        }

    }
}
