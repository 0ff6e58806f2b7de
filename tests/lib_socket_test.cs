using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class lib_socket_test
{
	[Theory]
	[InlineData("localhost")]
	[InlineData("")]
	public void send_gives_a_udp_notice_on_654_and_no2(string name)
	{
		ii_z_l z = lib_t.z();
		z.lang_s = "JA"; z.test_s = "REAL"; z.system_s = "SYS"; z.job_s = "JOB1"; z.person_s = "P1"; z.setup_s = "SET";
		using (UdpClient u = new UdpClient(new IPEndPoint(IPAddress.Any, 65431))) {
			u.Client.ReceiveTimeout = 5000;
			Assert.Equal(0, new ii_socket_l(z).send("31", name, "終了 End"));
			IPEndPoint from = null;
			string s = Encoding.UTF8.GetString(u.Receive(ref from));
			string body = "JAREALSYS     JOB1      P1      " + z.fix_form_length_s(z.upper_s(z.machine_name_s()), 15) + "終了 End";
			Assert.Equal(z.password_n.pwd15_setup_s(body) + body, s);
		}
	}

	[Fact]
	public void an_unknown_host_is_an_error()
	{
		ii_z_l z = lib_t.z();
		Assert.Equal(1, new ii_socket_l(z).send("31", "no-such-host.invalid", "x"));
		Assert.StartsWith("(no-such-host.invalid)", z.err_s);
	}

	[Fact]
	public void write_takes_a_block_sent_in_two_parts_whole_and_a_close_mid_transfer_is_an_error()
	{
		ii_z_l z = lib_t.z();
		string f = Path.GetTempFileName();
		byte[] b = Enumerable.Range(0, 1025).Select(i => (byte)('0' + i % 10)).ToArray();   // '0' + 1024 bytes of data
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		for (int close = 0; 2 > close; close++)
		using (TcpClient c = new TcpClient("127.0.0.1", ((IPEndPoint)l.LocalEndpoint).Port))
		using (Socket s = l.AcceptSocket())
		{
			Task<int> t = Task.Run(() => new ii_socket_l(z).write(c.Client, f));
			s.Send(b, 600, SocketFlags.None);
			Thread.Sleep(50);
			s.Send(b, 600, 425, SocketFlags.None);
			Assert.Equal((byte)'0', new BinaryReader(new NetworkStream(s)).ReadByte());
			if (0 == close) { s.Send(b, 1, SocketFlags.None); } else { s.Shutdown(SocketShutdown.Both); }
			Assert.Equal(close, t.Result);
			Assert.Equal(0 == close, File.Exists(f) && b.Skip(1).SequenceEqual(File.ReadAllBytes(f)));
		}
		l.Stop();
	}
}
