namespace ISRVC;

// Serves ii_socket_l.client (002) on port SERVICE_PORT_NO: one request a connection,
// '0' + hash(15) + '0' + "CMD path iv lang_system real_test system work file" (ii_z_mt_l.bat_param_s between path and file).
public class Worker : BackgroundService
{
    private readonly ILogger<Worker> _logger;
    private const int TIME_BEFORE_I = 10;      // seconds a request may take from the client's clock to here
    private const int TIME_AFTER_I = 2;        // clocks a little ahead of this machine
    private const int RECEIVE_TIME_I = 60000;  // a silent client is let go after this (ms)
    private const int PART_TIME_I = 200000;    // the rest of a request may take this after its first part (microseconds)

    public Worker(ILogger<Worker> logger)
    {
        _logger = logger;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        ii_z_l z_n = new ii_z_l("ISRVC");
        System.Net.Sockets.TcpListener listener_n = new System.Net.Sockets.TcpListener(System.Net.IPAddress.IPv6Any, z_n.SERVICE_PORT_NO);
        listener_n.Server.DualMode = true;
        listener_n.Start();
        _logger.LogInformation("ISRVC listening on port {port}", z_n.SERVICE_PORT_NO);
        using (stoppingToken.Register(() => listener_n.Stop()))
        {
            while (!stoppingToken.IsCancellationRequested)
            {
                System.Net.Sockets.Socket socket_n;
                try
                {
                    socket_n = await listener_n.AcceptSocketAsync();
                }
                catch (Exception e)
                {
                    if (!stoppingToken.IsCancellationRequested)
                    {
                        _logger.LogError("accept: {err}", z_n.message_s(e));
                    }
                    continue;
                }
                _ = Task.Run(() => serve_v(socket_n));
            }
        }
        _logger.LogInformation("ISRVC stopped");
    }

    // one connection: check the request, then SERVER_PUT / SERVER_GET / SERVER_BAT
    private void serve_v(System.Net.Sockets.Socket socket_ni)
    {
        ii_z_l z_p = new ii_z_l("ISRVC");
        ii_socket_l socket_n = new ii_socket_l(z_p);
        byte[] data_ax = new byte[1024 * 8];
        string cmd_s = "";
        int err_i = 0;
        try
        {
            socket_ni.ReceiveTimeout = RECEIVE_TIME_I;
            socket_ni.SendTimeout = RECEIVE_TIME_I;
            int length_i = socket_ni.Receive(data_ax, data_ax.Length, System.Net.Sockets.SocketFlags.None);
            int i = length_i;
            while (0 < i && data_ax.Length > length_i && socket_ni.Poll(PART_TIME_I, System.Net.Sockets.SelectMode.SelectRead))
            {
                i = socket_ni.Receive(data_ax, length_i, data_ax.Length - length_i, System.Net.Sockets.SocketFlags.None);
                length_i += i;
            }
            string s = z_p.to_utf8_s(data_ax, 0, length_i);
            string body_s = z_p.substring2_s(s, 16);
            string[] s_sx = z_p.split_sx(z_p.substring2_s(body_s, 1), ' ');
            int n = z_p.count_sx_i(s_sx);
            cmd_s = s_sx[0];
            if ('0' != z_p.at_s_c(s, 0) || '0' != z_p.at_s_c(body_s, 0) || 8 > n
             || !hash_b(z_p, socket_ni, z_p.substring3_s(s, 1, 15), body_s))
            {
                z_p.err_s = "(REQUEST ERROR (SERVER," + cmd_s + "))";
                err_i = 1;
            }
            else
            {
                string path_s = string.Join(" ", s_sx, 1, n - 7);
                string file_s = s_sx[n - 1];
                z_p.lang_system_s = s_sx[n - 5];
                z_p.real_test_s = z_p.test_s = s_sx[n - 4];
                z_p.system_s = s_sx[n - 3];
                if (!z_p.e2s_b(path_s, "") && !z_p.ends_with_b(path_s, z_p.dir_s))
                {
                    path_s = path_s + z_p.dir_s;
                }
                string named_s = path_s + file_s;
                if (!z_p.check_path_b(named_s))
                {
                    named_s = z_p.get_tmp_path_s(z_p.dir_s, "ITIME") + named_s;
                }
                _logger.LogInformation("{cmd} {file}", cmd_s, named_s);
                if (z_p.e2s_b(cmd_s, "SERVER_PUT"))
                {
                    send_v(z_p, socket_ni, "0");
                    err_i = socket_n.write(socket_ni, named_s);
                    if (0 == err_i)
                    {
                        send_v(z_p, socket_ni, "0");
                    }
                }
                else if (z_p.e2s_b(cmd_s, "SERVER_GET"))
                {
                    err_i = socket_n.read(socket_ni, named_s);
                    if (1 == err_i)     // the client has the data or ended: nothing more to answer
                    {
                        err_i = 0;
                    }
                }
                else if (z_p.e2s_b(cmd_s, "SERVER_BAT"))
                {
                    err_i = z_p.server_bat(s_sx[n - 2], string.Join(" ", s_sx, 1, n - 1));
                    if (0 == err_i)
                    {
                        send_v(z_p, socket_ni, "0");
                    }
                }
                else
                {
                    z_p.err_s = "(COMMAND ERROR (SERVER," + cmd_s + "))";
                    err_i = 1;
                }
            }
            if (0 != err_i)
            {
                _logger.LogWarning("{cmd} {err}", cmd_s, z_p.err_s);
                send_v(z_p, socket_ni, "9" + z_p.err_s);
            }
            socket_ni.Shutdown(System.Net.Sockets.SocketShutdown.Both);
        }
        catch (Exception e)
        {
            _logger.LogWarning("{cmd} {err}", cmd_s, z_p.message_s(e));
        }
        try
        {
            socket_ni.Close();
        }
        catch (Exception)
        {
        }
    }

    private void send_v(ii_z_l z_p, System.Net.Sockets.Socket socket_ni, string s_si)
    {
        byte[] data_ax = z_p.to_utf8_yx(s_si);
        socket_ni.Send(data_ax, data_ax.Length, System.Net.Sockets.SocketFlags.None);
    }

    // the client hashes the body and its HHmmss (its database's clock) with the name it calls this server by:
    // this server's name, the address the request came to, or that address' host name
    private bool hash_b(ii_z_l z_p, System.Net.Sockets.Socket socket_ni, string hash_si, string body_si)
    {
        System.Net.IPAddress address_n = ((System.Net.IPEndPoint)socket_ni.LocalEndPoint).Address;
        if (address_n.IsIPv4MappedToIPv6)
        {
            address_n = address_n.MapToIPv4();
        }
        if (hash_name_b(z_p, z_p.server_name_s, hash_si, body_si) || hash_name_b(z_p, address_n.ToString(), hash_si, body_si))
        {
            return true;
        }
        try
        {
            return hash_name_b(z_p, System.Net.Dns.GetHostEntry(address_n).HostName, hash_si, body_si);
        }
        catch (Exception)
        {
            return false;
        }
    }

    // the hash with name_si as server_name_s, this machine's clock TIME_AFTER_I seconds ahead to TIME_BEFORE_I behind
    private bool hash_name_b(ii_z_l z_p, string name_si, string hash_si, string body_si)
    {
        string server_name_s = z_p.server_name_s;
        DateTime now_n = z_p.date_time_now_s();
        bool r_b = false;
        z_p.server_name_s = name_si;
        for (int i = -TIME_AFTER_I; TIME_BEFORE_I >= i && !r_b; i++)
        {
            string time_s = z_p.substring3_s(z_p.date_time_s(now_n.AddSeconds(-i), 0), 8, 6);
            r_b = z_p.e2s_b(z_p.password_n.pwd15_server_name_s(body_si + time_s), hash_si);
        }
        z_p.server_name_s = server_name_s;
        return r_b;
    }
}
