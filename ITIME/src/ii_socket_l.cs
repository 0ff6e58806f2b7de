/*
 * Carries short messages and files between this machine and remote hosts over sockets. send posts
 * one UDP record to each host in a ';'-separated list, while client opens a TCP connection to
 * z_p.server_name_s, sends a signed command line and then hands the socket to read (file out) or
 * write (file in). Both file methods share one framing: each packet begins with the byte '0' for
 * success, any other first byte carries an error text, and a packet of just the marker byte ends
 * the transfer. The file methods and client return 0 on success, 1 on network or peer errors and
 * -1 on local file errors, with the text in z_p.err_s.
 */
using System;

public class ii_socket_l
{ private ii_z_l       z_p;
  /// <summary>
  /// Host currently being contacted by send or client, kept for their error messages.
  /// </summary>
  private string computer_name_s="";
  public ii_socket_l(ii_z_l z_ni)
  { z_p=              z_ni;
  }
//***************
// udp ***********
  public int send(string no2_si,string name_si,string message_si)
  { int    loop_xi=0;
    System.Net.Sockets.Socket Socket_xl=null;
    byte[] return_data_xal=new byte[1024 +2];
    return_data_xal[0]=(byte)'0';
    string s_xl="";
    int    err_xi=0;
    int    service_port_no_xi=0;
    string[] computer_name_xal=z_p.split_sx(name_si,';');
    z_p.err_s="";
    // state_i steers each pass: 0 does the whole send, 1 skips to Shutdown and Close after a
    // failed Send, 2 skips to Close only when no socket got connected.
    const int    loop_goto0_xi=0;
    const int    loop_goto1_xi=1;
    const int    loop_goto2_xi=2;
    System.Net.IPHostEntry HostInfo_xl=null;
    System.Net.IPEndPoint RemoteIpEndPoint_xl=null;
    for(int state_i=loop_goto0_xi; ; )
    { if(loop_goto0_xi >= state_i)
      { computer_name_s=z_p.trim_s(computer_name_xal[loop_xi]);
        try
        { service_port_no_xi=z_p.to_int1s_i(""+654+no2_si);
          HostInfo_xl=System.Net.Dns.GetHostEntry((z_p.e2s_b(computer_name_s,""))
                                                ? System.Net.Dns.GetHostName()
                                                : computer_name_s
                                                 );
          // Addresses are tried from last to first and the first socket reporting Connected is
          // kept; for UDP, Connect only fixes the default destination.
          for(int pos_xi=HostInfo_xl.AddressList.Length-1; 0<=pos_xi; pos_xi--)
          { RemoteIpEndPoint_xl=new System.Net.IPEndPoint(HostInfo_xl.AddressList[pos_xi],service_port_no_xi);
            System.Net.Sockets.Socket Socket2_xl=new System.Net.Sockets.Socket(RemoteIpEndPoint_xl.AddressFamily
                                                                   ,System.Net.Sockets.SocketType.Dgram
                                                                   ,System.Net.Sockets.ProtocolType.Udp
                                                                   );
            Socket2_xl.Connect(RemoteIpEndPoint_xl);
            if(Socket2_xl.Connected)
            { Socket_xl=Socket2_xl;
              break;
            }
          }
        }
        catch(Exception Exception_ni)
        { z_p.err_s=z_p.err_s+"("+computer_name_s+")"+z_p.message_s(Exception_ni);
          err_xi=1;
          state_i=loop_goto2_xi;
          continue;
        }
        if((null == Socket_xl) || (!Socket_xl.Connected))
        { z_p.err_s=z_p.err_s+"("+computer_name_s+")send{} Connect()";
          err_xi=1;
          state_i=loop_goto2_xi;
          continue;
        }
        // The fields go through fix_form_length_s with lengths 2, 4, 8, 10, 8 and 15, the message
        // through set_form_length_s with 128; the pwd15_setup_s result is then placed in front
        // before UTF-8 encoding.
        s_xl=z_p.fix_form_length_s(z_p.lang_s,2)
            +z_p.fix_form_length_s(z_p.test_s,4)
            +z_p.fix_form_length_s(z_p.system_s,8)
            +z_p.fix_form_length_s(z_p.job_s,10)
            +z_p.fix_form_length_s(z_p.person_s,8)
            +z_p.fix_form_length_s(z_p.upper_s(z_p.machine_name_s())
                                   ,15
                                  )
            +z_p.set_form_length_s(message_si,128)
            ;
        s_xl=z_p.password_n.pwd15_setup_s(s_xl)+s_xl;
        return_data_xal=z_p.to_utf8_yx(s_xl);
        try
        { Socket_xl.Send(return_data_xal,return_data_xal.Length,System.Net.Sockets.SocketFlags.None);
        }
        catch(Exception Exception_ni)
        { z_p.err_s=z_p.err_s+"("+computer_name_s+")"+z_p.message_s(Exception_ni);
          err_xi=1;
          state_i=loop_goto1_xi;
          continue;
        }
      }
      if( (loop_goto1_xi >= state_i) && (null != Socket_xl) )
      { Socket_xl.Shutdown(System.Net.Sockets.SocketShutdown.Both);
      }
      if(null != Socket_xl)
      { Socket_xl.Close();
        Socket_xl=null;
      }
      // The loop ends once every entry of the split host list has had one pass.
      if(++loop_xi >= z_p.count_sx_i(computer_name_xal))
      { break;
      }
      state_i=loop_goto0_xi;
    }
    return err_xi;
  }
  /// <summary>
  /// Sends the file file_si to the peer despite its name. Each packet is '0' plus up to 1024 file
  /// bytes, and the peer must answer each with a reply starting '0'. Example: a 2500-byte file goes
  /// out as packets of 1025, 1025 and 453 bytes, then a 1-byte end packet.
  /// </summary>
  public int read(System.Net.Sockets.Socket Socket_ni,string file_si)
  { System.IO.FileStream        FileStream_xl       =null;
    System.IO.BinaryReader BinaryReader_xl=null;
    byte[]              return_data_xal     =new byte[1024 +2];
    byte[]              data_xal            =new byte[1024 +2];
    byte                ACK_xc              =(byte)'0';
    data_xal[0]   =ACK_xc;
    int    Length_xi;
    int    File_send_read_xi=1;
    int    err_xi=0;
    int    data_sw=0;
    try
    { FileStream_xl       =new System.IO.FileStream(file_si,System.IO.FileMode.Open,System.IO.FileAccess.Read,System.IO.FileShare.Read);
      BinaryReader_xl=new System.IO.BinaryReader(FileStream_xl);
    }
    catch(Exception Exception_ni)
    { z_p.err_s=z_p.message_s(Exception_ni);
      err_xi=-1;
      // A file that cannot be opened skips the loop, so nothing is sent and -1 leaves it to client
      // to tell the peer.
      data_sw=1;
    }
    while(0 >= data_sw)
    { try
      { File_send_read_xi=BinaryReader_xl.Read(data_xal,1,1024)+1;
      }
      catch(Exception Exception_ni)
      { z_p.err_s=z_p.message_s(Exception_ni);
        err_xi=-1;
        break;
      }
      try
      { Socket_ni.Send(data_xal,File_send_read_xi,System.Net.Sockets.SocketFlags.None);
        // Blocks until the peer's reply arrives; a reply with another first byte stops the
        // transfer with its text as the error.
        Length_xi=Socket_ni.Receive(return_data_xal,1024+2,System.Net.Sockets.SocketFlags.None);
      }
      catch(Exception Exception_ni)
      { z_p.err_s=z_p.message_s(Exception_ni);
        err_xi=1;
        break;
      }
      if(ACK_xc != return_data_xal[0])
      { if(1 < Length_xi)
        { z_p.err_s=z_p.to_utf8_s(return_data_xal,1,Length_xi-1);
        }
        else
        { z_p.err_s="";
        }
        err_xi=1;
        break;
      }
      // Only the end packet has length 1, and its reply has already been checked, so the transfer
      // is complete.
      if( 1 == File_send_read_xi)
      { break;
      }
    }
    try
    { if(null != BinaryReader_xl)
      { BinaryReader_xl.Close();
      }
      if(null != FileStream_xl)
      { FileStream_xl.Close();
      }
    }
    catch(Exception)
    { }
    return err_xi;
  }
  /// <summary>
  /// Receives a file into file_si, the counterpart of read: each data packet is answered with a
  /// single '0' byte, and a packet holding only the marker byte ends the transfer.
  /// </summary>
  public int write(System.Net.Sockets.Socket Socket_ni,string file_si)
  { System.IO.FileStream        FileStream_xl       =null;
    System.IO.BinaryWriter BinaryWriter_xl=null;
    byte[]              return_data_xal     =new byte[1024 +2];
    byte[]              data_xal            =new byte[1024 +2];
    byte                ACK_xc              =(byte)'0';
    data_xal[0]   =ACK_xc;
    int    Length_xi;
    int    Read_xi;
    int    err_xi=0;
    int    File_no_xi=1;
    bool   Deletefile_b=false;
    while(0 == err_xi)
    { try
      { Length_xi=Read_xi=Socket_ni.Receive(return_data_xal,1024+2,System.Net.Sockets.SocketFlags.None);
        while(0 < Read_xi && 1024+1 > Length_xi && Socket_ni.Poll(200000,System.Net.Sockets.SelectMode.SelectRead))   // the rest of a block within 0.2 s
        { Read_xi=Socket_ni.Receive(return_data_xal,Length_xi,1024+2-Length_xi,System.Net.Sockets.SocketFlags.None);
          Length_xi+=Read_xi;
        }
      }
      catch(Exception Exception_ni)
      { z_p.err_s=z_p.message_s(Exception_ni);
        err_xi=1;
        break;
      }
      // A zero-byte receive means the peer closed the connection, even partway through a block,
      // and counts as an error like a non-'0' first byte.
      if(ACK_xc != return_data_xal[0] || 0 == Read_xi)
      { if(1 < Length_xi && ACK_xc != return_data_xal[0])
        { z_p.err_s=z_p.to_utf8_s(return_data_xal,1,Length_xi-1);
        }
        else
        { z_p.err_s="";
        }
        err_xi=1;
        break;
      }
      // The file is created only once the first valid packet arrives, so a peer that reports an
      // error at once leaves any existing file untouched.
      if(null == FileStream_xl)
      { try
        { FileStream_xl       =new System.IO.FileStream(file_si,System.IO.FileMode.Create,System.IO.FileAccess.Write,System.IO.FileShare.Read);
          BinaryWriter_xl=new System.IO.BinaryWriter(FileStream_xl);
        }
        catch(Exception Exception_ni)
        { z_p.err_s=z_p.message_s(Exception_ni);
          err_xi=-1;
          break;
        }
        Deletefile_b=true;
      }
      if(1 >= Length_xi)
      { break;
      }
      try
      { BinaryWriter_xl.Write(return_data_xal,1,Length_xi-1);
      }
      catch(Exception Exception_ni)
      { z_p.err_s=z_p.message_s(Exception_ni);
        err_xi=-1;
        break;
      }
      try
      { Socket_ni.Send(data_xal,File_no_xi,System.Net.Sockets.SocketFlags.None);
      }
      catch(Exception Exception_ni)
      { z_p.err_s=z_p.message_s(Exception_ni);
        err_xi=1;
        break;
      }
    }
    try
    { if(null != BinaryWriter_xl)
      { BinaryWriter_xl.Close();
      }
      if(null != FileStream_xl)
      { FileStream_xl.Close();
      }
      // A file created here but not completed is deleted, so a failed transfer leaves no partial
      // copy.
      if((0 != err_xi) && Deletefile_b)
      { z_p.delete_file_b(file_si,"");
      }
    }
    catch(Exception)
    { }
    return err_xi;
  }
  /// <summary>
  /// Performs one command against z_p.server_name_s over TCP on z_p.SERVICE_PORT_NO. SERVER_BAT
  /// only waits for the server's acknowledgement; SERVER_PUT sends the temp-directory file with
  /// read and then waits for a final acknowledgement; any other command receives into that file
  /// with write.
  /// </summary>
  public int client(string cmd_si,string path_si,string file_si,ii_z_mt_l z_mt_ni)
  { ii_z_mt_l            z_mt_xl  =z_mt_ni;
    System.Net.Sockets.Socket Socket_xl=null;
    byte[]             return_data_xal    =new byte[1024 +2];
    byte[]             data_xal    =new byte[1024 +2];
    byte               ACK_xc      =(byte)'0';
    data_xal[0]=ACK_xc;
    string                tmp_file_s  ="";
    string                tmp1_s      ="";
    int                   Length_xi;
    System.Net.IPHostEntry HostInfo_xl=null;
    int                   state_i  =0;
    // goto1_xi (2) means no connection is up and only Close is needed; goto2_xi (1) means the
    // socket was connected and gets Shutdown first.
    const int             goto1_xi=2;
    const int             goto2_xi=1;
    int                   err_xi=0;
    int                   pos_xi;
    computer_name_s=z_p.server_name_s;
    for(;;)
    { try
      { HostInfo_xl=System.Net.Dns.GetHostEntry(computer_name_s);
        for(pos_xi=HostInfo_xl.AddressList.Length-1; 0<=pos_xi; pos_xi--)
        { System.Net.IPEndPoint RemoteIpEndPoint_xl
          = new System.Net.IPEndPoint(HostInfo_xl.AddressList[pos_xi],z_p.SERVICE_PORT_NO);
          System.Net.Sockets.Socket Socket2_xl=new System.Net.Sockets.Socket(RemoteIpEndPoint_xl.AddressFamily
                                                                 ,System.Net.Sockets.SocketType.Stream
                                                                 ,System.Net.Sockets.ProtocolType.Tcp
                                                                 );
          // A refused address closes its socket and the next one is tried; if none connects,
          // pos_xi ends below 0 and a Connect error is reported.
          try
          { Socket2_xl.Connect(RemoteIpEndPoint_xl);
          }
          catch(Exception Exception_ni)
          { Socket2_xl.Close();
            if(0 <= pos_xi)
            { continue;
            }
            z_p.err_s=z_p.message_s(Exception_ni);
            err_xi=1;
            state_i=goto1_xi;
            break;
          }
          if(Socket2_xl.Connected)
          { Socket_xl=Socket2_xl;
            state_i=goto2_xi;
            break;
          }
        }
        if( goto2_xi != state_i)
        { if(0 > pos_xi)
          { z_p.err_s="Connect("+computer_name_s+")";
            err_xi=1;
            state_i=goto1_xi;
            break;
          }
        }
      }
      catch(Exception Exception_ni)
      { z_p.err_s=z_p.message_s(Exception_ni);
        err_xi=1;
        state_i=goto1_xi;
        break;
      }
      if((null == Socket_xl) || (!Socket_xl.Connected))
      { z_p.err_s="Connected("+HostInfo_xl.AddressList[pos_xi]+")";
        err_xi=1;
        state_i=goto1_xi;
        break;
      }
      // The request is "0" + cmd_si + " " + path_si + bat_param_s() + file_si, preceded by "0" and
      // the pwd15_server_name_s result computed over the request plus
      // substring3_s(sql_time_s(),8,6).
      tmp1_s="0"+cmd_si+" "+path_si+z_mt_xl.bat_param_s()+file_si;
      tmp1_s="0"+z_p.password_n.pwd15_server_name_s(tmp1_s
                                                         +z_p.substring3_s(z_mt_xl.sql_n.sql_time_s(),8,6)
                                                   )+tmp1_s;
      data_xal=z_p.to_utf8_yx(tmp1_s);
      try
      { Socket_xl.Send(data_xal,data_xal.Length,System.Net.Sockets.SocketFlags.None);
      }
      catch(Exception Exception_ni)
      { z_p.err_s=z_p.message_s(Exception_ni);
        err_xi=1;
        state_i=goto2_xi;
        break;
      }
      // Both commands get an immediate reply from the server, and a reply not starting with '0'
      // ends the command with its text as the error.
      if(z_p.e3s_b(cmd_si,"SERVER_PUT","SERVER_BAT"))
      { try
        { Length_xi=Socket_xl.Receive(return_data_xal,1024+2,System.Net.Sockets.SocketFlags.None);
        }
        catch(Exception Exception_ni)
        { z_p.err_s=z_p.message_s(Exception_ni);
          err_xi=1;
          state_i=goto2_xi;
          break;
        }
        if(ACK_xc != return_data_xal[0])
        { if(1 < Length_xi)
          { z_p.err_s=z_p.to_utf8_s(return_data_xal,1,Length_xi-1);
          }
          else
          { z_p.err_s="";
          }
          err_xi=1;
          state_i=goto2_xi;
          break;
        }
        if(z_p.e2s_b(cmd_si,"SERVER_BAT"))
        { state_i=goto2_xi;
          break;
        }
      }
      tmp_file_s=z_p.get_tmp_path_s(z_p.dir_s)+file_si;
      if(!z_p.e2s_b(cmd_si,"SERVER_PUT" ) )
      { err_xi=write(Socket_xl,tmp_file_s);
      }
      else
      { err_xi=read(Socket_xl,tmp_file_s);
      }
      // -1 means the local temp file failed; the peer is told by a packet starting '9', which its
      // side treats as an error, and -1 is returned.
      if(-1 == err_xi)
      { tmp1_s="9"+z_p.err_s;
        data_xal=z_p.to_utf8_yx(tmp1_s);
        try
        { Socket_xl.Send(data_xal,data_xal.Length,System.Net.Sockets.SocketFlags.None);
        }
        catch(Exception Exception_ni)
        { z_p.err_s=z_p.message_s(Exception_ni);
          err_xi=1;
          state_i=goto2_xi;
          break;
        }
      }
      else if(z_p.e2s_b(cmd_si,"SERVER_PUT" ) )
      { try
        { Length_xi=Socket_xl.Receive(return_data_xal,1024+2,System.Net.Sockets.SocketFlags.None);
        }
        catch(Exception Exception_ni)
        { z_p.err_s=z_p.message_s(Exception_ni);
          err_xi=1;
          state_i=goto2_xi;
          break;
        }
        if(ACK_xc != return_data_xal[0])
        { if(1 < Length_xi)
          { z_p.err_s=z_p.to_utf8_s(return_data_xal,1,Length_xi-1);
          }
          else
          { z_p.err_s="";
          }
          err_xi=1;
          state_i=goto2_xi;
          break;
        }
      }
      state_i=goto2_xi;
      break;
    }
    // Shutdown runs only for state 1, that is, when a connection was made.
    if(goto2_xi >= state_i)
    { try
      { Socket_xl.Shutdown(System.Net.Sockets.SocketShutdown.Both);
      }
      catch(Exception)
      { }
    }
    try
    { if(null != Socket_xl)
      { Socket_xl.Close();
        Socket_xl=null;
      }
    }
    catch(Exception)
    { }
    return err_xi;
  }
  public void receive_cancel()   // no receiver is started here: nothing to cancel
  {
  }
};
