namespace MordheimLedgerApp.Extensions;

/// <summary>A Shell route whose page comes from the app's services.</summary>
public class ServiceRoute<TPage> : RouteFactory where TPage : Element
{
    /// <summary>Registers the route (again, when the app is built again in the same process).</summary>
    public static void Register(string route)
    {
        Routing.UnRegisterRoute(route);
        Routing.RegisterRoute(route, new ServiceRoute<TPage>());
    }

    public override Element GetOrCreate() => App.Services.GetRequiredService<TPage>();

    public override Element GetOrCreate(IServiceProvider services) => GetOrCreate();
}
