namespace ISRVC;

public class ii_socket_l
{
    private ii_z_l z_p;

    /* HOUSEKEEPING ********************************************************/
    public ii_socket_l(ii_z_l z_ni)
    {
        z_p = z_ni;
    }

    public int read(System.Net.Sockets.Socket Socket_ni, string file_si)
    {
        FileStream? FileStream_n = null;
        BinaryReader? BinaryReader_n = null;
        var Buffer_ax = new byte[1026];
        var Send_ax = new byte[1026];
        const byte ZERO_uc = 0x30;
        Send_ax[0] = ZERO_uc;
        int Receive_i;
        int Send_i = 1;
        int return_i = 0;
        int break_i = 0;
        try
        {
            FileStream_n = File.Open(file_si, FileMode.Open, FileAccess.Read, FileShare.Read);
            BinaryReader_n = new BinaryReader(FileStream_n);
        }
        catch (Exception e)
        {
            z_p.err_s = z_p.message_s(e);
            return_i = -1;
            break_i = 1;
        }
        while (break_i <= 0)
        {
            try
            {
                Send_i = BinaryReader_n.Read(Send_ax, 1, 1024) + 1;
            }
            catch (Exception e)
            {
                z_p.err_s = z_p.message_s(e);
                return_i = -1;
                break;
            }

            try
            {
                Socket_ni.Send(Send_ax, Send_i, System.Net.Sockets.SocketFlags.None);
                Receive_i = Socket_ni.Receive(Buffer_ax, 1026, System.Net.Sockets.SocketFlags.None);
            }
            catch (Exception e)
            {
                z_p.err_s = z_p.message_s(e);
                return_i = 1;
                break;
            }

            if (ZERO_uc != Buffer_ax[0])
            {
                if (1 < Receive_i)
                {
                    z_p.err_s = z_p.to_utf8_s(Buffer_ax, 1, Receive_i - 1);
                }
                else
                {
                    z_p.err_s = "";
                }
                return_i = 1;
                break;
            }

            if (1 == Send_i)
            {
                break;
            }
        }
        try
        {
            if (BinaryReader_n != null)
            {
                BinaryReader_n.Close();
            }
            if (FileStream_n != null)
            {
                FileStream_n.Close();
            }
        }
        catch (Exception)
        {
        }
        return return_i;
    }

    public int write(System.Net.Sockets.Socket Socket_ni, string file_si)
    {
        FileStream? FileStream_n = null;
        BinaryWriter? BinaryWriter_n = null;
        var Buffer_ax = new byte[1026];
        var Send_ax = new byte[1026];
        const byte ZERO_uc = 0x30;
        const int PART_TIME_I = 200000;   // the rest of a block may take this after its first part (microseconds)
        Send_ax[0] = ZERO_uc;
        int Receive_i;
        int Read_i;
        int break_i = 0;
        int Send_i = 1;
        bool Deletefile_b = false;
        while (break_i == 0)
        {
            try
            {
                Receive_i = Read_i = Socket_ni.Receive(Buffer_ax, 1026, System.Net.Sockets.SocketFlags.None);
                while (0 < Read_i && 1025 > Receive_i && Socket_ni.Poll(PART_TIME_I, System.Net.Sockets.SelectMode.SelectRead))
                {
                    Read_i = Socket_ni.Receive(Buffer_ax, Receive_i, 1026 - Receive_i, System.Net.Sockets.SocketFlags.None);
                    Receive_i += Read_i;
                }
            }
            catch (Exception e)
            {
                z_p.err_s = z_p.message_s(e);
                break_i = 1;
                break;
            }
            if (ZERO_uc != Buffer_ax[0] || 0 == Read_i)
            {
                if (1 < Receive_i && ZERO_uc != Buffer_ax[0])
                {
                    z_p.err_s = z_p.to_utf8_s(Buffer_ax, 1, Receive_i - 1);
                }
                else
                {
                    z_p.err_s = "";
                }
                break_i = 1;
                break;
            }

            if (FileStream_n == null)
            {
                try
                {
                    FileStream_n = new FileStream(file_si, FileMode.Create, FileAccess.Write, FileShare.Read);
                    BinaryWriter_n = new BinaryWriter(FileStream_n);
                }
                catch (Exception e)
                {
                    z_p.err_s = z_p.message_s(e);
                    break_i = -1;
                    break;
                }
                Deletefile_b = true;
            }

            if (1 >= Receive_i)
            {
                break;
            }

            try
            {
                BinaryWriter_n.Write(Buffer_ax, 1, Receive_i - 1);
            }
            catch (Exception e)
            {
                z_p.err_s = z_p.message_s(e);
                break_i = -1;
                break;
            }

            try
            {
                Socket_ni.Send(Send_ax, Send_i, System.Net.Sockets.SocketFlags.None);
            }
            catch (Exception e)
            {
                z_p.err_s = z_p.message_s(e);
                break_i = 1;
                break;
            }
        }
        try
        {
            if (BinaryWriter_n != null)
            {
                BinaryWriter_n.Close();
            }
            if (FileStream_n != null)
            {
                FileStream_n.Close();
            }
            if (break_i != 0 & Deletefile_b)
            {
                z_p.delete_file_b(file_si, "");
            }
        }
        catch (Exception e)
        {
            if (0 == break_i)
            {
                z_p.delete_file_b(file_si, "");
                z_p.err_s = z_p.message_s(e);
                break_i = -1;
            }
        }
        return break_i;
    }
}
