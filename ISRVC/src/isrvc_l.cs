// The service lifetime of ISRVC: the host waits for ServiceBase.OnStart (Windows' service manager or mono-service calls it),
// and OnStop (service manager, or SIGTERM / kill to mono-service) stops the host.
public partial class isrvc_l : System.ServiceProcess.ServiceBase, IHostLifetime
{
    private readonly TaskCompletionSource<object> start_n = new TaskCompletionSource<object>();
    private readonly IHostApplicationLifetime life_n;

    public isrvc_l(IHostApplicationLifetime life_ni)
    {
        life_n = life_ni;
        ServiceName = new ii_z_l("ISRVC").service_name_s;
    }

    public Task WaitForStartAsync(CancellationToken cancel_ni)
    {
        cancel_ni.Register(() => start_n.TrySetCanceled());
        life_n.ApplicationStopping.Register(Stop);
        new Thread(run_v).Start();     // ServiceBase.Run blocks until the service stops
        return start_n.Task;
    }

    private void run_v()
    {
        try
        {
            Run(this);
            start_n.TrySetException(new InvalidOperationException("stopped without starting"));
        }
        catch (Exception e)
        {
            start_n.TrySetException(e);
        }
    }

    public Task StopAsync(CancellationToken cancel_ni)
    {
        Stop();
        return Task.CompletedTask;
    }

    protected override void OnStart(string[] arg_sxi)
    {
        start_n.TrySetResult(null);
        base.OnStart(arg_sxi);
    }

    protected override void OnStop()
    {
        life_n.StopApplication();
        base.OnStop();
    }
}
