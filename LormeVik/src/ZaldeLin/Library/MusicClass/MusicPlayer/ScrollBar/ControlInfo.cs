/*
 * Stores position, size, a name and a second coordinate pair for one control as plain mutable
 * values; each property reads or writes its own backing field without checks.
 */
namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.ScrollBar {
    public class ControlInfo {
        private int P_X;
        private int P_Y;
        private int P_H;
        private int P_W;
        private string P_Name;
        private int P_X2;
        private int P_Y2;
        /// <summary>
        /// Assigns every field explicitly, so Name starts as an empty string rather than null.
        /// </summary>
        public ControlInfo()
            : base() {
            this.P_X = 0;
            this.P_Y = 0;
            this.P_H = 0;
            this.P_W = 0;
            this.P_Name = "";
            this.P_X2 = 0;
            this.P_Y2 = 0;
        }
        public int X {
            set {
                this.P_X = value;
            }
            get {
                return this.P_X;
            }
        }
        public int Y {
            set {
                this.P_Y = value;
            }
            get {
                return this.P_Y;
            }
        }
        public int H {
            set {
                this.P_H = value;
            }
            get {
                return this.P_H;
            }
        }
        public int W {
            set {
                this.P_W = value;
            }
            get {
                return this.P_W;
            }
        }
        /// <summary>
        /// The setter stores whatever it receives, null included, so the empty-string default lasts
        /// only until the first assignment.
        /// </summary>
        public string Name {
            set {
                this.P_Name = value;
            }
            get {
                return this.P_Name;
            }
        }
        /// <summary>
        /// X2 and Y2 are never derived from X, Y, W or H, so a caller moving or resizing the
        /// control must update them itself.
        /// </summary>
        public int X2 {
            set {
                this.P_X2 = value;
            }
            get {
                return this.P_X2;
            }
        }
        public int Y2 {
            set {
                this.P_Y2 = value;
            }
            get {
                return this.P_Y2;
            }
        }
    }
}
