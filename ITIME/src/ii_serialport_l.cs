/*
 * Wraps one System.IO.Ports.SerialPort behind open, write, read and close calls that report
 * failure through z_p.err_s instead of throwing. open_b parses a comma-separated settings string
 * and must succeed before write_b or read will touch the port; sw_SerialPort records whether a
 * port is open. Any exception during open, write or read closes the port, so the caller must call
 * open_b again before further use.
 */
using System;

public class ii_serialport_l
{
  private ii_z_l z_p;
  /// <summary>
  /// 0 while closed, 1 after a successful open_b; close_v resets it to 0.
  /// </summary>
  private int sw_SerialPort;
  private System.IO.Ports.SerialPort SerialPort_n;
  public string file_s="";
  /// <summary>
  /// Holds the characters from the last successful read; a failed read leaves it unchanged.
  /// </summary>
  public string data_s="";

  public ii_serialport_l(ii_z_l z_ni)
  {
    z_p=              z_ni;
  }
  public bool write_b(string data_si)
  {
    if(0 == sw_SerialPort)
    { z_p.err_s="not open serialport";
      return false;
    }
    try
    { SerialPort_n.Write(data_si);
    }
    catch(Exception Exception_ni)
    { z_p.err_s=z_p.message_s(Exception_ni);
      this.close_v();
      return false;
    }
    return true;
  }
  /// <summary>
  /// Returns 0 on success and 5 on failure; at most i_ii characters are requested, and data_s gets
  /// only the read_l actually received.
  /// </summary>
  public int read(int i_ii)
  {
    if(0 == sw_SerialPort)
    { z_p.err_s="not open serialport";
      return 5;
    }
    try
    { char[] data_xl=new char[i_ii];
      int read_l=SerialPort_n.Read(data_xl,0,i_ii);
      data_s=z_p.to_cx_s(data_xl,read_l);
    }
    catch(Exception Exception_ni)
    { z_p.err_s=z_p.message_s(Exception_ni);
      this.close_v();
      return 5;
    }
    return 0;
  }
  public bool open_b(string s1_si,string s2_si)
  {
    if(0 != sw_SerialPort)
    { z_p.err_s="alread open serialport";
      return false;
    }
    // s1_si is port[,baud[,parity[,dataBits[,stopBits]]]]; missing fields keep 9600, NONE, 8 and
    // ONE. Example: "COM3,19200,even" gives port COM3, 19200 baud, Parity.Even, 8 data bits and
    // StopBits.One, since the parity text passes through upper_s before matching.
    string[] s1_xl=z_p.split_sx(s1_si,',');
    file_s=s1_xl[0];
    int    baudRate_i=9600;
    System.IO.Ports.Parity parity_E;
    int    dataBits_i=8;
    System.IO.Ports.StopBits stopBits_E;
    if(1 < z_p.count_sx_i(s1_xl))
    { baudRate_i=z_p.to_int_check
                 ( s1_xl[1]
                 , '-'
                 , 0
                 , 1
                 );
      if(!z_p.return_b)
      { return false;
      }
    }
    string s_xl
    ;

    s_xl=((2 < z_p.count_sx_i(s1_xl)) ? z_p.upper_s(s1_xl[2]) : "NONE");
    if(       z_p.e2s_b(s_xl,"EVEN") )
    { parity_E =  System.IO.Ports.Parity.Even;
    }
    else if(  z_p.e2s_b(s_xl,"MARK") )
    { parity_E =  System.IO.Ports.Parity.Mark;
    }
    else if(  z_p.e2s_b(s_xl,"NONE") )
    { parity_E =  System.IO.Ports.Parity.None;
    }
    else if(  z_p.e2s_b(s_xl,"ODD") )
    { parity_E =  System.IO.Ports.Parity.Odd;
    }
    else if(  z_p.e2s_b(s_xl,"SPACE") )
    { parity_E =  System.IO.Ports.Parity.Space;
    }
    else
    { z_p.err_s="(Parity="+s1_xl[2]+")(EVEN,MARK,NONE,ODD,SPACE) error";
      return false;
    }
    if(3 < z_p.count_sx_i(s1_xl))
    { dataBits_i=z_p.to_int_check
                 ( s1_xl[3]
                 , '-'
                 , 0
                 , 1
                 );
      if(!z_p.return_b)
      { return false;
      }
    }
    s_xl=((4 < z_p.count_sx_i(s1_xl)) ? z_p.upper_s(s1_xl[4]) : "ONE");
    if(       z_p.e2s_b(s_xl,"NONE") )
    { stopBits_E=  System.IO.Ports.StopBits.None;
    }
    else if(  z_p.e2s_b(s_xl,"ONE") )
    { stopBits_E=  System.IO.Ports.StopBits.One;
    }
    else if(  z_p.e2s_b(s_xl,"ONEPOINTFIVE") )
    { stopBits_E=  System.IO.Ports.StopBits.OnePointFive;
    }
    else if(  z_p.e2s_b(s_xl,"TWO") )
    { stopBits_E=  System.IO.Ports.StopBits.Two;
    }
    else
    { z_p.err_s="(StopBits="+s1_xl[4]+")(NONE,ONE,ONEPOINTFIVE,TWO) Error";
      return false;
    }
    try
    { SerialPort_n=new System.IO.Ports.SerialPort(file_s,baudRate_i,parity_E,dataBits_i,stopBits_E);
      // An s2_si of "/" keeps the port's default Encoding; any other value is resolved by
      // encoding_n.
      if(!z_p.e2s_b(s2_si,"/"))
      { SerialPort_n.Encoding=z_p.encoding_n(s2_si);
      }
      SerialPort_n.Open();
      // DTR and RTS are raised only after Open has succeeded.
      SerialPort_n.DtrEnable=true;
      SerialPort_n.RtsEnable=true;
    }
    catch(Exception Exception_ni)
    { z_p.err_s=z_p.message_s(Exception_ni);
      this.close_v();
      return false;
    }
    // Set last, so any failed step leaves the state at 0.
    sw_SerialPort=1;
    return true;
  }
  public void close_v()
  { try
    { SerialPort_n.Close();
      SerialPort_n.Dispose();
    }
    catch(Exception)
    { }
    sw_SerialPort=0;
  }
};
