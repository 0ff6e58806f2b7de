using ISRVC;

public static class ServiceBaseLifetimeHostExtensions
{

    public static IHostBuilder UseServiceBaseLifetime(this IHostBuilder ihost_builder_ni)
    {
        return ihost_builder_ni.ConfigureServices((HostBuilderContext hostContext, IServiceCollection services) =>
        {
            services.AddSingleton<IHostLifetime, isrvc_l>();
        });
    }

    public static Task RunAsServiceAsync(this IHostBuilder ihost_builder_ni, CancellationToken cancellation_token_ni = default(CancellationToken))
    {
        return ihost_builder_ni.UseServiceBaseLifetime().Build().RunAsync(cancellation_token_ni);
    }

}

public partial class isrvc_l
{
    // a service when the service manager (not interactive) or mono-service (it sets ServiceBase.RunService) runs it
    public static bool service_b()
    {
        var run_n = typeof(System.ServiceProcess.ServiceBase).GetField("RunService", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
        return (null != run_n) ? (null != run_n.GetValue(null)) : !Environment.UserInteractive;
    }

    public static IHostBuilder host_builder_n(string[] arg_sxi)
    {
        return Host.CreateDefaultBuilder(arg_sxi)
                   .ConfigureServices((HostBuilderContext hostContext, IServiceCollection services) =>
                   {
                       services.AddHostedService<Worker>();
                   });
    }

    public static async Task Main(string[] arg_sxi)
    {
        if (service_b())
        {
            await host_builder_n(arg_sxi).RunAsServiceAsync();
        }
        else
        {
            await host_builder_n(arg_sxi).RunConsoleAsync();
        }
    }
}
