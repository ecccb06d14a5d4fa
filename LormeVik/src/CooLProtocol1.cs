/*
 * Implements the client side of a binary request/reply protocol over TCP, optionally wrapped in an
 * HTTP POST, together with the service calls built on it. Each public operation fills shared
 * fields (mobileNo, password, service, destination, data, dataType, sometimes dataByte) and then
 * calls communicate, or calls connect, send and receive itself. pack turns those fields into the
 * outgoing header and authentication block, and unpack copies each reply header back into the same
 * fields. Reply payloads land in dataByte, and errorHandler maps their five-character codes to
 * dialogs and a continue-or-stop result. File transfers add an announce step that must be answered
 * with M0301 before the content is streamed, and two exchanges on one instance at the same time
 * would overwrite each other's state.
 */
namespace LormeVik
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using LormeVik.Dialogs.AuthenticationDialog;
    using LormeVik.Dialogs.ErrorMessages.AccountDisable;
    using LormeVik.Dialogs.ErrorMessages.CannotConnectToServer;
    using LormeVik.Dialogs.ErrorMessages.Kickout;
    using LormeVik.Dialogs.ErrorMessages.UserExist;
    using LormeVik.Dialogs.ErrorMessages.WrongPassword;
    using LormeVik.Dialogs.ProgressBar;
    using LormeVik.Dialogs.RegistrationSuccess;
    using LormeVik.Dialogs.ReLogin;
    using LormeVik.Dialogs.SendFail;
    using LormeVik.Dialogs.SendSuccess;
    using LormeVik.Library;

    /// <summary>
    /// All protocol state lives in public fields. Because unpack overwrites service, status,
    /// dataType, dataSize and mode from every reply, these fields describe the server's last packet
    /// after a receive, not the request that was sent.
    /// </summary>
    public class CooLProtocol1
    {
        /// <summary>
        /// Results of login(mobileNo, password).
        /// </summary>
        public enum LoginConst
        {
            LOGINOK = 1,
            WRONGPASSWORD = 0,
            LOGINIGNORE = 2,
            /// <summary>
            /// login(mobileNo, password) maps every token it does not list to this value, including
            /// the empty string communicate returns when no reply arrives and any exception inside
            /// login.
            /// </summary>
            UNABLETOCONNECTCOOLSERVER = -1,
            ACCOUNTDISABLE = -3,
            POPSERVERLOSES = -23
        }

        /// <summary>
        /// One buffer serves both directions. On send it holds the optional HTTP text followed by
        /// the 31-byte binary header, which is why it is 178 bytes. On receive it takes the
        /// 150-byte HTTP response header and then the 15-byte reply header.
        /// </summary>
        public byte[] header;
        /// <summary>
        /// Written by pack as the first byte of the binary header.
        /// </summary>
        public uint version = 2;
        /// <summary>
        /// Outgoing 32-byte block: byte 0 stays zero, mobileNo in ASCII starts at byte 1 and the
        /// password, cut to 10 characters, starts at byte 22. pack clears the block first, so
        /// shorter values leave zeros behind them.
        /// </summary>
        public byte[] authentication;
        public byte[] destinationByte;
        public byte[] dataByte;
        /// <summary>
        /// pack writes this value into every request. unpack throws and closes the socket when a
        /// reply carries a different value.
        /// </summary>
        public uint session;
        public uint service = 0;
        /// <summary>
        /// When the server sets bit 0, every reply loop and streaming loop ends. The field starts
        /// at 1, so a streaming loop that runs before any receive stops after its first block.
        /// </summary>
        public uint status = 1;
        public uint destinationSize;
        public uint dataSize;
        /// <summary>
        /// In a request, 1 or 9 means ASCII, 2 means UTF-16 and 8 means UTF-8; other values with
        /// bit 2 set send dataByte as prepared. After a receive the field holds the reply's type,
        /// and communicate decodes by that type.
        /// </summary>
        public uint dataType = 1;
        public string mobileNo;
        public string password;
        public string destination;
        public string data;
        /// <summary>
        /// Counts payload bytes sent by send(true) and sendBlock, and payload bytes written by
        /// receiveBlock. downloadIMFile compares it with the expected file size.
        /// </summary>
        public int totalSentByte = 0;
        /// <summary>
        /// send and sendBlock reset it to false, and unpack sets it from the high bit of reply byte
        /// 11.
        /// </summary>
        public bool mode;
        public Socket socket;
        public IPAddress ipAddress = null;
        public IPEndPoint endPoint;
        /// <summary>
        /// connect starts a new worker only when there is none or the previous one has finished.
        /// </summary>
        public System.Threading.Thread ConnectSocketThread = null;
        public bool isConnected = false;
        /// <summary>
        /// Acts as the minimum receive timeout; connect uses its argument instead only when the
        /// argument is larger.
        /// </summary>
        public int receiveTimeOut = Global.RECEIVETIMEOUT;
        /// <summary>
        /// pack clears it on every request, and communicate adds each ASCII reply of the current
        /// exchange to it.
        /// </summary>
        public ArrayList returnStringArray = null;
        public bool IsDisposed = false;
        /// <summary>
        /// When true, streaming sends longer than ten send blocks show a progress dialog on its own
        /// thread. uploadIMFile and uploadCoOLPad set it to false, and nothing here sets it back.
        /// </summary>
        private bool showProgressBar = true;

        public CooLProtocol1()
        {
            try
            {
                this.IsDisposed = false;
                Random radForSession = new Random();
                // Next(int.MaxValue) yields 0 to int.MaxValue - 1, so the value fits the four
                // bytes pack writes and always has its top bit clear.
                this.session = (uint)radForSession.Next(int.MaxValue);
                this.header = new byte[178];
                this.authentication = new byte[32];
                this.destinationByte = new byte[65535 + 1];
                this.dataByte = new byte[1];
                this.mode = false;
                this.returnStringArray = new ArrayList();
            }
            catch (Exception exp)
            {
                if (Global.Debug > 1)
                    MessageBox.Show("CooLProtocol1 " + exp.ToString());
            }
        }

        /// <summary>
        /// Runs on the connect worker. It waits in 30 ms steps until connect has created the
        /// socket, resolves Global.server once and caches the address, then calls Connect. It
        /// returns once Connected is true and leaves on the first exception, so each worker makes
        /// one connection attempt.
        /// </summary>
        private void ConnectSocketThreadFunction()
        {
            while (true)
            {
                if (null != this.socket && this.socket.Connected)
                    return;

                if (null == this.socket)
                {
                    System.Threading.Thread.Sleep(30);
                    continue;
                }

                try
                {
                    if (null == this.ipAddress)
                    {
                        // Only the first address from the lookup is used, and it is cached in
                        // ipAddress for every later connect on this instance.
                        ipAddress = Dns.GetHostByName(Global.server).AddressList[0];
                        if (Global.Debug > 1)
                            MessageBox.Show("IP address of " + Global.server + ": " + ipAddress.ToString());
                    }

                    this.endPoint = new IPEndPoint(this.ipAddress, Global.port);
                    this.socket.Connect(this.endPoint);
                }
                catch (SocketException se)
                {
                    if (Global.Debug > 1)
                    {
                        string errorDetail = string.Format("Message: {0}\nNativeErrorCode: {1}\nErrorCode: {2}", se.Message, se.NativeErrorCode, se.ErrorCode);
                        MessageBox.Show("ConnectSocketThread1: " + errorDetail);
                        MessageBox.Show("ConnectSocketThread2: " + se.ToString());
                    }
                    break;
                }
                catch (Exception exp)
                {
                    if (Global.Debug > 1)
                        MessageBox.Show("ConnectSocketThread3: " + exp.ToString());
                    break;
                }
            }
        }

        /// <summary>
        /// Creates a fresh TCP socket on every call and sets its options before the worker connects
        /// it. Join limits the wait to Global.Timeout_Conn; if the worker is still connecting when
        /// the wait ends, the result is false even though the socket may connect later.
        /// </summary>
        public bool connect(int receiveTimeOut)
        {
            try
            {
                this.socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
            catch (Exception exp)
            {
                if (Global.Debug > 1)
                    MessageBox.Show("connect: " + exp.ToString());
                this.isConnected = false;
                return false;
            }

            this.socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, Global.SENDTIMETOUT);
            // The receive timeout is the larger of the argument and receiveTimeOut. connect(0)
            // uses the field, and an argument of 20000 is used whenever it exceeds the field.
            if (receiveTimeOut > this.receiveTimeOut)
            {
                this.socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, receiveTimeOut);
                if (Global.Debug > 1)
                    MessageBox.Show("Receive timeout set to " + receiveTimeOut.ToString());

            }
            else
                this.socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, this.receiveTimeOut);

            this.socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, Global.SENDBLOCKSIZE);

            try
            {
                // A worker still running from an earlier call is neither replaced nor joined, so
                // isConnected is read at once from the new socket.
                if (null == this.ConnectSocketThread || false == this.ConnectSocketThread.IsAlive)
                {
                    this.ConnectSocketThread = new System.Threading.Thread(new System.Threading.ThreadStart(ConnectSocketThreadFunction));
                    this.ConnectSocketThread.Name = "ConnectSocketThread";
                    this.ConnectSocketThread.Start();
                    this.ConnectSocketThread.Join(Global.Timeout_Conn);
                }

                this.isConnected = this.socket.Connected;
            }
            catch (Exception exp)
            {
                this.isConnected = false;
                if (Global.Debug > 0)
                    MessageBox.Show("connect2: " + exp.ToString());
            }
            return this.isConnected;
        }

        /// <summary>
        /// Only a connected socket is closed, but isConnected is cleared in every case.
        /// </summary>
        public void disconnect()
        {
            if (null != this.socket && this.socket.Connected)
                this.socket.Close();
            this.isConnected = false;
        }

        /// <summary>
        /// Serialises the request fields into header, authentication, destinationByte and dataByte;
        /// ptr is the length of the optional HTTP prefix. A definedSize above zero replaces the
        /// payload length written to the header, which lets sendBlock announce a file that is not
        /// in memory. Each block is guarded separately, so a failure in one still lets the later
        /// blocks be written.
        /// </summary>
        private void pack(uint definedSize)
        {
            int ptr = 0;
            this.returnStringArray.Clear();

            try
            {
                if (this.destination == null)
                    this.destination = "";

                this.destinationByte = Encoding.UTF8.GetBytes(this.destination.ToCharArray());
                this.destinationSize = (uint)this.destinationByte.Length;
                if (this.data == null)
                    this.data = "";

                // Only these four types are encoded from data. Any other type, such as 4 or the
                // file types with bit 2 set, leaves dataByte exactly as the caller prepared it,
                // which is how binary payloads go out.
                if (dataType == 1 || dataType == 9)
                    this.dataByte = Encoding.ASCII.GetBytes(this.data.ToCharArray());
                else if (dataType == 2)
                    this.dataByte = Encoding.Unicode.GetBytes(this.data.ToCharArray());
                else if (dataType == 8)
                    this.dataByte = Encoding.UTF8.GetBytes(this.data.ToCharArray());

                if (definedSize > 0)
                    this.dataSize = definedSize;
                else
                    this.dataSize = (uint)this.dataByte.Length;

                if (Global.useHTTP)
                {
                    // 63 is the 31-byte binary header plus the 32-byte authentication block. For
                    // example, destination "jpg" (3 bytes) with 1000 data bytes gives 1066.
                    uint contentLength = 63U + destinationSize + dataSize;
                    // The ten-digit zero-padded Content-Length keeps this text the same length for
                    // every request, so the binary header after it always starts at the same
                    // offset.
                    string headerString = String.Format(
                        "POST /CoOL.php HTTP/1.1\r\n" +
                        "Host: gateway.example\r\n" +
                        "Connection: close\r\n" +
                        "Content-Type: application/x-www-form-urlencoded\r\n" +
                        "Content-Length: {0:0000000000}\r\n" +
                        "\r\n", contentLength
                    );
                    byte[] headerBytes = System.Text.Encoding.ASCII.GetBytes(headerString);
                    headerBytes.CopyTo(header, 0);
                    ptr = headerBytes.Length;
                }

                // Layout from ptr: 0 version, 1–8 client ID, 9 onward neverUpdateBefore, 17–20
                // session, 21–22 destination length, 23–26 payload length, 27 service, 29–30
                // dataType. Multi-byte values are little-endian, so a session of 0x01020304 goes
                // out as 04 03 02 01.
                header[ptr] = (byte)this.version;
                // A missing client ID, or one that is not eight characters long, is replaced by a
                // random eight-digit number. The number is stored in Global.clientID, so later
                // packets reuse it.
                if (Global.clientID == null || Global.clientID.Length != 8)
                {
                    Random rd = new Random((int)DateTime.Now.Ticks);
                    Global.clientID = rd.Next(10000000, 99999999).ToString();

                    if (Global.Debug > 0)
                        MessageBox.Show("Random ClientID: " + Global.clientID);
                }

                byte[] clientID = Encoding.ASCII.GetBytes(Global.clientID.ToCharArray());
                clientID.CopyTo(this.header, ptr + 1);
                clientID = Encoding.ASCII.GetBytes(Global.neverUpdateBefore.ToCharArray());
                clientID.CopyTo(this.header, ptr + 9);

                header[ptr + 17] = (byte)(session & 0x000000FF);
                header[ptr + 18] = (byte)((session >> 8) & 0x000000FF);
                header[ptr + 19] = (byte)((session >> 16) & 0x000000FF);
                header[ptr + 20] = (byte)((session >> 24) & 0x000000FF);
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("pack: " + exp.ToString());
            }

            try
            {
                // The destination length field holds two bytes and the payload length field holds
                // four.
                header[ptr + 21] = (byte)(this.destinationByte.Length & 0x00FF);
                header[ptr + 22] = (byte)((this.destinationByte.Length >> 8) & 0x00FF);
                if (definedSize > 0)
                {
                    header[ptr + 23] = (byte)(definedSize & 0x000000FF);
                    header[ptr + 24] = (byte)((definedSize >> 8) & 0x000000FF);
                    header[ptr + 25] = (byte)((definedSize >> 16) & 0x000000FF);
                    header[ptr + 26] = (byte)((definedSize >> 24) & 0x000000FF);
                }
                else
                {
                    header[ptr + 23] = (byte)(dataByte.Length & 0x00FF);
                    header[ptr + 24] = (byte)((dataByte.Length >> 8) & 0x00FF);
                    header[ptr + 25] = (byte)((dataByte.Length >> 16) & 0x00FF);
                    header[ptr + 26] = (byte)((dataByte.Length >> 24) & 0x00FF);
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug>0)
                    MessageBox.Show("pack3: " + exp.ToString());
            }

            try
            {
                this.header[ptr + 27] = (byte)service;
                this.header[ptr + 29] = (byte)(dataType & 0x00FF);
                this.header[ptr + 30] = (byte)((dataType >> 8) & 0x00FF);
                System.Array.Clear(authentication, 0, 32);
                if (this.mobileNo != null)
                {
                    byte[] textByte = Encoding.ASCII.GetBytes(mobileNo.ToCharArray());
                    textByte.CopyTo(this.authentication, 1);
                }
                if (this.password != null)
                {
                    // The password field itself is shortened to 10 characters, so it fits bytes 22
                    // to 31 of the authentication block.
                    if (this.password.Length > 10)
                        this.password = this.password.Substring(0, 10);

                    byte[] textByte = Encoding.ASCII.GetBytes(this.password.ToCharArray());
                    textByte.CopyTo(this.authentication, 22);
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug>0)
                    MessageBox.Show("pack4: " + exp.ToString());
            }
        }

        /// <summary>
        /// Normally, we do not require the server to ACK regularly
        /// </summary>
        ///
        /// <param name="ACKmode"></param>
        public int send(bool ACKmode)
        {
            // Sends one request on the already connected socket in this order: header (31 bytes
            // raw, 178 with HTTP), 32 authentication bytes, destination, payload. Returns the
            // total byte count passed through Send. Returns 0 when the socket is not connected,
            // the type is unknown or the header fails. In ACK mode the payload goes out in blocks,
            // with replies read between them.
            if (false == this.socket.Connected)
                return 0;

            int sentLen = 0;
            this.mode = false;

            // Accepted types are 1, 2, 8, 9 and any value with bit 2 set. For example, 4 | 256 for
            // a JPEG passes and 3 does not.
            if (dataType != 1 && dataType != 2 && dataType != 8 && dataType != 9 && 0 == (dataType & 4))
            {
                if (Global.Debug > 0)
                    MessageBox.Show("pack: fatal error. Packet not sent due to undefined dataType: " + dataType.ToString());
                return 0;
            }

            // pack(0) takes the payload length from dataByte after encoding.
            this.pack(0);
            try
            {
                if (Global.useHTTP)
                    sentLen += this.socket.Send(header, 0, 178, SocketFlags.None);
                else
                    sentLen += this.socket.Send(header, 0, 31, SocketFlags.None);
            }
            catch (Exception exp)
            {
                if (Global.Debug>0)
                    MessageBox.Show("send: " + exp.ToString());
                return 0;
            }

            try
            {
                sentLen += this.socket.Send(authentication, 0, 32, SocketFlags.None);

                if (this.destinationByte.Length > 0)
                    sentLen += this.socket.Send(this.destinationByte, 0, this.destinationByte.Length, SocketFlags.None);

                if (dataByte.Length > 0)
                {
                    if (false == ACKmode)
                    {
                        sentLen += this.socket.Send(this.dataByte, 0, this.dataByte.Length, SocketFlags.None);
                    }
                    else
                    {
                        Thread progressBarThread = null;
                        ProgressBarDialog pb = new ProgressBarDialog();
                        // The progress dialog runs only for payloads over ten send blocks, and
                        // pb.end is called only if its thread is still running at the end.
                        if (showProgressBar && dataByte.Length > Global.SENDBLOCKSIZE * 10)
                        {
                            progressBarThread = new Thread(new ThreadStart(pb.start));
                            progressBarThread.Name = "progressBarThread";
                            progressBarThread.Start();
                        }

                        Global.cancelSend = false;
                        int left = dataByte.Length;
                        int ret = 0;
                        int result = 0;
                        int ack = 0;
                        totalSentByte = 0;
                        // Keeps a reference to the payload, because the receive below replaces
                        // this.dataByte with the server's reply; sending continues from
                        // dataByte_p.
                        byte[] dataByte_p = dataByte;
                        do
                        {
                            if (left > Global.SENDBLOCKSIZE)
                                result = Global.SENDBLOCKSIZE;
                            else
                                result = left;

                            // Global.cancelSend closes the socket and stops before the next block.
                            // It is cleared at the start and at the end, so a cancel does not
                            // carry over to the next send.
                            if (Global.cancelSend)
                            {
                                socket.Close();
                                break;
                            }

                            ret = this.socket.Send(dataByte_p, this.totalSentByte, result, SocketFlags.None);
                            this.totalSentByte += ret;
                            left -= ret;
                            sentLen += ret;
                            // Integer percentage; for example, 3000 of 12000 bytes gives 25.
                            Global.progress = totalSentByte * 100 / dataByte_p.Length;

                            // wait for an ACK every ACKBLOCK bytes to make sure server is not pending.
                            if (this.totalSentByte % Global.ACKBLOCK == 0)
                            {
                                this.isConnected = true;
                                // A reply starting with M0301 lets sending go on: continue jumps
                                // to the loop test, which now uses the receive length and the
                                // reply's status. Any other reply ends the upload, and a reply
                                // shorter than five characters throws into the catch below. With a
                                // block size of 1000 and an ACKBLOCK of 3000, the reply is awaited
                                // after every third full block.
                                ack = this.receive();
                                string strReceived = System.Text.Encoding.ASCII.GetString(this.dataByte);
                                if ("M0301" == strReceived.Substring(0, 5))
                                    continue;
                                else
                                    break;
                            }

                            // Without an ACK wait, the loop continues while the last Send moved
                            // bytes and status bit 0 is clear. Once left reaches 0, a zero-byte
                            // Send returns 0 and ends the loop.
                            ack = ret;
                        }
                        while (ack > 0 && 0 == (status & 1));
                        Global.cancelSend = false;
                        if (showProgressBar && null != progressBarThread && progressBarThread.ThreadState == System.Threading.ThreadState.Running)
                            pb.end();
                    }
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug>0)
                    MessageBox.Show("send2: " + exp.ToString());
            }

            return sentLen;
        }

        /// <summary>
        /// A very specialized implementation of send()
        /// Fill the header and then read the file byte while sending it
        /// </summary>
        ///
        /// <param name="filename"></param>
        public int sendBlock(string filename)
        {
            // Sends like send, but announces the file length through pack(definedSize) and streams
            // the file from disk in SENDBLOCKSIZE pieces, with no ACK waits. The whole file is
            // therefore never held in memory. Returns the bytes sent, or 0 when streaming throws.
            if (false == this.socket.Connected)
                return 0;

            int sentLen = 0;
            this.mode = false;
            if (dataType != 1 && dataType != 2 && dataType != 8 && dataType != 9 && 0 == (dataType & 4))
            {
                if (Global.Debug > 0)
                    MessageBox.Show("pack: fatal error. Packet not sent due to undefined dataType: " + dataType.ToString());
                return 0;
            }

            // The destination becomes the lower-case extension without the dot, so "photo.JPG"
            // gives "jpg". A name with no extension makes Substring(1) throw to the caller.
            this.destination = Path.GetExtension(filename).ToLower().Substring(1);
            pack((uint)(new FileInfo(filename).Length));

            try
            {
                if (Global.useHTTP)
                    sentLen += this.socket.Send(header, 0, 178, SocketFlags.None);
                else
                    sentLen += this.socket.Send(header, 0, 31, SocketFlags.None);
            }
            catch (Exception exp)
            {
                if (Global.Debug>0)
                    MessageBox.Show("sendBlock1: " + exp.ToString());
                return 0;
            }

            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);

            try
            {
                Thread progressBarThread = null;
                ProgressBarDialog pb = new ProgressBarDialog();
                long fileLength = new FileInfo(filename).Length;
                if (showProgressBar && fileLength > Global.SENDBLOCKSIZE * 10)
                {
                    progressBarThread = new Thread(new ThreadStart(pb.start));
                    progressBarThread.Name = "progressBarThread";
                    progressBarThread.Start();
                }

                sentLen += this.socket.Send(this.authentication, 0, 32, SocketFlags.None);
                if (this.destinationByte.Length > 0)
                    sentLen += this.socket.Send(this.destinationByte, 0, this.destinationByte.Length, SocketFlags.None);

                int left = (int)this.dataSize;
                int ret = 0;
                int result = 0;
                int ack = 0;
                byte[] data_p;
                totalSentByte = 0;
                data_p = new byte[Global.SENDBLOCKSIZE];
                while (true)
                {
                    if (left > Global.SENDBLOCKSIZE)
                        result = Global.SENDBLOCKSIZE;
                    else
                        result = left;

                    if (Global.cancelSend)
                    {
                        socket.Close();
                        break;
                    }

                    br.Read(data_p, 0, result);
                    ret = this.socket.Send(data_p, 0, result, SocketFlags.None);
                    this.totalSentByte += ret;
                    left -= ret;
                    sentLen += ret;
                    Global.progress = totalSentByte * 100 / (int)fileLength;

                    ack = ret;
                    // The loop ends when Send returns 0, when status bit 0 is set, or when Send
                    // took fewer bytes than asked. For a 10-byte file with 4-byte blocks it sends
                    // 4, 4 and 2; the next request is for 0 bytes, returns 0, and ends the loop.
                    if (false == (ack > 0 && 0 == (status & 1) && ret == result))
                        break;
                }
                br.Close();
                Global.cancelSend = false;
                if (showProgressBar && progressBarThread.ThreadState ==  System.Threading.ThreadState.Running)
                    pb.end();
            }
            catch (Exception exp)
            {
                // Any failure while streaming reports 0, even if part of the file already went
                // out.
                br.Close();
                sentLen = 0;
                if (Global.Debug>0)
                    MessageBox.Show("sendBlock2: " + exp.ToString());
            }
            return sentLen;
        }


        /// <summary>
        /// unpack to be generalized for declaring the data field in later declaration
        /// </summary>
        private void unpack(bool largeMode)
        {
            // Reads the reply header: bytes 1–4 session, 7–10 payload length, byte 11 service in
            // the low seven bits and mode in the high bit, 12 status, 13–14 dataType, all
            // little-endian. A session mismatch closes the socket and throws, and receive turns
            // that into a return of 0.
            uint recvID = (uint)((uint)header[1] | (uint)((uint)header[2] << 8) | (uint)((uint)header[3] << 16) | (uint)((uint)header[4] << 24));
            if (recvID != this.session)
            {
                Console.WriteLine("{0} {1}", recvID, this.session);
                socket.Close();
                this.isConnected = false;
                throw new Exception("Panic: the session ID received from server is different from the one sent by client. Client socket closed.");
            }

            this.session    = (uint)((uint)header[1] | (uint)((uint)header[2] << 8) | (uint)((uint)header[3] << 16) | (uint)((uint)header[4] << 24));
            this.dataSize   = (uint)((uint)header[7] | (uint)((uint)header[8] << 8) | (uint)((uint)header[9] << 16) | (uint)((uint)header[10] << 24));
            // The size cap is MAX_DOWNLOAD_SIZE for in-memory receive and MAX_UPLOAD_FILESIZE when
            // receiveBlock writes to disk. An oversized reply is reported and its payload treated
            // as empty, so those bytes stay unread in the socket.
            uint maxSize = Global.MAX_DOWNLOAD_SIZE;
            if (largeMode)
                maxSize = Global.MAX_UPLOAD_FILESIZE;

            if (this.dataSize > maxSize)
            {
                MessageBox.Show("Overflow error! Server wants to transmit more than " + maxSize.ToString() + " bytes to client. Client dropped packet.", Global.Text_Warning);
                this.dataSize = 0;
            }

            this.service    = (uint)(header[11] & 0x7F);
            if ((uint)(header[11] & 0x80) > 0)
                mode = true;
            else
                mode = false;

            this.status     = (uint)header[12];
            this.dataType   = (uint)((uint)header[13] | (uint)((uint)header[14] << 8));
        }

        public int receive()
        {
            // Reads one reply into header and dataByte and returns header plus payload bytes, for
            // example 20 for a five-character token over the raw protocol. Returns 0 when not
            // connected or when the header read fails, and dataByte then keeps its earlier
            // contents.
            if (false == this.socket.Connected)
                return 0;

            int receiveLen = 0;
            isConnected = false;
            this.dataSize = 0;
            System.Array.Clear(header, 0, header.Length);

            int delta;
            try
            {
                // Over HTTP, the first 150 bytes are taken as the response header and dropped; a
                // shorter read is reported only in debug mode.
                if (Global.useHTTP)
                {
                    delta = this.socket.Receive(header, 0, 150, SocketFlags.None);
                    if (delta != 150 && Global.Debug > 0)
                        MessageBox.Show("receive: incorrect HTTP header " + delta.ToString() + " bytes received\n" + Encoding.Default.GetString(header));
                }

                receiveLen += this.socket.Receive(this.header, 0, 15, SocketFlags.None);
                // A short header read skips unpack, so dataSize stays 0 and the method returns
                // with an empty dataByte.
                if (receiveLen == 15)
                    this.unpack(false);
            }
            catch (Exception exp)
            {
                if (Global.Debug > 1)
                    MessageBox.Show("receive: " + receiveLen.ToString() + "\n" + exp.ToString());
                return 0;
            }

            if (this.dataSize < 1)
            {
                this.dataByte = new byte[0];
                return receiveLen;
            }

            try
            {
                dataByte = new byte[this.dataSize];
                int left = (int)this.dataSize;
                int pos = 0;
                int request = 0;
                delta = 0;
                // Reads in BLOCKSIZE pieces at the running offset. A zero-byte read means the peer
                // closed the connection; it stops the loop early and leaves the rest of dataByte
                // zero.
                while (left > 0)
                {
                    if (left > Global.BLOCKSIZE)
                        request = Global.BLOCKSIZE;
                    else
                        request = left;

                    delta = this.socket.Receive(this.dataByte, pos, request, SocketFlags.None);
                    if (delta < 1)
                        break;

                    left -= delta;
                    pos += delta;
                    receiveLen += delta;
                }
            }
            catch (Exception exp)
            {
                // A payload failure returns 0 even though the header was read.
                receiveLen = 0;
                if (Global.Debug>0)
                    MessageBox.Show("receive2: dataSize: " + this.dataSize.ToString() + "\n" + exp.ToString());
            }

            return receiveLen;
        }

        /// <summary>
        /// receiveBlock()
        /// An optimization of receive()
        /// receive() is used to revieve much smaller packet
        /// whereas receiveBlock() is used only to read large file
        /// the file is processed as read from server
        /// for minimum memory consumption during progress
        /// </summary>
        /// <param name="localSaveFile"></param>
        public int receiveBlock(string localSaveFile)
        {
            // Reads the 15-byte header directly, then writes the payload to localSaveFile block by
            // block, so only BLOCKSIZE bytes are held in memory; dataByte becomes that block
            // buffer. The file is created only when the reply has a payload, and totalSentByte
            // ends at the number of bytes written.
            if (false == this.socket.Connected)
                return 0;

            int receiveLen = 0;
            this.isConnected = false;
            this.dataSize = 0;
            System.Array.Clear(header, 0, 15);

            try
            {
                receiveLen += this.socket.Receive(this.header, 15, SocketFlags.None);
                if (receiveLen == 15)
                    this.unpack(true);
            }
            catch (Exception exp)
            {
                if (Global.Debug > 1)
                    MessageBox.Show("receiveBlock: " + receiveLen.ToString() + "\n" + exp.ToString());
                return 0;
            }

            if (this.dataSize < 1)
                return receiveLen;

            FileStream fs = new FileStream(localSaveFile, FileMode.Create);
            BinaryWriter bw = new BinaryWriter(fs);

            try
            {
                this.dataByte = new byte[Global.BLOCKSIZE];
                int left = (int)this.dataSize;
                int request = 0;
                int delta = 0;
                totalSentByte = 0;
                while (left > 0)
                {
                    if (left > Global.BLOCKSIZE)
                        request = Global.BLOCKSIZE;
                    else
                        request = left;

                    delta = this.socket.Receive(this.dataByte, 0, request, SocketFlags.None);
                    if (delta < 1)
                        break;
                    bw.Write(this.dataByte, 0, delta);

                    left -= delta;
                    this.totalSentByte += delta;
                    receiveLen += delta;
                }
                bw.Close();
            }
            catch (Exception exp)
            {
                // After an exception the partial file stays on disk and the method returns 0.
                bw.Close();
                if (Global.Debug>0)
                    MessageBox.Show("receiveBlock2: dataSize: " + this.dataSize.ToString() + "\n" + exp.ToString());
                return 0;
            }
            return receiveLen;
        }

        /// <summary>
        /// Sends a file once its announce has been answered and returns the last reply token, or
        /// "E0011" on failure. The service == 16 test reads the value unpack took from the announce
        /// reply. That value chooses between sendBlock streaming and loading the whole file for
        /// send(true) with ACK waits.
        /// </summary>
        private string uploadFile(string filename)
        {
            try
            {
                string token = null;
                string lastToken = null;
                int checkReturnValue = 0;

                this.dataType = (uint)this.getDataType(filename);

                this.isConnected = true;
                int temp = 0;
                if (this.service == 16)
                {
                    temp = this.sendBlock(filename);
                }
                else
                {
                    this.dataByte = new byte[new FileInfo(filename).Length];
                    using (BinaryReader ff = new BinaryReader(new FileStream(filename, FileMode.Open, FileAccess.Read)))
                    {
                        ff.Read(this.dataByte, 0, this.dataByte.Length);
                    }
                    this.destination = Path.GetExtension(filename).ToLower().Substring(1);
                    dataType = (uint)getDataType(filename);
                    this.isConnected = true;
                    temp = this.send(true);

                }
                if (temp < 1)
                    return "E0011";

                // Replies are read until one of these happens: a token repeats the previous one,
                // receive returns 0, status bit 0 is set, or errorHandler returns 0. The repeat
                // test also covers an early receive failure, which leaves dataByte, and so the
                // token, unchanged.
                do
                {
                    this.isConnected = true;
                    temp = this.receive();
                    token = System.Text.Encoding.ASCII.GetString(this.dataByte);
                    if (token == lastToken)
                        break;

                    lastToken = token;
                    checkReturnValue = errorHandler(token, false);
                }
                while (temp > 0 && (this.status & 1) == 0 && checkReturnValue > 0);

                return token;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("uploadFile: " + exp.ToString());
                return "E0011";
            }
        }

        private delegate int ErrorHandlerCall(string errorString, bool suppressError);

        /// <summary>
        /// Maps a reply to a result by its first five characters. Unless suppressError is set, it
        /// shows the matching dialog or message box. It returns 1 when the caller's loop may
        /// continue or the reply counts as success, and 0 otherwise. Unlisted codes, including an
        /// empty string, return 1 at once with no message. A null string is caught and gives 0.
        /// </summary>
        public static int errorHandler(string errorString, bool suppressError)
        {
            string message = "";
            string errorCode = "";
            int returnCode = 0;

            try
            {
                // Called from a worker, the boxes are shown on the main window's thread: on Mono two
                // threads drawing at once break GDI+ and end the program.
                if (!suppressError && Global.mainform != null && !Global.mainform.IsDisposed
                    && Global.mainform.IsHandleCreated && Global.mainform.InvokeRequired)
                {
                    // Invoke blocks until the main thread has run the same call, and the boxed int
                    // it returns is passed back unchanged.
                    return (int)Global.mainform.Invoke(new ErrorHandlerCall(errorHandler), new object[] { errorString, suppressError });
                }

                // A token of four characters or fewer is compared whole. A longer one keeps only
                // its code, and some branches use the text after it.
                if (errorString.Length > 4)
                    errorCode = errorString.Substring(0, 5);
                else
                    errorCode = errorString;

                if (errorCode == "M0001")
                {
                    message = Global.Text_Success;
                    returnCode = 1;
                }
                else if (errorCode == "M0002")
                {
                    returnCode = 1;
                    if (false == suppressError)
                    {
                        new SendSuccessDialog("", Global.intNoOfRecipientsHasSent).ShowDialog();
                    }
                }
                else if (errorCode == "M0007")
                {
                    // With errors suppressed, M0007 counts as success without asking. Otherwise it
                    // succeeds only if the authentication dialog reports success.
                    if (false == suppressError)
                    {
                        Dialogs.AuthenticationDialog.AuthenticationDialog ad = new Dialogs.AuthenticationDialog.AuthenticationDialog(Global.mobileNo);
                        ad.ShowDialog();

                        if (ad.authSuccess)
                        {
                            new SendSuccessDialog("", Global.intNoOfRecipientsHasSent).ShowDialog();
                            returnCode = 1;
                        }
                    }
                    else
                        returnCode = 1;

                }
                else if (errorCode == "M0106")
                {
                    if (false == suppressError)
                    {
                        new RegistrationSuccessDialog().ShowDialog();
                        Global.mainform.registrationPanel.Visible = false;
                        Global.mainform.autoLoginPictureBox.Visible = true;
                    }
                    returnCode = 1;
                }
                else if (errorCode == "M0301")
                {
                    returnCode = 1;
                }
				else if (errorCode == "M9999")
				{
					// M9999 and E9999 show the server's own text after the code, as information or
					// as a stop message; for example, "M9999Done" shows "Done".
					message = errorString.Substring(5);
					returnCode = 1;
				}
				else if (errorCode == "E0001")
                {
                    if (false == suppressError)
                    {
                        WrongPasswordWithRegisterDialog mobileNoNotExist = new WrongPasswordWithRegisterDialog();
                        mobileNoNotExist.ShowDialog();
                    }
                }
                else if (errorCode == "E0002")
                {
                    if (false == suppressError)
                    {
                        UserExistDialog ue = new UserExistDialog();
                        ue.ShowDialog();
                    }
                }
                else if (errorCode == "E0003")
                {
                    if (false == suppressError)
                    {
                        CannotConnectToServerDialog csf = new CannotConnectToServerDialog();
                        csf.TopMost = true;
                        // The login retry timer is stopped before the modal box opens, so it does
                        // not run while the box is shown.
                        Global.mainform.loginRetryTimer.Stop();
                        csf.ShowDialog();
                    }
                }
                else if (errorCode == "E0011")
                {
                    if (false == suppressError)
                    {
                        SendFailDialog sendFail = new SendFailDialog();
                        sendFail.ShowDialog();
                    }
                }
                else if (errorCode == "E0012")
                {
                    message = Global.Text_E0012;
                }
                else if (errorCode == "E0013")
                {
                    if (false == suppressError)
                    {
                        AccountDisableDialog ad = new AccountDisableDialog();
                        ad.ShowDialog();
                    }
                }
                else if (errorCode == "E0014")
                {
                    message = Global.Text_E0014;
                }
                else if (errorCode == "E0016")
                {
                    // E0016 appends the rest of the reply to the localised text and still returns
                    // 1, so reply loops continue.
                    string detail = errorString.Substring(5);
                    message = Global.Text_E0016 + detail;
					returnCode = 1;
                }
                else if (errorCode == "E0017")
                {
                    message = Global.Text_E0017;
                }
                else if (errorCode == "E0018")
                {
                    message = Global.Text_FormatNotSupported;
				}
                else if (errorCode == "E0019")
                {
                    if (false == suppressError)
                    {
                        // The client goes offline before the kickout dialog is shown.
                        Global.mainform.offline(1, true);
                        KickoutDialog kd = new KickoutDialog();
                        kd.ShowDialog();
                    }
                }
                else if (errorCode == "E0020")
                {
                    message = Global.Text_E0020;
                }
                else if (errorCode == "E0023")
                {
                    message = Global.Text_E0023;
                }
                else if (errorCode == "E9999")
                {
                    message = errorString.Substring(5);
                }
                else
                    return 1;

                // Only branches that set message get here. The icon follows returnCode:
                // Information for 1, Stop for 0.
                if (message != string.Empty && false == suppressError)
                {
                    if (returnCode > 0)
                        MessageBox.Show(message, "CoOL!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(message, "CoOL!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("errorHandler: " + exp.ToString());
            }
            return returnCode;
        }

        /// <summary>
        /// Runs one full request/reply exchange from the fields already set and returns the decoded
        /// last reply. If send fails, the socket is closed and the method returns "E0003" when
        /// skipFailConnection is set; otherwise errorHandler reports E0003 and "" is returned. A
        /// failed receive also returns "". Callers that need a binary payload read dataByte
        /// instead.
        /// </summary>
        private string communicate(bool suppressError, bool skipFailConnection, int receiveTimeOut)
        {
            // Only an empty string is replaced from Global; a null value stays null.
            if (mobileNo == string.Empty)
                mobileNo = Global.mobileNo;

            if (password == string.Empty)
                password = Global.password;

            // The connect result is not checked here: an unconnected socket makes send return 0,
            // which leads to the E0003 path.
            this.connect(receiveTimeOut);
            int temp = 0;
            int checkReturnValue = 0;
            string returnString = "";

            temp = this.send(false);
            if (temp < 1)
            {
                this.socket.Close();
                if (skipFailConnection)
                    return "E0003";
                else
                {
                    errorHandler("E0003", suppressError);
                    return "";
                }
            }

            do
            {
                this.isConnected = true;
                temp = this.receive();
                if (temp < 1)
                    return "";

                // Only replies whose type has bit 0 set (1 or 9) are decoded per packet and
                // checked. For any other type checkReturnValue stays 0, so the loop ends after one
                // reply.
                if ((this.dataType & 0x1) > 0)
                {
                    returnString = System.Text.Encoding.ASCII.GetString(this.dataByte);
                    this.returnStringArray.Add(returnString);
                    checkReturnValue = errorHandler(returnString, suppressError);
                }

            } while (temp > 0 && (this.status & 1) == 0 && checkReturnValue > 0);

            // UTF-16 and UTF-8 replies are decoded once, from the last packet only. A binary reply
            // such as type 4 leaves returnString empty.
            if ((this.dataType & 0x2) > 0)
                returnString = System.Text.Encoding.Unicode.GetString(this.dataByte);

            if ((this.dataType & 0x8) > 0)
                returnString = System.Text.Encoding.UTF8.GetString(dataByte);

            return returnString;
        }

        public string getOnlineFriendList()
        {
            // Sends service 38 with an empty body; errors are suppressed and the caller gets the
            // raw reply text.
            this.mobileNo = Global.mobileNo;
            this.password = Global.password;
            this.service = 38;
            this.data = "";
            this.dataType = 1;

            return this.communicate(true, false, 0);
        }

        public byte[] getDualWayMessage()
        {
            // Returns the raw payload of the service 42 reply, or null when not logged in or after
            // an exception.
            try
            {
                if (false == Global.isLogin)
                    return null;
                this.mobileNo = Global.mobileNo;
                this.password = Global.password;
                this.service = 42;
                this.dataByte.Initialize();
                this.data = "";
                this.dataType = 1;
                this.communicate(true, false, 0);
                return this.dataByte;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("42::getDualWayMessage = " + exp.ToString());
                return null;
            }
        }

        public string sendIM(string recipient, string mesg)
        {
            this.mobileNo = Global.mobileNo;
            this.password = Global.password;
            this.service = 45;

            if (mesg.IndexOf(Global.InviteString) >= 0)
                dataType = 2;
            else
                dataType = 2;

            // The message body goes as UTF-16 under dataType 2, with the recipient as destination.
            this.data = mesg;
            this.destination = recipient;

            string result = this.communicate(true, false, 0);
            if (Global.Debug > 1)
                MessageBox.Show("CoOLProtocol1.sendIM returns:" + result);
            return result;
        }

        public string sendIMStatus(int status, string mobileno)
        {
            // Skipped when the stored mobile number is shorter than six characters, as in several
            // calls below.
            if (Global.mobileNo.Length < 6)
                return "";
            this.mobileNo = Global.mobileNo;
            this.password = Global.password;
            this.service = 2;
            this.destination = mobileno;
            this.dataType = 1;
            // The status number is sent as its ASCII digits.
            this.data = status.ToString();

            string result = this.communicate(true, false, 0);
            if (Global.Debug > 1)
                MessageBox.Show("CoOLProtocol1.sendIMStatus returns:" + result);
            return result;
        }

        public void sendIMAction(string recipient, string action)
        {
            if (Global.mobileNo.Length < 6)
                return;
            this.mobileNo = Global.mobileNo;
            this.password = Global.password;
            this.service = 5;
            this.dataType = 1;
            this.destination = recipient;
            this.data = action;

            // The reply is used only for a debug message.
            string result = this.communicate(true, false, 0);
            if (Global.Debug > 1)
                MessageBox.Show("CoOLProtocol1.sendIMAction returns:" + result);
        }

        public string getIMPersonalInfo(string target)
        {
            if (Global.mobileNo.Length < 6)
                return "";
            this.mobileNo = Global.mobileNo;
            this.password = Global.password;
            this.service = 4;
            this.destination = target;
            this.data = "";
            this.dataType = 1;

            string result = this.communicate(true, false, 0);
            if (Global.Debug > 1)
                MessageBox.Show("CoOLProtocol1.getIMPersonalInfo returns:" + result);
            return result;
        }

        public string getMemberInfo(string mobileNo, string CoOLID)
        {
            try
            {
                if (Global.mobileNo.Length < 6)
                    return "";
                this.mobileNo = Global.mobileNo;
                this.password = Global.password;
                this.service = 6;
                this.destination = mobileNo;
                this.data = CoOLID;
                this.dataType = 1;

                string result = this.communicate(true, false, 0);
                if (Global.Debug > 1)
                    MessageBox.Show("CoOLProtocol1.getMemberInfo returns:" + result);
                // A reply starting with E0011 becomes an empty string, like the early exits.
                if (result.StartsWith("E0011"))
                    return "";
                else
                    return result;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("getMemberInfo: " + exp.ToString());
                return "";
            }
        }

        public string acceptAdd(string recipient, bool decline)
        {
            this.mobileNo = Global.mobileNo;
            this.password = Global.password;
            this.service = 3;
            this.destination = recipient;

            // Declining sends "1" as the body.
            if (decline)
                data = "1";

            string result = this.communicate(true, false, 0);
            if (Global.Debug > 1)
                MessageBox.Show("CoOLProtocol1.acceptAdd returns:" + result);
            return result;
        }
        #region File Operations

        public string getIMFileList()
        {
            // login() may first show the re-login dialog; "" means the user is still not logged
            // in.
            if (false == this.login())
                return "";
            this.mobileNo = Global.mobileNo;
            this.password = Global.password;
            this.service = 17;
            this.data = "";
            this.dataType = 1;

            string returnMessage = this.communicate(true, false, 0);
            return returnMessage;
        }

        public string deleteIMFile(string filename)
        {
            if (false == this.login())
                return "";
            this.mobileNo = Global.mobileNo;
            this.password = Global.password;
            this.service = 19;
            this.data = filename;
            this.dataType = 8;

            string returnMessage = this.communicate(true, false, 0);
            return returnMessage;
        }

        public string renameFile(string originalFile, string newFile)
        {
            try
            {
                if (false == Global.isLogin)
                    return "";
                this.mobileNo = Global.mobileNo;
                this.password = Global.password;
                this.service = 20;
                this.destination = "";
                // Both names go in one UTF-8 body separated by a newline, for example
                // "a.txt\nb.txt". Unlike the calls around it, this checks Global.isLogin without
                // offering re-login.
                this.data = originalFile + "\n" + newFile;
                this.dataType = 8;
                string returnMessage = this.communicate(true, false, 0);
                return returnMessage;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("renameFile: " + exp.ToString());
                return "";
            }
        }

        /// <summary>
        /// Sends the server path as UTF-8, then streams the reply into localFile. Success depends
        /// only on the byte count: with fileSize 1000 it returns "M0001" when exactly 1000 payload
        /// bytes were written, and "E0011" otherwise. A failed send reports E0003 silently and
        /// returns "".
        /// </summary>
        public string downloadIMFile(string serverFile, string localFile, uint fileSize)
        {
            if (false == this.login())
                return "";
            this.mobileNo = Global.mobileNo;
            this.password = Global.password;
            this.service = 18;
            this.data = serverFile;
            this.dataType = 8;

            this.connect(Global.RECEIVETIMEOUT);
            int temp = this.send(false);
            if (temp < 1)
            {
                errorHandler("E0003", true);
                return "";
            }

            this.receiveBlock(localFile);

            if (this.totalSentByte == fileSize)
                return "M0001";
            else
                return "E0011";
        }

        /// <summary>
        /// Two-step upload. An announce packet (service 16, the bare file name as UTF-8 data, the
        /// recipient as destination) must be answered with M0301 before uploadFile sends the
        /// content.
        /// </summary>
        public string uploadIMFile(string recipient, string file)
        {
            if (false == this.login())
                return "";

            if (File.Exists(file) == false)
                return "";

            FileInfo fi = new FileInfo(file);
            if (fi.Length > Global.MAX_UPLOAD_FILESIZE)
            {
                MessageBox.Show("Upload file size must be than 100MB");
                return "E0018";
            }


            // With no separator, LastIndexOf gives -1 and the whole string is kept as the name.
            int index = file.LastIndexOf(Path.DirectorySeparatorChar);
            string temp = file.Substring(index + 1);

            this.mobileNo = Global.mobileNo;
            this.password = Global.password;
            this.service = 16;
            this.destination = recipient;
            this.data = temp;
            this.dataType = 8;

            this.connect(this.receiveTimeOut);
            this.isConnected = true;
            int temp2 = this.send(false);
            if (temp2 < 1)
            {
                this.socket.Close();
                return "E0003";
            }

            temp2 = this.receive();
            string returnValue = System.Text.Encoding.ASCII.GetString(dataByte);

            // E0011 at this step gets its own not-authorised message instead of the generic
            // failure dialog. Every other reply goes through errorHandler with dialogs shown.
            if (returnValue == "E0011")
                MessageBox.Show(Global.Text_NotAuthorizedSendFile, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            else
                errorHandler(returnValue, false);

            if (returnValue != "M0301")
                return returnValue;

            // Turns the progress dialog off for this send and every later one on the instance.
            this.showProgressBar = false;
            return this.uploadFile(file);
        }
        #endregion End of File Operations

        /// <summary>
        /// Follows the same announce-then-send pattern: service 11 with dest as destination, then
        /// the content once M0301 arrives. Errors are suppressed throughout. Returns 1 when the
        /// reply loop ends on a token errorHandler accepts, and -1 otherwise.
        /// </summary>
        public int uploadCoOLPad(string dest, string content)
        {
            try
            {
                if (false == this.login())
                    return -1;

                this.mobileNo = Global.mobileNo;
                this.password = Global.password;
                this.service = 11;
                this.destination = dest;
                this.data = "";
                this.dataType = 1;

                this.connect(this.receiveTimeOut);
                this.isConnected = true;
                int temp = this.send(false);
                if (temp < 1)
                {
                    this.socket.Close();
                    return -1;
                }

                temp = this.receive();
                string token = System.Text.Encoding.ASCII.GetString(dataByte);
                int checkReturnValue = errorHandler(token, true);

                if (token != "M0301")
                    return -1;

                // ISO-8859-1 gives one byte per character. pack does not re-encode dataType 4, so
                // send(true) transmits these bytes as they are.
                dataByte = System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(content);

                dataType = 4;

                this.showProgressBar = false;
                if (this.send(true) < 1)
                    return -1;

                // Uses the same repeated-token stop as uploadFile.
                string lastToken = "";
                do
                {
                    this.isConnected = true;
                    temp = this.receive();
                    token = System.Text.Encoding.ASCII.GetString(dataByte);
                    if (token == lastToken)
                        break;

                    lastToken = token;
                    checkReturnValue = errorHandler(token, true);
                }
                while (temp > 0 && (this.status & 1) == 0 && checkReturnValue > 0);

                if (checkReturnValue < 1)
                    return -1;
                return 1;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("11::uploadCoOLPad = " + exp.ToString());
                return -1;
            }
        }

        public bool downloadCoOLPad(string filename)
        {
            try
            {
                // Returns true whenever the exchange runs without an exception, whatever the
                // reply; the content is left in dataByte for the caller.
                if (false == this.login())
                    return false;

                this.mobileNo = Global.mobileNo;
                this.password = Global.password;
                this.service = 12;
                this.destination = filename;
                this.data = "";
                this.dataType = 1;

                this.communicate(true, false, 0);
                return true;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("12::downloadCoOLPad = " + exp.ToString());
                return false;
            }
        }

        /// <summary>
        /// Called when network fail, this function will re-connect.
        /// </summary>
        public bool login()
        {
            // Shows the re-login dialog modally, one at a time; showedReLoginDialog keeps a second
            // call from opening another while one is up. Returns Global.isLogin as it stands
            // afterwards, which the dialog may have changed.
            if (!Global.isLogin && false == Global.showedReLoginDialog)
            {
                Global.showedReLoginDialog = true;
                new ReLoginDialog().ShowDialog(Global.mainform);
                Global.showedReLoginDialog = false;
            }
            return Global.isLogin;
        }

        public int login(string mobileNo, string password)
        {
            int temp = 0;
            try
            {
                this.mobileNo = mobileNo;
                this.password = password;
                this.service = 34;
                this.dataType = 1;
                string imStat = Global.ini.IniReadValue("IM", "Status" + Global.mobileNo);
                // The saved IM status is read under Global.mobileNo, not the argument. It is sent
                // only when it sorts between "0" and "9": "3" is sent and sets Global.imState,
                // while "0" or an empty value sends an empty body.
                if (imStat.CompareTo("0") > 0 && imStat.CompareTo("9") < 0)
                {
                    this.data = imStat;  
                    Global.imState = (Global.NotifyIconsState)Enum.ToObject(typeof(Global.NotifyIconsState), int.Parse(imStat));
                }
                else
                    this.data = "";
                string token = this.communicate(true, false, 0);
                string newMobileNo = "";
                // The first five characters are the code. On M0001, any text after them is a
                // mobile number, which replaces Global.mobileNo and this.mobileNo when
                // verifyRegisterMobileNoInput accepts it.
                if (token.Length > 5)
                {
                    newMobileNo = token.Substring(5);
                    token = token.Substring(0, 5);
                }
                if (token == "M0001")
                {
                    if (newMobileNo != Global.mobileNo)
                    {
                        if (Global.verifyRegisterMobileNoInput(newMobileNo))
                        {
                            Global.mobileNo = newMobileNo;
                            this.mobileNo = newMobileNo;
                        }
                    }
                    temp = (int)LoginConst.LOGINOK;
                }
                else if (token == "E0001")
                    temp = (int)LoginConst.WRONGPASSWORD;
                else if (token == "M0007")
                    temp = (int)LoginConst.LOGINIGNORE;
                else if (token == "E0013")
                    temp = (int)LoginConst.ACCOUNTDISABLE;
                else if (token == "E0023")
                    temp = (int)LoginConst.POPSERVERLOSES;
                else
                    temp = (int)LoginConst.UNABLETOCONNECTCOOLSERVER;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("34::login = " + exp.ToString());
                temp = (int)LoginConst.UNABLETOCONNECTCOOLSERVER;
            }


            return temp;
        }

        public void offline(string mobileNo)
        {
            // Sends service 44 without reading a reply. The login globals below are cleared even
            // when that send fails or the user was not logged in.
            try
            {
                if (Global.isLogin)
                {
                    this.mobileNo = mobileNo;
                    this.password = Global.password;
                    this.service = 44;
                    this.data = "";
                    this.dataType = 1;

                    this.connect(0);
                    this.send(false);
                    this.isConnected = false;
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("44::offline = " + exp.ToString());
            }

            Global.isLogin = false;
            Global.mobileNo = null;
            Global.password = null;
            Global.nickname = "";
        }

        public bool auth(string mobileNo, string authenticationCode)
        {
            bool temp = false;
            try
            {
                // An empty code returns false without contacting the server; only an M0001 reply
                // gives true.
                if (authenticationCode.Length > 0)
                {
                    this.mobileNo = mobileNo;
                    this.password = Global.password;
                    this.service = 33;
                    this.dataType = 1;
                    this.data = authenticationCode;

                    string token = this.communicate(true, false, 0);
                    if (token == "M0001")
                        temp = true;
                    else if (token == "E0011")
                        temp = false;
                    else if (token == "E0001")
                        temp = false;
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("33::auth = " + exp.ToString());
                temp = false;
            }

            return temp;
        }

        /// <summary>
        /// If there is a new mobile type, it will be updated
        /// </summary>
        /// <returns></returns>
        public bool downloadMobileType()
        {
            bool temp = false;
            try
            {
                // Downloads at most once per day. The Updates/MobileType ini value is compared
                // with Global.Today and rewritten only after a reply longer than
                // Global.MobileTypeSize has been saved; a shorter reply shows a message and
                // returns false.
                if (Global.ini.IniReadValue("Updates", "MobileType") != Global.Today)
                {
                    this.mobileNo = Global.mobileNo;
                    this.password = Global.password;
                    this.service = 48;
                    this.dataType = 1;
                    this.data = Global.clientLocation.ToString();

                    this.communicate(true, false, 0);
                    if (this.dataByte.Length > Global.MobileTypeSize)
                    {
                        // The current file is copied to File_MobileTypeOrg before it is
                        // overwritten.
                        if (File.Exists(Global.File_MobileType))
                            File.Copy(Global.File_MobileType, Global.File_MobileTypeOrg, true);

                        using (BinaryWriter bw = new BinaryWriter(new FileStream(Global.File_MobileType, FileMode.Create)))
                        {
                            bw.Write(this.dataByte);
                        }
                        Global.ini.IniWriteValue("Updates", "MobileType", Global.Today);

                        temp = true;
                    }
                    else
                    {
                        temp = false;
                        MessageBox.Show(Global.Text_CannotDownloadMobile, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                    temp = false;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("48::downloadMobileType = " + exp.ToString());
                temp = false;
            }

            try
            {
                // If File_MobileType is missing, it is restored from the File_MobileTypeOrg copy,
                // whether or not the download succeeded.
                if (!File.Exists(Global.File_MobileType))
                    File.Copy(Global.File_MobileTypeOrg, Global.File_MobileType, true);
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("48::downloadMobileType2 = " + exp.ToString());
            }

            return temp;
        }

        public string downloadUpgradeInfo()
        {
            try
            {
                this.mobileNo = Global.mobileNo;
                this.password = Global.password;
                this.service = 49;
                this.dataType = 1;

                this.communicate(true, false, 0);
                // The payload is decoded as UTF-8 whatever type the reply declared.
                if (this.dataByte.Length > 0)
                    return System.Text.Encoding.UTF8.GetString(this.dataByte);
                else
                    return "";
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("49::downloadUpgradeInfo = " + exp.ToString());
                return "";
            }
        }

        public ArrayList getBannerList()
        {
            ArrayList bannerList = null;
            try
            {
                // Asks the server only when the local config file is missing or was not fetched
                // today. Otherwise, and after a short reply or an exception, it falls back to the
                // saved file.
                if (!File.Exists(Global.File_ConfBanner) || Global.ini.IniReadValue("Updates", "BannerIndex") != Global.Today)
                {
                    this.mobileNo = Global.mobileNo;
                    this.password = Global.password;
                    this.service = 35;
                    this.dataType = 1;
                    this.data = Global.clientLocation.ToString();

                    string conf = this.communicate(true, false, 0);
                    // A reply under ten characters counts as failure and leaves the saved date and
                    // file unchanged.
                    if (conf.Length < 10)
                        return loadLocalBannerConfigFile();

                    // The reply is saved exactly as received before it is parsed.
                    Global.ini.IniWriteValue("Updates", "BannerIndex", Global.Today);
                    using (StreamWriter sw = new StreamWriter(Global.File_ConfBanner))
                    {
                        sw.Write(conf);
                    }

                    // If the only newline is the last character, the list is one ';'-separated
                    // line after an 8-character prefix. For example, "XXXXXXXXa.gif;b.gif;\n"
                    // gives a.gif and b.gif, and the trailing "\n" piece is removed. Otherwise
                    // every line after the first is one entry.
                    if (conf.IndexOf('\n') == (conf.Length - 1))
                    {
                        string temp = conf.Substring(8, conf.Length - 8);
                        bannerList = new ArrayList(temp.Split(';'));
                        bannerList.RemoveAt(bannerList.Count - 1);
                        removeBanner(bannerList);
                        return bannerList;
                    }

                    bannerList = new ArrayList(conf.Split('\n'));
                    bannerList.RemoveAt(0);
                    removeBanner(bannerList);
                    return bannerList;
                }
                else
                    bannerList = loadLocalBannerConfigFile();
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("35::getBannerList = " + exp.ToString());
                bannerList = loadLocalBannerConfigFile();
            }

            return bannerList;
        }

        /// <summary>
        /// Deletes every file in the banners folder under the start-up path whose name is not the
        /// first '|' field of some entry; for example, "a.gif|x" keeps a.gif. Names are compared
        /// case-sensitively, and an empty list returns before anything is deleted.
        /// </summary>
        public static void removeBanner(ArrayList bannerList)
        {
            try
            {
                ArrayList bannerList2 = new ArrayList();
                foreach (string k in bannerList)
                {
                    string[] bannerOption = k.Split('|');
                    bannerList2.Add(bannerOption[0]);
                }

                if (bannerList2.Count < 1)
                    return;

                DirectoryInfo di = new DirectoryInfo(Application.StartupPath + "\\banners");
                foreach (FileInfo tempFile in di.GetFiles("*.*"))
                {
                    if (false == bannerList2.Contains(tempFile.Name))
                    {
                        tempFile.Delete();
                        if (Global.Debug > 1)
                            MessageBox.Show("Unused banner removed: " + tempFile.FullName);
                    }
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("removeBanner: " + exp.ToString());
            }
        }

        public bool getBanner(string bannerName)
        {
            bool temp = false;
            try
            {
                if (bannerName.Length > 0)
                {
                    this.mobileNo = Global.mobileNo;
                    this.password = Global.password;
                    this.service = 36;
                    this.dataType = 1;
                    this.data = bannerName;

                    string bannerDir = Path.GetFullPath(Application.StartupPath + "\\banners\\");
                    string bannerPath = Path.GetFullPath(bannerDir + bannerName);
                    // The resolved path must lie inside the banners folder and be longer than the
                    // folder path. A name such as "..\x.gif", or one that resolves to the folder
                    // itself, returns false before any request.
                    if (!bannerPath.StartsWith(bannerDir, StringComparison.OrdinalIgnoreCase) || bannerPath.Length <= bannerDir.Length)
                        return false;

                    this.communicate(true, false, 0);
                    // A payload under 1024 bytes counts as no banner, and nothing is written.
                    if (this.dataByte.Length < 1024)
                        return false;

                    using (BinaryWriter bw = new BinaryWriter(new FileStream(bannerPath, FileMode.Create)))
                    {
                        bw.Write(this.dataByte);
                    }
                    temp = true;
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("36::getBanner = " + exp.ToString());
                temp = false;
            }

            return temp;
        }

        /// <summary>
        /// Returns the saved file split on newlines as stored, or null when it cannot be read.
        /// </summary>
        private ArrayList loadLocalBannerConfigFile()
        {
            ArrayList bannerList = null;
            try
            {
                using (StreamReader sr = new StreamReader(Global.File_ConfBanner))
                {
                    string conf = sr.ReadToEnd();
                    bannerList = new ArrayList(conf.Split('\n'));
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("loadLocalBannerConfigFile = " + exp.ToString());
                bannerList = null;
            }

            return bannerList;
        }

        public bool downloadAddressBook(string destFilename)
        {
            bool temp = false;
            try
            {
                // An empty file name or a logged-out user returns false before any request; the
                // logged-out case also shows a message.
                if (destFilename.Length < 1)
                    return false;

                if (!Global.isLogin)
                {
                    MessageBox.Show(Global.Text_CannotDownloadPhonebook, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                this.mobileNo = Global.mobileNo;
                this.password = Global.password;
                this.service = 40;
                this.dataType = 1;
                this.data = "";

                this.communicate(true, false, 0);
                // A payload of one byte or less writes nothing. The finally block also removes the
                // file if it ends up empty.
                if (this.dataByte.Length > 1)
                {
                    // BinaryWriter.Write(byte[]) writes the bytes as they are; the Unicode
                    // encoding given to the writer does not affect them.
                    using (BinaryWriter bw = new BinaryWriter(new FileStream(destFilename, FileMode.Create), Encoding.Unicode))
                    {
                        bw.Write(this.dataByte);
                    }

                    // Common.EncryptFile is applied to the file in place after the raw payload is
                    // written.
                    Common.EncryptFile(destFilename, Global.encryptionPassword);
                    temp = true;

                    if (Global.Debug > 1)
                    {
                        string content = System.Text.Encoding.ASCII.GetString(this.dataByte);
                        MessageBox.Show(content);
                    }
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("40::downloadAddressBook = " + exp.ToString());
                temp = false;
            }
            finally
            {
                if (File.Exists(destFilename) && new FileInfo(destFilename).Length == 0)
                    File.Delete(destFilename);
            }
            return temp;
        }

        public bool uploadAddressBook(string filename)
        {
            bool temp = false;
            try
            {
                // Reads the book from the user folder through Common.DecryptFileBytes and sends
                // the result unchanged, since pack does not re-encode dataType 4. Errors are
                // shown, and only an exact "M0001" reply counts as success.
                if (File.Exists(Application.StartupPath + "\\user\\" + filename))
                {
                    if (!this.login())
                        return false;

                    this.dataByte = Common.DecryptFileBytes(Application.StartupPath + "\\user\\" + filename, Global.encryptionPassword);
                    this.mobileNo = Global.mobileNo;
                    this.password = Global.password;
                    this.service = 39;
                    this.dataType = 4;

                    string result = this.communicate(false, false, 0);
                    if (result == "M0001")
                    {
                        temp = true;
                    }
                    else
                        temp = false;
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("39::uploadAddressBook = " + exp.ToString());
                temp = false;
            }

            return temp;
        }

        public int registration(string mobileNo, string password, string telco, string mobileBrand, string mobileModel)
        {
            int temp = -1;
            try
            {
                // Returns 0 for M0106, 1 for E0002, -2 for E0011 and -1 for anything else,
                // including a null detail. Errors are suppressed, so errorHandler shows no
                // registration dialog here.
                if (telco == null || mobileBrand == null || mobileModel == null)
                    return temp;

                this.mobileNo = mobileNo;
                this.password = password;
                this.service = 32;
                this.dataType = 1;
                // The details are joined with commas, for example "T,B,M".
                this.data = telco + "," + mobileBrand + "," + mobileModel;

                string token = this.communicate(true, false, 0);
                if (token == "M0106")
                {
                    temp = 0;
                }
                else if (token == "E0002")
                    temp = 1;
                else if (token == "E0011")
                    temp = -2;
                else
                    temp = -1;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("32::registration = " + exp.ToString());
                temp = -1;
            }
            return temp;
        }

        public string[] getSetting(string mobileNo)
        {
            string returnString;
            try
            {
                if (false == Global.isLogin)
                    return null;

                this.mobileNo = mobileNo;
                this.password = Global.password;
                this.service = 99;
                this.dataType = 1;
                this.data = "";

                returnString = this.communicate(true, false, 0);
                // A reply shorter than five characters is retried once. A second short reply shows
                // a message and returns null; otherwise the text is split on commas.
                if (returnString == null || returnString.Length < 5)
                {
                    returnString = this.communicate(true, false, 0);
                    if (returnString == null || returnString.Length < 5)
                    {
                        MessageBox.Show(Global.Text_CannotDownloadSetting, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return null;
                    }
                    else
                        return returnString.Split(',');
                }
                else
                    return returnString.Split(',');
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("99::getSetting = " + exp.ToString());
                return null;
            }
        }
        public bool changeSetting(string setting)
        {
            bool temp = false;
            try
            {
                if (setting != null)
                {
                    if (Global.isLogin)
                    {
                        this.mobileNo = Global.mobileNo;
                        this.password = Global.password;
                        this.service = 100;
                        this.dataType = 4;
                        // The setting goes as UTF-8 under dataType 4, and no reply is read.
                        this.dataByte = UTF8Encoding.UTF8.GetBytes(setting);

                        this.connect(0);
                        int result = this.send(false);
                        // The count from send includes the header and the 32 authentication bytes.
                        // For example, a 20-byte setting over the raw protocol with an empty
                        // destination gives 83 when every part goes out.
                        if (result >= this.dataByte.Length)
                            temp = true;
                        else
                            temp = false;
                    }
                    else
                        temp = false;
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("100::changeSetting = " + exp.ToString());
                temp = false;
            }
            return temp;
        }

        public bool changePassword(string newPassword)
        {
            bool temp = false;
            try
            {
                if (newPassword != null && newPassword != string.Empty && Global.isLogin)
                {
                    this.mobileNo = Global.mobileNo;
                    this.password = Global.password;
                    this.service = 101;
                    this.dataType = 1;
                    this.data = newPassword;

                    string returnString = this.communicate(false, false, 0);
                    // Sent with errors shown; true only for an exact M0001 reply. A null or empty
                    // new password returns false without a request.
                    if (returnString == "M0001")
                        temp = true;
                    else
                        temp = false;
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("101::changePassword = " + exp.ToString());
                temp = false;
            }
            return temp;
        }

        public bool downloadSMSSendHistory()
        {
            bool temp = false;
            try
            {
                if (!Directory.Exists(Application.StartupPath + "\\user"))
                    Directory.CreateDirectory(Application.StartupPath + "\\user");

                if (this.login())
                {
                    this.mobileNo = Global.mobileNo;
                    this.password = Global.password;
                    this.service = 105;
                    this.data = "";
                    this.dataType = 1;

                    this.communicate(true, false, 0);

                    // The service 105 payload is written to <mobileNo>BillingHistory.dat even when
                    // it is empty, and the file is then passed to Common.EncryptFile.
                    using (BinaryWriter bw = new BinaryWriter(new FileStream(Application.StartupPath + "\\user\\" + Global.mobileNo + "BillingHistory.dat", FileMode.Create)))
                    {
                        bw.Write(this.dataByte);
                    }

                    Common.EncryptFile(Application.StartupPath + "\\user\\" + Global.mobileNo + "BillingHistory.dat", Global.encryptionPassword);
                    temp = true;
                }
                else
                    temp = false;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("105::downloadSMSSendHistory = " + exp.ToString());
                temp = false;
            }
            return temp;
        }

        public SortedList getScheduleList()
        {
            SortedList scheduleList = new SortedList();
            try
            {
                // Returns an empty list when not logged in, and the entries gathered so far after
                // any exception.
                if (false == this.login())
                    return scheduleList;

                this.mobileNo = Global.mobileNo;
                this.password = Global.password;
                this.service = 21;
                this.destination = "";
                this.dataType = 1;
                this.data = "";

                string returnString = this.communicate(true, false, 0);
                // Drops the five-character code; a reply shorter than that throws and yields the
                // empty list.
                returnString = returnString.Substring(5);

                char[] delimiter = System.Text.Encoding.ASCII.GetChars(Global.DELIMITER);
                string[] list = returnString.Split(delimiter);
                Global.ScheduleEntry se;
                int p;
                string f1;
                string[] f2;

                foreach (string k in list)
                {
                    // Each record is at least 70 characters: pipe-separated fields, then a newline
                    // searched for from index 70 onward, then the message text.
                    if (k.Length < 70)
                        continue;

                    se = new Global.ScheduleEntry();
                    p = k.IndexOf("\n", 70);
                    f1 = k.Substring(0, p);
                    se.message = k.Substring(p + 1);

                    f2 = f1.Split('|');
                    // Field order in a record is id, type, repeat, repeatDOW, starttime, lastsent,
                    // nextsent, endtime, receiver, url.
                    se.id = (uint)int.Parse(f2[0]);
                    se.type = int.Parse(f2[1]);
                    se.repeat = int.Parse(f2[2]);
                    se.repeatDOW = int.Parse(f2[3]);
                    se.starttime = f2[4];
                    se.lastsent = f2[5];
                    se.nextsent = f2[6];
                    se.endtime = f2[7];
                    se.receiver = f2[8];
                    se.url = f2[9];

                    // SortedList.Add throws on a repeated id, so a duplicate ends parsing and the
                    // catch returns the entries before it.
                    scheduleList.Add(se.id, se);
                }

                return scheduleList;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("getScheduleList: " + exp.ToString());
                return scheduleList;
            }
        }

        public string editSchedule(int record_id, int type, int repeatIdx, int repeatDOW, DateTime startDate, DateTime endDate, string lastSentTime, string time, string receiver, string url, string message)
        {
            if (Global.mobileNo.Length < 6)
                return "";

            // repeatIdx maps 1 to 1, 2 to 7, 3 to 14, 4 to 30, and 5 through 29 to repeatIdx - 3;
            // for example, 10 gives 7. Any other value means once (0).
            int repeat = 0;
            if (repeatIdx == 1)
                repeat = 1;
            else if (repeatIdx == 2)
                repeat = 7;
            else if (repeatIdx == 3)
                repeat = 14;
            else if (repeatIdx == 4)
                repeat = 30;
            else if (repeatIdx > 4 && repeatIdx < 30)
                repeat = repeatIdx - 3;

            string startTime = startDate.ToString("yyyy-MM-dd") + " " + time;
            string stopTime = endDate.ToString("yyyy-MM-dd") + " 23:59:59";
            // time is read as "HH:mm" at positions 0 and 3, so it must be at least five
            // characters. An empty result from Common.calNextSentTime falls back to the start
            // time.
            string nextTime = Common.calNextSentTime((uint)record_id, repeatIdx, repeatDOW, startDate.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd"), lastSentTime, time.Substring(0, 2), time.Substring(3, 2), false);
            if (nextTime.Length < 1)
                nextTime = startDate.ToString("yyyy-MM-dd") + " " + time;

            // Strings in the form yyyy-MM-dd HH:mm sort in time order, so this comparison rejects
            // an end day before the start.
            if (repeat == 0)
            {
                // Use 'Once' repeatment, ignore endTime
                stopTime = "0";
            }
            else if (stopTime.CompareTo(startTime) < 0)
            {
                MessageBox.Show(Global.Text_IncorrectEndTime, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return "";
            }

            this.mobileNo = Global.mobileNo;
            this.password = Global.password;
            this.service = 22;
            this.destination = "";
            this.dataType = 8;
            if (stopTime.Length < 1)
                stopTime = "0";
            if (url.Length < 1)
                url = "0";

            if (receiver.Length > 255)
            {
                MessageBox.Show("editSchedule: Critial error: Receiver can max be 255 bytes long.");
                return "";
            }

            // Sends the fields id|type|repeat|repeatDOW|start|stop|next|receiver|url, then a
            // newline and the message, as UTF-8 under service 22.
            this.data = record_id.ToString() + "|" +
                        type.ToString() + "|" +
                        repeat.ToString() + "|" +
                        repeatDOW.ToString() + "|" +
                        startTime + "|" +
                        stopTime + "|" +
                        nextTime + "|" +
                        receiver + "|" +
                        url + "\n" +
                        message;
            string result = this.communicate(true, false, 0);
            if (Global.Debug > 1)
                MessageBox.Show("CoOLProtocol1.editSchedule returns:" + result);
            return result;
        }

        public string delSchedule(string id)
        {
            try
            {
                this.mobileNo = Global.mobileNo;
                this.password = Global.password;
                this.service = 23;
                this.destination = "";
                this.data = id;
                this.dataType = 1;

                // Errors are shown; an exception returns "E0011".
                string returnMessage = this.communicate(false, false, 0);
                return returnMessage;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("delSchedule: " + exp.ToString());
                return "E0011";
            }
        }

        public string getCreditBalance()
        {
            // Returns "" when the stored number fails verifyMobileNoInput.
            if (false == Global.verifyMobileNoInput(Global.mobileNo))
                return "";

            this.mobileNo = Global.mobileNo;
            this.password = Global.password;
            this.service = 106;
            this.destination = "";
            this.data = "";

            string returnMessage = this.communicate(true, false, 0);
            if (Global.Debug > 1)
                MessageBox.Show("CoOLProtocol1.getCreditBalance returns:" + returnMessage);
            // Returns the text after M0001, for example "12.50" from "M000112.50"; any other reply
            // gives "N/A".
            if (returnMessage.Length > 4 && returnMessage.Substring(0, 5) == "M0001")
                return returnMessage.Substring(5);
            else
                return "N/A";
        }

        public string uploadSMSMessage(string strReceiptor, string strSMSMessage, bool isUnicode, UserControl owner, bool longSMS)
        {
            string returnMessage = string.Empty;
            try
            {
                if (this.login())
                {
                    this.mobileNo = Global.mobileNo;
                    this.password = Global.password;
                    // A long SMS is always sent as a Unicode message.
                    if (longSMS)
                    {
                        this.service = 41;
                        isUnicode = true;
                    }
                    else
                        this.service = 43;
                    this.destination = strReceiptor;
                    this.data = strSMSMessage;

                    if (isUnicode)
                        this.dataType = 2;
                    else
                        this.dataType = 1;

                    int noOFDest = Common.CountSubString(destination, ',');
                    // The receive timeout is 1000 ms per count that CountSubString returns for
                    // commas in the destination; for example, 5 gives 5000 when that exceeds
                    // receiveTimeOut.
                    returnMessage = this.communicate(false, true, noOFDest * 1000);
                    if (returnMessage.Length < 1)
                        returnMessage = "E0011";
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("43::uploadSMSMessage = " + exp.ToString());
                returnMessage = null;
            }
            return returnMessage;
        }

        /// <summary>
        /// Returns 4 plus one extension bit: .jpg 256, .gif 512, .mid 1024, .mp3 2048. So "a.JPG"
        /// gives 260 and "a.txt" gives 4, while a name shorter than two characters gives 0. It also
        /// sets this.dataType to 1, and callers overwrite that with the result.
        /// </summary>
        private int getDataType(string filename)
        {
            try
            {
                this.dataType = 1;
                if (filename.Length < 2)
                    return 0;

                int dataType = 4;
                string extension = Path.GetExtension(filename).ToLower();
                if (extension == ".jpg")
                    dataType |= 256;
                else if (extension == ".gif")
                    dataType |= 512;
                else if (extension == ".mid")
                    dataType |= 1024;
                else if (extension == ".mp3")
                    dataType |= 2048;
                return dataType;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("getDataType: " + exp.ToString());
                return 0;
            }
        }

        public string uploadDiyFile(string filename, string strReceiptor, byte unused, string wapPushMessage)
        {
            string token = null;
            try
            {
                // Announces under service 103 (recipients, and the message as UTF-8) and uploads
                // the file once M0301 arrives. Returns "E0003" on a failed send, "E0011" for any
                // other announce reply, the upload token on success, null when login() fails and
                // "" after an exception.
                if (this.login())
                {
                    int temp = 0;

                    this.mobileNo = Global.mobileNo;
                    this.password = Global.password;
                    this.service = 103;
                    this.destination = strReceiptor;
                    this.data = wapPushMessage;
                    this.dataType = 8;

                    int noOFDest = Common.CountSubString(destination, ',');
                    this.connect(noOFDest * 1000);
                    temp = this.send(false);
                    if (temp < 1)
                    {
                        this.socket.Close();
                        return "E0003";
                    }

                    temp = this.receive();
                    string reply = System.Text.Encoding.ASCII.GetString(dataByte);
                    errorHandler(reply, false);
                    if (reply != "M0301")
                        return "E0011";

                    return this.uploadFile(filename);
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("104::uploadDiyFile = " + exp.ToString());
                token = "";
            }

            return token;
        }

        public string sendPremadeContent(string recipient, string filename, int mode)
        {
            string returnMessage = string.Empty;
            try
            {
                if (this.login())
                {
                    this.mobileNo = Global.mobileNo;
                    this.password = Global.password;
                    this.service = 104;
                    this.destination = recipient;
                    this.data = filename;
                    // dataType 9 sends the content name as ASCII; errors are suppressed, with the
                    // same return values as uploadSMSMessage.
                    this.dataType = 9;

                    int noOFDest = Common.CountSubString(destination, ',');
                    returnMessage = this.communicate(true, true, noOFDest * 1000);
                    if (returnMessage.Length < 1)
                        returnMessage = "E0011";
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("104::sendPremadeContent = " + exp.ToString());
                returnMessage = null;
            }
            return returnMessage;
        }

        public string sendMMS(string recipient, string message, string fileImage, string fileMusic)
        {
            string token = null;
            try
            {
                // Checks locally before contacting the server: both files must exist, their
                // combined size must be within Global.MAX_MMS_SIZE, the image must be .jpg or .gif
                // and the music .mid. Any failure returns "E0018".
                if (!File.Exists(fileImage) || !File.Exists(fileMusic))
                    return "E0018";

                FileInfo fiImage = new FileInfo(fileImage);
                FileInfo fiMusic = new FileInfo(fileMusic);
                if (fiImage.Length + fiMusic.Length > Global.MAX_MMS_SIZE)
                {
                    MessageBox.Show(Global.Text_MaxMMSSize + Common.byteFormat(Global.MAX_MMS_SIZE));
                    return "E0018";
                }

                int fileType = getDataType(fileImage);
                if ((fileType & 256) == 0 && (fileType & 512) == 0)
                {
                    MessageBox.Show("Only JPG and GIF supported");
                    return "E0018";
                }

                fileType = getDataType(fileMusic);
                if ((fileType & 1024) == 0)
                {
                    MessageBox.Show("Only MID supported");
                    return "E0018";
                }

                if (false == this.login())
                    return "";

                int temp = 0;
                this.mobileNo = Global.mobileNo;
                this.password = Global.password;
                this.service = 102;
                this.destination = recipient;
                this.data = message;
                this.dataType = 8;

                int noOFDest = Common.CountSubString(destination, ',');
                this.connect(noOFDest * 1000);
                temp = this.send(false);
                if (temp < 1)
                {
                    this.socket.Close();
                    return "E0003";
                }

                temp = this.receive();
                token = System.Text.Encoding.ASCII.GetString(dataByte);
                errorHandler(token, false);
                if (token != "M0301")
                    return "E0011";

                // After the service 102 announce is answered with M0301, the image and then the
                // music are uploaded on the same socket, and the token from the music upload is
                // returned.
                this.uploadFile(fileImage);
                return this.uploadFile(fileMusic);
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("102::sendMMS = " + exp.ToString());
                return "";
            }
        }
    }
}
