/*
 * Records a control's position, size and name as plain mutable values, with each property reading
 * and writing its own backing field and doing no validation. X2 and Y2 are not computed from X, Y,
 * W and H, so they stay at zero until assigned.
 */
using System.Windows.Forms;

namespace LormeVik.BillingHistory.ScrollBar
{
    public class ControlInfo
    {
        //컨트롤 위치
        int P_X;
        int P_Y;
        int P_H;
        int P_W;

        string P_Name;

        int P_X2;
        int P_Y2;

        //생성자
        public ControlInfo()
        {
            // Every number starts at zero and the name at an empty string, so a new instance
            // describes a zero-sized rectangle at the origin.
            P_X = 0;
            P_Y = 0;
            P_H = 0;
            P_W = 0;
            P_Name = "";
            P_X2 = 0;
            P_Y2 = 0;
        }
        //X 좌표
        public int X
        {
            set
            {
                P_X = value;
            }
            get
            {
                return P_X;
            }
        }
        //Y 좌표
        public int Y
        {
            set
            {
                P_Y = value;
            }
            get
            {
                return P_Y;
            }
        }
        //높이
        public int H
        {
            set
            {
                P_H = value;
            }
            get
            {
                return P_H;
            }
        }
        //넓이
        public int W
        {
            set
            {
                P_W = value;
            }
            get
            {
                return P_W;
            }
        }
        //아이템 이름
        public string Name
        {
            set
            {
                P_Name = value;
            }
            get
            {
                return P_Name;
            }
        }
        //넓이 높이가 추가된좌표
        public int X2
        {
            // Nothing here keeps X2 equal to X plus W: setting X to 10 and W to 50 leaves X2 at
            // its last assigned value, not 60.
            set
            {
                P_X2 = value;
            }
            get
            {
                return P_X2;
            }
        }
        //넓이 높이가 추가된 좌표
        public int Y2
        {
            set
            {
                P_Y2 = value;
            }
            get
            {
                return P_Y2;
            }
        }
    }
}
