using System;

namespace Teldanor.AIS.Types
{
    /// <summary>Persons on board data class.</summary>
    public class PersonsOnBoard : IEquatable<PersonsOnBoard>, ICloneable
    {

        /// <summary>
        /// The counts are not range-checked, so negative values are kept as given.
        /// </summary>
        public int Crew { get; set; }
        public int Staff { get; set; }
        public int Passengers { get; set; }

        /// <summary>
        /// Inits the persons on board with no persons.
        /// </summary>
        public PersonsOnBoard()
        {
            Crew = 0;
            Staff = 0;
            Passengers = 0;
        }

        /// <summary>
        /// Inits the persons on board with the given numbers.
        /// </summary>
        /// <param name="crew">Number of Crew on board.</param>
        /// <param name="staff">Number of Staff on board.</param>
        /// <param name="passengers">Number of Passengers on board.</param>
        public PersonsOnBoard(int crew, int staff, int passengers)
        {
            Crew = crew;
            Staff = staff;
            Passengers = passengers;
        }

        /// <summary>
        /// Gets the total amount of persons on board.
        /// </summary>
        public int Total
        {
            get
            {
                // The sum is unchecked by default, so very large counts would silently wrap around
                // instead of throwing.
                return Crew + Staff + Passengers;
            }
        }


        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">The object to compare to</param>
        public bool Equals(PersonsOnBoard other)
        {
            // The other object must not be null, or this throws. Only the three counts are
            // compared, and Total follows from them.
            if ((other.Crew == Crew) &&
                (other.Staff == Staff) &&
                (other.Passengers == Passengers))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Clone the object
        /// </summary>
        public Object Clone()
        {
            // The copy holds only value-type counts, so it is fully independent of the source.
            return new PersonsOnBoard()
            {
                Crew = Crew,
                Passengers = Passengers,
                Staff = Staff,
            };
        }
    }


}
