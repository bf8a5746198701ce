/*
 * Holds the route being sailed as an ordered WayPointList and keeps navigation values for the
 * selected waypoint, while DbRoute stores and loads named routes. Saving, clearing, opening and
 * deleting all go through AlertDialogs. Their button callbacks do the work later, so these methods
 * return before the user has chosen. Opening a route rebuilds the list from stored points and
 * gives each point its list index as Id; CalculateWayPointValues and SelectNextWayPoint index the
 * list by that Id, so Id and position must stay equal. CalculateWayPointValues takes each new fix,
 * updates the selected waypoint, and moves on to the next one once the vessel is inside
 * WheelOverPoint and the distance starts to grow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Teldanor.MobileNav;
using System.Diagnostics;

namespace Teldanor.Mobile.Route
{
    public class RoutePlan
    {

        /// <summary>
        /// The index of each point equals its Id for routes loaded through OpenRoute; navigation
        /// code depends on that.
        /// </summary>
        public List<WayPoint> WayPointList = new List<WayPoint>();

        public event RouteRemoveHandler RouteRemove;
              
        /// <summary>
        /// Holds the closest distance seen so far while inside the wheel-over radius; outside it,
        /// the value is reset to infinity.
        /// </summary>
        public double LastDistanceToWayPoint;

        public event RouteOpenHandler RouteOpen;

        public event RouteOnSelectNextWpHandler RouteOnSelectNextWp;

        /// <summary>
        /// Radius in kilometres, the unit of the computed distances, inside which the switch to the
        /// next waypoint can happen.
        /// </summary>
        public double WheelOverPoint = 1;


        /// <summary>
        /// Route names for the open and delete dialogs, in the same order as the list rows, so a
        /// row position indexes this list.
        /// </summary>
        private List<string> _lstDataItem = new List<string>();

        private ListView listViewRoutes;

        /// <summary>
        /// The activity given at construction; the delete confirmation dialog is built on it.
        /// </summary>
        private Activity main;

        public WayPoint SelectedWayPoint { get; set; }

        public string DbFolder { get; set; }

        /// <summary>
        /// Name of the route picked in a dialog; an empty string means nothing was picked, and the
        /// OK handlers check for it.
        /// </summary>
        public string SelectedRoute { get; set; }

        public DbRoute DbRoutes;

        public WayPoint FirstWaypoint
        {
            get
            {
               
                if (WayPointList.Count > 0)
                {
                   return WayPointList[0];
                }
                return null;
                  
            }
        }

        public RoutePlan(string folder, Activity activity)
        {
            main = activity;
            DbFolder = folder;
            DbRoutes = new DbRoute(folder);
            // Tables are created here, so later saves and loads can assume they exist.
            DbRoutes.CreateTables();
        }

        public void SaveRoute(Activity obj)
        {
            // An empty route shows no dialog; Yes leads on to the name prompt.
            if(WayPointList.Count>0)
            {
                AlertDialog.Builder alertDiag = new AlertDialog.Builder(obj, AlertDialog.ThemeTraditional);
                alertDiag.SetIcon(Android.Resource.Drawable.IcDialogInfo);
                alertDiag.SetTitle(Resource.String.Route);
                alertDiag.SetMessage(Resource.String.Wanttosaveroute);
                alertDiag.SetPositiveButton(Resource.String.Yes, (e, p) =>
                {
                    AskHeaderName(obj);
                });
                alertDiag.SetNegativeButton(Resource.String.No, (e, p) =>
                {
                    return;
                });
                alertDiag.Show();
            }
        }

        private void AskHeaderName(Activity obj)
        {
            AlertDialog.Builder alertDiag = new AlertDialog.Builder(obj, AlertDialog.ThemeTraditional);
            alertDiag.SetIcon(Android.Resource.Drawable.IcDialogInfo);
            alertDiag.SetTitle(Resource.String.Route);
            alertDiag.SetMessage(Resource.String.Routenamemessage);

            EditText textName = new EditText(obj);
            alertDiag.SetView(textName);
            alertDiag.SetPositiveButton(Resource.String.OK, (e, p) =>
            {
                // An empty name opens the prompt again, so the user is asked until a name is
                // entered or Cancel is pressed.
                if(textName.Text!="")
                {
                    SaveRouteToDb(textName.Text);
                }
                else
                {
                    AskHeaderName(obj);
                }
            });
            alertDiag.SetNegativeButton(Resource.String.Cancel, (e, p) =>
            {
                return;
            });
            alertDiag.Show(); 
        }

        private void SaveRouteToDb(string name)
        {
            routeHeader rh = new routeHeader();
            
      
            // Id 0 leaves the key to the database's auto-increment. The value SaveHeaderObject
            // returns becomes each detail's HeaderId, which links the points to the header.
            rh.Id = 0;
            rh.Datum = DateTime.Now;
            rh.Name = name;
            int id = DbRoutes.SaveHeaderObject(rh);
            // Only latitude and longitude are stored; Id, bearing and selection are rebuilt when
            // the route is opened.
            foreach (WayPoint wp in WayPointList)
            {
                routeDetail rd = new routeDetail();
                rd.HeaderId = id;
                rd.Lat = wp.Lat;
                rd.Lon = wp.Lon;
                DbRoutes.SaveDetailObject(rd);
            }
        }

        internal bool RemoveLastRoutePoint()
        {
            bool retVal = false;
            // Returns false on an empty list. Otherwise the new last point becomes selected, or
            // nothing is selected when the list is now empty.
            if (WayPointList.Count > 0)
            {
                retVal = true;
                WayPointList.RemoveAt(WayPointList.Count - 1);
                if (WayPointList.Count > 0)
                {
                    SelectedWayPoint = WayPointList[WayPointList.Count - 1];
                }
                else
                {
                    SelectedWayPoint = null;
                }
            }
            return retVal;
        }

        internal void ClearRoute(Activity obj)
        {
            if (WayPointList.Count > 0)
            {
                AlertDialog.Builder alertDiag = new AlertDialog.Builder(obj, AlertDialog.ThemeTraditional);
                alertDiag.SetIcon(Android.Resource.Drawable.IcDialogInfo);
                alertDiag.SetTitle(Resource.String.Route);
                alertDiag.SetMessage(Resource.String.Wanttoclearroute);
                alertDiag.SetPositiveButton(Resource.String.OK, (e, p) =>
                {
                    // RouteRemove is raised before the list is cleared, so handlers still see the
                    // old points.
                    if (RouteRemove != null)
                    {
                        RouteRemove(this);
                    }
                    WayPointList.Clear();
                    SelectedWayPoint = null;
                });
                alertDiag.SetNegativeButton(Resource.String.Cancel, (e, p) =>
                {
                    return;
                });
                alertDiag.Show();
            }
        }

        private void LoadRoutes()
        {
            _lstDataItem.Clear();
            // Names are listed in the order GetHeaderObjects returns the headers.
            foreach (routeHeader rh in DbRoutes.GetHeaderObjects())
            {
                _lstDataItem.Add(rh.Name);
            }
        }

        internal void OpenRoute(Activity obj)
        {
            LoadRoutes();
            // Clearing the pick first keeps a name chosen in an earlier dialog from being used
            // again.
            SelectedRoute = "";
            
            AlertDialog alert = new AlertDialog.Builder(obj, AlertDialog.ThemeTraditional).Create();
            alert.SetTitle(Resource.String.Load);

            alert.SetIcon(Android.Resource.Drawable.IcDialogInfo);

            listViewRoutes = new ListView(obj);
            listViewRoutes.Adapter = new AlertListViewAdapter(obj, _lstDataItem);
            listViewRoutes.ChoiceMode = ChoiceMode.Single;
            listViewRoutes.ItemClick += listViewRouteItemClick;
            alert.SetView(listViewRoutes);

            string okString = obj.Resources.GetString(Resource.String.OK);

            string closeString = obj.Resources.GetString(Resource.String.Cancel);

            // Both buttons share one handler, which checks which button was pressed.
            alert.SetButton(okString, ListViewRouteOpenClosed);
            alert.SetButton2(closeString, ListViewRouteOpenClosed);
            // The dialog is shown only when there is at least one stored route.
            if (_lstDataItem.Count > 0)
            {
                alert.Show();
            }
        }

        private void listViewRouteItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            SelectedRoute = this._lstDataItem[e.Position];
        }

        private void ListViewRouteOpenClosed(object sender, DialogClickEventArgs e)
        {
            // OK with no row picked does nothing, and so does Cancel.
            if (e.Which == (int)DialogButtonType.Positive && SelectedRoute != "")
            {
                // Here the list is cleared before RouteRemove, so handlers see an empty list.
                WayPointList.Clear();
                if (RouteRemove != null)
                {
                    RouteRemove(this);
                }
                 
                routeHeader rh = DbRoutes.GetHeaderObject(SelectedRoute);
                if(rh!=null)
                {
                    PositionHandler pos = new PositionHandler();
                    double bearing = 0;
                    // Reset to a large value, so the first fix inside the wheel-over radius only
                    // records its distance and cannot trigger a switch.
                    LastDistanceToWayPoint = 9999;
                    foreach (routeDetail rd in DbRoutes.GetDetailObjects(rh.Id))
                    {
                       
                        // Each point gets the rhumb bearing from the point before it, and the
                        // first point keeps 0. For stored points A, B and C, the Ids become 0, 1
                        // and 2 and the bearings 0, A→B and B→C.
                        if (WayPointList.Count > 0)
                        {
                            WayPoint lastWps = WayPointList[WayPointList.Count - 1];
                            bearing = pos.CalculateRhumbBearing(new Position(lastWps.Lat, lastWps.Lon),new Position( rd.Lat, rd.Lon));
                        }
                        WayPointList.Add(new WayPoint(rd.Lat, rd.Lon, WayPointList.Count, bearing, false));
                    }
                    if(WayPointList.Count>0)
                    {
                        // The first point is selected, and RouteOpen is raised only when the route
                        // has points.
                        WayPointList[0].Selected = true;
                        SelectedWayPoint = WayPointList[0];
                        if (RouteOpen != null)
                        {
                            RouteOpen(this);
                        }
                    }
                }
                
            }
        }

        /// <summary>
        /// Works like OpenRoute, but its OK button leads to a delete confirmation.
        /// </summary>
        internal void DeleteRoute(Activity obj)
        {
            LoadRoutes();
            SelectedRoute = "";

            AlertDialog alert = new AlertDialog.Builder(obj, AlertDialog.ThemeTraditional).Create();
            alert.SetTitle(Resource.String.Delete);

            alert.SetIcon(Android.Resource.Drawable.IcDialogInfo);

            listViewRoutes = new ListView(obj);
            listViewRoutes.Adapter = new AlertListViewAdapter(obj, _lstDataItem);
            listViewRoutes.ChoiceMode = ChoiceMode.Single;
            listViewRoutes.ItemClick += listViewRouteItemClick;
            alert.SetView(listViewRoutes);

            string okString = obj.GetString(Resource.String.OK);
            string closeString = obj.GetString(Resource.String.Cancel);

            alert.SetButton(okString, ListViewRouteDeleteClosed);
            alert.SetButton2(closeString, ListViewRouteDeleteClosed);
            if (_lstDataItem.Count > 0)
            {
                alert.Show();
            }
        }

        private void ListViewRouteDeleteClosed(object sender, DialogClickEventArgs e)
        {
            if (e.Which == (int)DialogButtonType.Positive && SelectedRoute != "")
            {
                // The confirmation is built on the activity given to the constructor, not on the
                // one passed to DeleteRoute.
                AlertDialog.Builder alertDiag = new AlertDialog.Builder(main, AlertDialog.ThemeTraditional);
                alertDiag.SetIcon(Android.Resource.Drawable.IcDialogInfo);
                alertDiag.SetTitle(Resource.String.Route);
                alertDiag.SetMessage(Resource.String.Delete);
                alertDiag.SetPositiveButton(Resource.String.Yes, (x, p) =>
                {

                    routeHeader rh = DbRoutes.GetHeaderObject(SelectedRoute);
                    if (rh != null)
                    {
                      // The header and all its details are removed by the header's id.
                      DbRoutes.DeleteHeaderObject(rh);
                      DbRoutes.DeleteDetailObjects(rh.Id);
                    }
                 
                });
                alertDiag.SetNegativeButton(Resource.String.No, (e2, p) =>
                {
                    return;
                });
                alertDiag.Show();
            }
        }

        public void CalculateWayPointValues(double currLat, double currLon, double currCOG, double currSOG)
        {
            // Does nothing when no waypoint is selected, which is also the case after the last
            // waypoint has been passed.
            if (SelectedWayPoint != null)
            {
                Position myPos = new Position(currLat, currLon);
                // The selected waypoint is looked up again by its Id as the list index.
                Position wpPos = new Position(WayPointList[SelectedWayPoint.Id].Lat, WayPointList[SelectedWayPoint.Id].Lon);

                PositionHandler posHandler = new PositionHandler();

                double _distanceToNextPoint = posHandler.CalculateDistance(myPos, wpPos, DistanceType.Kilometers);

                double _degToNextPoint = posHandler.CalculateBearing(myPos, wpPos);
    

                try
                {
                    // Treats currSOG as distance per hour in kilometres: 12 km at 6 gives 2 hours,
                    // and the time of day of TimeToNextWP reads 02:00. At a SOG of 0 the hours
                    // become infinite or NaN and the DateTime calls can throw; the catch logs this
                    // and the later values are still set.
                    double passedHours = _distanceToNextPoint / currSOG;

                    SelectedWayPoint.ETA = DateTime.Now.AddHours(passedHours);
                    // Stores the time to go as a date built from a day fraction.
                    SelectedWayPoint.TimeToNextWP = DateTime.FromOADate(passedHours / 24);
                }
                catch (Exception ex)
                {
                    string tekst = ex.Message + ": CalculateWayPointValues";
                    Android.Util.Log.Info("ETA CALC: ",tekst);
                }

                SelectedWayPoint.DistanceToNextPoint = _distanceToNextPoint;

                SelectedWayPoint.DegreesToNextPoint = _degToNextPoint;

                double totDist = 0;

                // Sums every leg of the whole route, whatever the progress: legs of 5 km and 7 km
                // give 12.
                for(int i =0;i< WayPointList.Count-1;i++)
                {
                    myPos = new Position(WayPointList[i].Lat, WayPointList[i].Lon);
                    wpPos = new Position(WayPointList[(i + 1)].Lat, WayPointList[(i + 1)].Lon);
                    totDist += posHandler.CalculateDistance(myPos, wpPos, DistanceType.Kilometers);
                }

                SelectedWayPoint.TotalDistance = totDist;

                if (currSOG > 0)
                {
                    // Gives hours for the whole route at the current speed; it is 0 when the speed
                    // is 0 or negative.
                    SelectedWayPoint.TotalTime = SelectedWayPoint.TotalDistance / currSOG;
                }
                else
                {
                    SelectedWayPoint.TotalTime = 0;
                }
                

                // Cross-track offset is the distance times the sine of the course minus the
                // bearing. For 2 km, COG 100 and bearing 90, that is 2 × sin 10° ≈ 0.35 km,
                // positive when the course lies clockwise of the bearing.
                SelectedWayPoint.OffTrackDistance = _distanceToNextPoint * Math.Sin((currCOG - _degToNextPoint) * (Math.PI / 180));

                // Inside the radius the closest distance is tracked, and the first fix that is
                // farther away switches waypoints. With a radius of 1 and fixes of 0.8, 0.5 and
                // 0.6, the third fix switches.
                if (_distanceToNextPoint < WheelOverPoint)
                {
                    if (_distanceToNextPoint > LastDistanceToWayPoint)
                    {                        
                        SelectNextWayPoint();
                        LastDistanceToWayPoint = Double.PositiveInfinity;
                    }
                    else
                    {
                        LastDistanceToWayPoint = _distanceToNextPoint;

                    }

                }
                else
                {
                    LastDistanceToWayPoint = Double.PositiveInfinity;
                }

            }
        }

        private void SelectNextWayPoint()
        {
            try
            {
                // At the last waypoint the selection becomes null, which stops
                // CalculateWayPointValues from doing anything more.
                if (SelectedWayPoint.Id < WayPointList.Count - 1)
                {
                    SelectedWayPoint = WayPointList[SelectedWayPoint.Id+1];
                    WayPointList[SelectedWayPoint.Id].Selected = true; 
                    SelectedWayPoint.Selected = true;                   
                    // Every other point is unselected by Id, and then listeners are told a new
                    // waypoint is active.
                    ClearSelectedWayPoints(SelectedWayPoint);
                    if (RouteOnSelectNextWp != null)
                    {
                        RouteOnSelectNextWp(this);
                    }
                }
                else
                {
                    SelectedWayPoint = null;
                }
            }
            catch (Exception ex)
            {
                string tekst = ex.Message + ": SelectNextWayPoint:"+SelectedWayPoint.Id.ToString()+"/"+ WayPointList.Count.ToString();
                Android.Util.Log.Info("Next WP: ", tekst);
            }
        }

        public void ClearSelectedWayPoints(WayPoint selected)
        {
            for (int i = 0; i < WayPointList.Count; i++)
            {
                if (selected.Id != WayPointList[i].Id)
                {
                    WayPointList[i].Selected = false;
                }
            }
        }
    }

    /// <summary>
    /// One stored route point, linked to its routeHeader through HeaderId.
    /// </summary>
    public class routeDetail
    {
        private int headerId;

        private double lat;

        private double lon;
        [SQLite.PrimaryKeyAttribute, SQLite.AutoIncrementAttribute]
        public int Id { get; set; }

        public int HeaderId
        {
            get { return headerId; }
            set { headerId = value; }
        }

        public double Lat
        {
            get { return lat; }
            set { lat = value; }
        }

        public double Lon
        {
            get { return lon; }
            set { lon = value; }
        }
    }

      /// <summary>
      /// One stored route: its name and the time it was saved; its Id is the HeaderId of its
      /// points.
      /// </summary>
      public class routeHeader
      {
          [SQLite.PrimaryKeyAttribute, SQLite.AutoIncrementAttribute]
          public int Id { get; set; }

          public DateTime Datum { get; set; }

          public string Name { get; set; }
      }

      /// <summary>
      /// Degrees is the bearing from the previous point, set when a route is opened. The distance,
      /// time and off-track values are filled in by CalculateWayPointValues, with distances in
      /// kilometres and TotalTime in hours.
      /// </summary>
      public class WayPoint
      {
          private int id;
          public int Id
          {
              get { return id; }
              set { id = value; }
          }

          private double lat;
          public double Lat
          {
              get { return lat; }
              set { lat = value; }
          }

          private double lon;
          public double Lon
          {
              get { return lon; }
              set { lon = value; }
          }

          private double degrees;
          public double Degrees
          {
              get { return degrees; }
              set { degrees = value; }
          }

          private double degreesToNextPoint;
          public double DegreesToNextPoint
          {
              get { return degreesToNextPoint; }
              set { degreesToNextPoint = value; }
          }

          private double distanceToNextPoint;
          public double DistanceToNextPoint
          {
              get { return distanceToNextPoint; }
              set { distanceToNextPoint = value; }
          }

          private DateTime eta;
          public DateTime ETA
          {
              get { return eta; }
              set { eta = value; }
          }

          private double totalDistance;
          public double TotalDistance
          {
              get { return totalDistance; }
              set { totalDistance = value; }
          }

          private double totalTime;
          public double TotalTime
          {
              get { return totalTime; }
              set { totalTime = value; }
          }

          private double offTrackDistance;
          public double OffTrackDistance
          {
              get { return offTrackDistance; }
              set { offTrackDistance = value; }
          }

          private DateTime timeToNextWP;
          public DateTime TimeToNextWP
          {
              get { return timeToNextWP; }
              set { timeToNextWP = value; }
          }

          private bool selected;
          public bool Selected
          {
              get { return selected; }
              set { selected = value;}
          }

          public WayPoint(double lat, double lon,int id, double degrees, bool selected)
          {
              this.lat = lat;
              this.lon = lon;
              this.id = id;
              this.selected = selected;
              this.degrees = degrees;           
          }

      }
}
