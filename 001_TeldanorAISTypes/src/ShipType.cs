namespace Teldanor.AIS.Types
{
    /// <summary>Retrieves and translates the imo ship types</summary>
    public class ShipType
    {
        /// <summary>
        /// This holds one ship type's code under both the IMO and ERI numbering, with display
        /// texts.
        /// </summary>
        public int IMOCode { get; set; }
        public int ERICode { get; set; }
 
        public string IMOTextCategory { get; set; }
        public string IMOTextType { get; set; }
 
        public string ERIText { get; set; }
    }
}
