/*
 * Declares the callback signatures that connect publishers and listeners across the app. They
 * cover AIS link status, route waypoint, open and remove notices, simulated position changes,
 * place selection, region download and removal, and received VDM and VDO messages.
 */
namespace Teldanor.Mobile.AIS {
    public delegate void TCIPCommStatusHandler(object sender, TCIPCommStatusEventArgs args);
}
namespace Teldanor.Mobile.Route {
    /// <summary>
    /// These route handlers pass only the sender, so listeners must read any state from it.
    /// </summary>
    public delegate void RouteOnSelectNextWpHandler(object sender);
    public delegate void RouteOpenHandler(object sender);
    public delegate void RouteRemoveHandler(object sender);
}
namespace Teldanor.Mobile.Simulation {
    public delegate void PosChangedEventHandler(object sender, System.EventArgs e);
}
namespace Teldanor.MobileNav {
    public delegate void PlaceSelectedHandler(object sender);
}
namespace Teldanor.MobileNav.PurchaseRegionApp {
    public delegate void OnDownloadCompleted();
    /// <summary>
    /// The percentage arrives as an int, so progress is reported in whole steps.
    /// </summary>
    public delegate void OnDownloadProgressChanged(int percentage);
    public delegate void OnRemoveRegionCompleted();
    public delegate void OnRemoveRegionFailed();
}
namespace Teldanor.MobileNav.Service {
    public delegate void VDMReceivedEventHandler(object sender);
    public delegate void VDOReceivedEventHandler(object sender);
}
