/*
 * Replays a recorded track as simulated GPS fixes. LoadData appends one Positie for each Position
 * element of an XML document. StartSim starts a System.Timers.Timer, and each tick publishes the
 * next item as CurrPos and raises PosChanged. When the pointer passes the end, the simulation
 * stops itself. The pointer can be moved by step or by percentage at any time, and a new Interval
 * applies from the next StartSim.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.IO;
using System.Globalization;
using System.Xml.Linq;
using Teldanor.Mobile.Common;

namespace Teldanor.Mobile.Simulation
{
    public class GPSSim
    {
        /// <summary>
        /// Follows whether the timer is enabled; StartSim and StopSim set it.
        /// </summary>
        private bool status ;

        

        Timer _timer;

        /// <summary>
        /// Index of the next item to publish, not of the current one.
        /// </summary>
        private int currPointer;

        public List<Positie> posItems = new List<Positie>();

        /// <summary>
        /// Timer period in milliseconds.
        /// </summary>
        private int interval = 2000;

        private bool _simActive;

        private Positie currPos;

        public event PosChangedEventHandler PosChanged;
        /// <summary>
        /// With System.Timers.Timer this runs on a thread-pool thread, so PosChanged handlers are
        /// not on the UI thread.
        /// </summary>
        protected virtual void OnPosChanged(EventArgs e)
        {
            if (PosChanged != null)
            {
                PosChanged(this, e);
            }
        }

        public bool SimActive 
        {
            get { return _simActive; }
            set { _simActive = value; }
        }

        public Positie CurrPos
        {
            get { return currPos; }

        }

        public bool Status
        {
            get { return status; }
        }

        public GPSSim()
        {
            _timer = new Timer();
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
        }

        public int Interval
        {
            get { return interval;}
            set { interval = value;}
        }

        public int SimStepPostion
        {
            get { return currPointer; }
        }

        public double SimPercentage
        {
            // The integer division happens before conversion, so pointer 3 of 8 items gives 300 /
            // 8 = 37. An empty list throws DivideByZeroException.
            get { return currPointer*100/posItems.Count; }
        }

        public void StartSim()
        {
            status = true;
            _timer.Interval = interval;
            _timer.Enabled = status;
        }

        public void MovePointerToStep(int step)
        {
            // There is no bounds check; a step at or past the end makes the next tick stop the
            // simulation.
            currPointer = step;
        }

        public void MovePointerToPercent(int percent)
        {
            // 50 percent of 7 items gives pointer 3; 100 percent gives Count, so the next tick
            // stops the simulation.
            currPointer = posItems.Count * percent / 100;
        }


        /// <summary>
        /// A tick past the last item stops the simulation.
        /// </summary>
        void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (currPointer >= posItems.Count)
            {
                StopSim();
                return;
            }
            // The item is published before the pointer moves on, so after the first tick CurrPos
            // is item 0 and the pointer is 1.
            currPos = posItems[currPointer];
            currPointer++;
            OnPosChanged(EventArgs.Empty);
        }

        public void StopSim()
        {
            status = false;
            _timer.Enabled = status;
        }

        public void LoadData(StreamReader data)
        {

            XDocument trackDoc = XDocument.Load(data);

            // Position is compared as a full XName, so only elements without a namespace match,
            // while their children are matched by local name alone.
            var items = from pos in trackDoc.Descendants()
                        where pos.Name == "Position"
                        select pos;

            // Items are appended to what is already loaded, not put in its place.
            foreach (var item in items.ToList())
            {
                Positie p = new Positie();

                foreach (var subitem in item.Elements())
                {
                    string type = subitem.Name.LocalName;

                    // Unknown child elements are skipped, and missing ones leave their value at 0.
                    // Parsing uses the invariant culture, so the decimal separator must be a dot.
                    // Bad text throws and ends loading, and items added before that stay in the
                    // list.
                    switch (type)
                    {
                        case "Latitude":
                            p.Lat = double.Parse(subitem.Value, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "Longitude":
                            p.Lon = double.Parse(subitem.Value, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "CourseOverGround":
                            p.Cog = double.Parse(subitem.Value, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "SpeedOverGround":
                            p.Sog = double.Parse(subitem.Value, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "Heading":
                            p.Heading = double.Parse(subitem.Value, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "RateOfTurn":
                            p.Rot = double.Parse(subitem.Value, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                    }
                }
                posItems.Add(p);
            }
        }
    }
}
