using Xunit;

// ISRVC (004) against the real client ii_socket_l.client (002): in-process host, then the built ISRVC.exe under mono-service.
// One class: both use port SERVICE_PORT_NO, so they run one after the other.
public class isrvc_test
{
	const string SYSTEM_PATH_S = "/home/I/I.SYS";
	const string SERVER_PATH_S = SYSTEM_PATH_S + "/ISRVC_TEST";

	// the client as ITIME builds it, behind the licence check (behind_check), on system SYS's TEST
	static ii_z_l client_z_n(out ii_z_mt_l z_mt_no)
	{
		z_mt_no = behind_check.z_mt("MRDB");
		ii_z_l z_n = z_mt_no.z_p;
		z_n.real_test_s = z_n.test_s = "TEST";
		z_mt_no.program_list_n = new ii_program_list_l(z_n, z_mt_no);
		Directory.CreateDirectory(z_n.get_tmp_path_s(""));
		Directory.CreateDirectory(SERVER_PATH_S);
		Directory.CreateDirectory(SYSTEM_PATH_S + "/BAT");
		return z_n;
	}

	static byte[] data_ax()
	{
		byte[] data_ax = new byte[3000];       // three blocks of the 1024-byte protocol, bytes that are no UTF-8
		new Random(9).NextBytes(data_ax);
		return data_ax;
	}

	// PUT (byte-identical on the server), GET back, GET of a missing file (its error comes back); answers '0'
	static void put_get_v(ii_z_l z_n, ii_z_mt_l z_mt_n, string file_s)
	{
		string local_s = z_n.get_tmp_path_s(z_n.dir_s) + file_s;
		File.WriteAllBytes(local_s, data_ax());
		File.Delete(SERVER_PATH_S + "/" + file_s);
		Assert.Equal(0, z_mt_n.socket_n.client("SERVER_PUT", SERVER_PATH_S, file_s, z_mt_n));
		Assert.Equal(data_ax(), File.ReadAllBytes(SERVER_PATH_S + "/" + file_s));

		File.Delete(local_s);
		Assert.Equal(0, z_mt_n.socket_n.client("SERVER_GET", SERVER_PATH_S, file_s, z_mt_n));
		Assert.Equal(data_ax(), File.ReadAllBytes(local_s));

		Assert.Equal(1, z_mt_n.socket_n.client("SERVER_GET", SERVER_PATH_S, "NO_" + file_s, z_mt_n));
		Assert.Contains("NO_" + file_s, z_n.err_s);
		Assert.False(File.Exists(z_n.get_tmp_path_s(z_n.dir_s) + "NO_" + file_s));
	}

	[Fact]
	public async Task in_process_host_serves_put_get_bat_and_refuses_a_wrong_hash()
	{
		ii_z_l z_n = client_z_n(out ii_z_mt_l z_mt_n);
		IHost host_n = isrvc_l.host_builder_n(new string[] { }).Build();
		await host_n.StartAsync();
		try
		{
			put_get_v(z_n, z_mt_n, "ISRVC_TEST.DAT");

			// SERVER_BAT: BAT/<path> runs and writes "!!!" into the exit file of server_bat, one reply '0';
			// a script that leaves the exit file as it is answers '9' + its text.
			string bat_s = SYSTEM_PATH_S + "/BAT/ISRVC_TEST.sh";
			File.WriteAllText(bat_s, "#!/bin/sh\necho '!!! OK' > /home/I/I.$4/TMP_$3/$5.EXIT\n"
			                        + "date > " + SERVER_PATH_S + "/ISRVC_TEST.BAT\n");
			File.WriteAllText(SYSTEM_PATH_S + "/BAT/ISRVC_TEST_NG.sh", "#!/bin/sh\n");
			System.Diagnostics.Process.Start("chmod", "+x " + bat_s + " " + SYSTEM_PATH_S + "/BAT/ISRVC_TEST_NG.sh").WaitForExit();
			File.Delete(SERVER_PATH_S + "/ISRVC_TEST.BAT");
			Assert.Equal(0, z_mt_n.socket_n.client("SERVER_BAT", "ISRVC_TEST.sh", "ISRVC_TEST.DAT", z_mt_n));
			Assert.True(File.Exists(SERVER_PATH_S + "/ISRVC_TEST.BAT"));
			Assert.Equal(1, z_mt_n.socket_n.client("SERVER_BAT", "ISRVC_TEST_NG.sh", "ISRVC_TEST.DAT", z_mt_n));
			Assert.Contains("NOT START", z_n.err_s);

			// the request as the client makes it, with one hash character changed: refused with '9' + the error
			string body_s = "0SERVER_GET " + SERVER_PATH_S + z_mt_n.bat_param_s() + "ISRVC_TEST.DAT";
			string hash_s = z_n.password_n.pwd15_server_name_s(body_s + z_n.substring3_s(z_mt_n.sql_n.sql_time_s(), 8, 6));
			Assert.Equal("0", request_s("0" + hash_s + body_s));
			Assert.StartsWith("9(REQUEST ERROR", request_s("0" + (hash_s[0] == 'A' ? "B" : "A") + hash_s.Substring(1) + body_s));

			// SERVER_PUT from a raw socket: a block ('0' + 1024 bytes) sent in two writes is written whole;
			// a client that closes after a block leaves no file
			string put_s = SERVER_PATH_S + "/ISRVC_TEST3.DAT";
			byte[] block_ax = new byte[1025];
			block_ax[0] = (byte)'0';
			Array.Copy(data_ax(), 0, block_ax, 1, 1024);
			using (var client_n = put_client_n(z_n, z_mt_n))
			{
				client_n.Client.Send(block_ax, 600, System.Net.Sockets.SocketFlags.None);
				Thread.Sleep(50);
				client_n.Client.Send(block_ax, 600, 425, System.Net.Sockets.SocketFlags.None);
				Assert.Equal("0", receive_s(client_n));
				client_n.Client.Send(block_ax, 1, System.Net.Sockets.SocketFlags.None);
				Assert.Equal("0", receive_s(client_n));
			}
			Assert.Equal(data_ax().Take(1024), File.ReadAllBytes(put_s));
			using (var client_n = put_client_n(z_n, z_mt_n))
			{
				client_n.Client.Send(block_ax);
				Assert.Equal("0", receive_s(client_n));
			}
			for (int i = 0; 50 > i && File.Exists(put_s); i++)
			{
				Thread.Sleep(100);
			}
			Assert.False(File.Exists(put_s));
		}
		finally
		{
			await host_n.StopAsync();
		}
	}

	static string request_s(string s_si)
	{
		using (var client_n = new System.Net.Sockets.TcpClient("localhost", 65432))
		{
			byte[] s_ax = System.Text.Encoding.UTF8.GetBytes(s_si);
			client_n.Client.Send(s_ax);
			return receive_s(client_n);
		}
	}

	static string receive_s(System.Net.Sockets.TcpClient client_ni)
	{
		byte[] r_ax = new byte[1026];
		int length_i = client_ni.Client.Receive(r_ax);
		return System.Text.Encoding.UTF8.GetString(r_ax, 0, 1 <= length_i ? 1 : 0) + (1 < length_i && r_ax[0] == (byte)'9' ? System.Text.Encoding.UTF8.GetString(r_ax, 1, length_i - 1) : "");
	}

	// a SERVER_PUT of ISRVC_TEST3.DAT into SERVER_PATH_S as the client asks it, answered '0': the blocks follow
	static System.Net.Sockets.TcpClient put_client_n(ii_z_l z_n, ii_z_mt_l z_mt_n)
	{
		string body_s = "0SERVER_PUT " + SERVER_PATH_S + z_mt_n.bat_param_s() + "ISRVC_TEST3.DAT";
		string hash_s = z_n.password_n.pwd15_server_name_s(body_s + z_n.substring3_s(z_mt_n.sql_n.sql_time_s(), 8, 6));
		var client_n = new System.Net.Sockets.TcpClient("localhost", 65432) { NoDelay = true };
		client_n.Client.Send(System.Text.Encoding.UTF8.GetBytes("0" + hash_s + body_s));
		Assert.Equal("0", receive_s(client_n));
		return client_n;
	}

	[Fact]
	public void mono_service_runs_the_built_isrvc_and_kill_stops_it()
	{
		string bin_s = behind_check.root_s() + "ISRVC/bin/Debug";
		Assert.True(File.Exists(bin_s + "/ISRVC.exe"), "build ISRVC/ISRVC.csproj first");
		string lock_s = Path.GetTempPath() + "isrvc_test.lock";
		File.Delete(lock_s);
		var service_n = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono-service", "--no-daemon -l:" + lock_s + " -d:" + bin_s + " ISRVC.exe")
		                                                 { UseShellExecute = false, RedirectStandardOutput = true });
		try
		{
			ii_z_l z_n = client_z_n(out ii_z_mt_l z_mt_n);
			for (int i = 0; 200 > i && 0 != z_mt_n.socket_n.client("SERVER_GET", SERVER_PATH_S, "NO_ISRVC_TEST.DAT", z_mt_n) && !z_n.err_s.Contains("NO_ISRVC"); i++)
			{
				Thread.Sleep(100);
			}
			put_get_v(z_n, z_mt_n, "ISRVC_TEST2.DAT");
			Assert.True(File.Exists(lock_s));
			System.Diagnostics.Process.Start("kill", service_n.Id.ToString()).WaitForExit();
			Assert.True(service_n.WaitForExit(20000), "mono-service did not stop on SIGTERM");
			Assert.False(File.Exists(lock_s));
			Assert.Contains("ISRVC stopped", service_n.StandardOutput.ReadToEnd());
		}
		finally
		{
			if (!service_n.HasExited)
			{
				service_n.Kill();
			}
		}
	}
}
