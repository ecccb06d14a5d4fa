/*
 * Holds one control's data as a mutable record: four integers, a name, and a second coordinate
 * pair kept apart from the first. Every property is a plain get/set over its private field, with
 * no checks and no events. Callers can read and write values in any order and must keep the two
 * coordinate pairs in step themselves.
 */
namespace LormeVik.UsersForm.TreeView.ScrollBar
{
    public class ControlInfo
    {

        //控件的横坐标
        private int P_X;
        //控件的纵坐标
        private int P_Y;
        //控件的长度
        private int P_H;
        //控件的宽度
        private int P_W;
        //控件名
        private string P_Name;

        #region 保存移动的横纵坐标
        //横坐标
        int P_X2;
        //纵坐标
        int P_Y2;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ControlInfo()
        {
            // Starts every number at zero and the name at an empty string, so a new instance
            // returns a non-null Name until a caller assigns null.
            P_X = 0;
            P_Y = 0;
            P_H = 0;
            P_W = 0;
            P_Name = "";
            P_X2 = 0;
            P_Y2 = 0;
        }

        public int X
        {
            get
            {
                return P_X;
            }
            set
            {
                P_X = value;
            }
        }
        public int Y
        {
            get
            {
                return P_Y;
            }
            set
            {
                P_Y = value;
            }
        }
        public int H
        {
            get
            {
                return P_H;
            }
            set
            {
                P_H = value;
            }
        }
        public int W
        {
            get
            {
                return P_W;
            }
            set
            {
                P_W = value;
            }
        }
        public string Name
        {
            get
            {
                return P_Name;
            }
            set
            {
                P_Name = value;
            }
        }
        /// <summary>
        /// 当前移动的横坐标
        /// </summary>
        public int X2
        {
            get
            {
                return P_X2;
            }
            set
            {
                // Writing X2 leaves X unchanged, and the reverse, so the two pairs match only when
                // callers copy one into the other.
                P_X2 = value;
            }
        }
        /// <summary>
        /// 当前移动的纵坐标
        /// </summary>
        public int Y2
        {
            get
            {
                return P_Y2;
            }
            set
            {
                P_Y2 = value;
            }
        }
    }
}
