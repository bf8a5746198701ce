/*
 * Declares the delegate signatures that dialogs raise: parameterless ones for plain confirmations
 * and the shop and go-to-position presses, and ones carrying argument objects for date-time picks,
 * chart picks, AIS voyage settings and app settings.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Teldanor.Mobile.AIS;
using Teldanor;
using Android.Provider;
using Android.Database;
using Android.Net;

namespace Teldanor.Mobile
{
	#region Events
	public delegate void TeldanorShopPressedNoChartsHandler(object sender);
	public delegate void GoToPositionPressedNoChartsHandler(object sender);
	public delegate void DialogEventHandler(object sender, DialogEventArgs args);
	/// <summary>
	/// It has the same signature as DialogAisVoyagesSettingsHandler, but C# does not let an
	/// instance of one delegate type be assigned to the other.
	/// </summary>
	public delegate void DialogLoadAisVoyagesSettingsHandler(object sender, DialogAisVoyageArgs args);
	public delegate void DialogAisVoyagesSettingsHandler(object sender, DialogAisVoyageArgs args);
	public delegate void DialogAppSettingsHandler(object sender, DialogAppSettingsArgs args);
	public delegate void OkDateTimePickerPressed(object sender, DialogDateTimePickerArgs args);
	public delegate void OkPressed(object sender);
	public delegate void OkPressedPickChartHandler(object sender, DialogPickChartArgs args);
	#endregion
}
