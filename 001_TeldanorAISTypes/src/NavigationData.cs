namespace Teldanor.AIS.Types
{
    /// <summary>True Heading</summary>
    public class TrueHeading
    {
        /// <summary>Minimum value.</summary>
        public short Min { get { return 0; } }
        /// <summary>Maximum value.</summary>
        public short Max { get { return 359; } }
        /// <summary>Not available value.</summary>
        public short NotAvailable { get { return 511; } }
        /// <summary>True Heading in degrees.</summary>
        public short Value { get; set; }
    }

    /// <summary>Course over Ground</summary>
    public class CourseOverGround
    {
        /// <summary>Minimum value.</summary>
        public short Min { get { return 0; } }
        /// <summary>Maximum value.</summary>
        public short Max { get { return 3599; } }
        /// <summary>Not available value.</summary>
        public short NotAvailable { get { return 3600; } }
        /// <summary>Course over Ground in tenths of degrees.</summary>
        public short Value { get; set; }
    }

    /// <summary>Speed over Ground</summary>
    public class SpeedOverGround
    {
        /// <summary>Minimum value.</summary>
        public short Min { get { return 0; } }
        /// <summary>Maximum value.</summary>
        public short Max { get { return 1022; } }
        /// <summary>Not available value.</summary>
        public short NotAvailable { get { return 1023; } }
        /// <summary>Speed over Ground in tenths of knots.</summary>
        public short Value { get; set; }
    }

    /// <summary>Rate of Turn AIS</summary>
    public class RateOfTurn
    {
        /// <summary>Not available value.</summary>
        public short NotAvailable { get { return -128; } }
        /// <summary>ExtremeLeft</summary>
        public short ExtremeLeft { get { return -127; } }
        /// <summary>ExtremeRight</summary>
        public short ExtremeRight { get { return 127; } }
        /// <summary>MaxLeft</summary>
        public short MaxLeft { get { return -126; } }
        /// <summary>MaxRight</summary>
        public short MaxRight { get { return 126; } }
        /// <summary>Rate of Turn in degrees per minute.</summary>
        public short Value { get; set; }
    }
}
