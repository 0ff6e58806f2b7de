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

    public static Task RunAsServiceAsync(this IHostBuilder ihost_builder_ni, CancellationToken cancell_ation_token_ni = default(CancellationToken))
    {
        return ihost_builder_ni.UseServiceBaseLifetime().Build().RunAsync(cancell_ation_token_ni);
    }

}
