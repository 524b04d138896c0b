using Serilog;

namespace SailPlayPlugin
{
    /// <summary>
    /// The loyalty context of the register the plugin runs on.
    /// </summary>
    public static class PluginContext
    {
        /// <summary>
        /// Reads the host terminal and restaurant from the register; a failure propagates to the
        /// caller.
        /// </summary>
        public static void Initialize()
        {
            var terminal = Resto.Front.Api.PluginContext.Operations.GetHostTerminal();
            var restaurant = Resto.Front.Api.PluginContext.Operations.GetHostRestaurant();
            Log.Information("SailPlay serves terminal {TerminalName:l} of restaurant {RestaurantName:l} ({DepartmentCode:l})",
                terminal.Name, restaurant.Name, restaurant.DepartmentCode);
        }
    }
}
