// Stand-in for the network time service Timer.GetRegisterNetworkTime reads: an HTTP responder on
// 127.0.0.1 (a free port) that answers every GET with "0=" and the current Unix time in milliseconds.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class TimeService : IDisposable
{
    private readonly HttpListener listener = new HttpListener();

    /// <summary>The address to put in Timer's setting.</summary>
    public string Url { get; }

    public TimeService()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Url);
        listener.Start();
        Task.Run(Serve);
    }

    private async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            byte[] body = Encoding.UTF8.GetBytes("0=" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        listener.Close();
    }
}
