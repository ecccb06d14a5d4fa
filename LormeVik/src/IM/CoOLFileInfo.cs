/*
 * Parses an identifier string of the form sender#fileName, tab, size, tab, dateTime into public
 * fields.
 */
using System;

namespace LormeVik.IM
{
    public class CoOLFileInfo
    {
        public string uid;
        public string sender;
        public string fileName;
        public uint fileSize;
        public string dateTime;

        public CoOLFileInfo(string uid)
        {
            // On a missing part or a non-numeric size, the exception is caught, and fields set
            // before it keep their values.
            try
            {
                this.uid = uid;
                string[] s1 = uid.Split('\t');
                fileSize = (uint)int.Parse(s1[1]);
                dateTime = s1[2];

                string[] s2 = s1[0].Split('#');
                sender = s2[0];
                fileName = s2[1];
            }
            catch (Exception x)
            {
                if (Global.Debug > 0) System.Windows.Forms.MessageBox.Show("CoOLFileInfo: " + x.ToString());
            }
        }
    }
}
