/*
 * Read-only view of a City. Getters pass through to the wrapped model and every setter throws
 * NotSupportedException, leaving writes to the editable subclass that overrides them. The wrapped
 * model can be swapped through the internal City property, which the refreshing subclass uses
 * after a reload.
 */
using System;

using GeographicRepresentation.Lib.Model;
using GeographicRepresentation.Interfaces;

namespace GeographicRepresentation.Lib.ViewModel
{
    public class CityViewModel : ICityViewModel
    {
        private City m_City;
        /// <summary>
        /// Every read goes through this field, so replacing it changes what every property returns
        /// without rebuilding the view.
        /// </summary>
        internal City City
        {
            get { return m_City; }
            set { m_City = value; }
        }

        public CityViewModel(City city)
        {
            m_City = city;
        }

        public Guid Id
        {
            get { return m_City.Id; }
        }

        public virtual string CityName
        {
            get { return m_City.Name; }
            set { throw new NotSupportedException(); }
        }

        public virtual int Population
        {
            get { return m_City.Population; }
            set { throw new NotSupportedException(); }
        }

        public virtual short TimeZone
        {
            get { return m_City.TimeZone; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Returns the current time at the city: UTC plus TimeZone hours, since TimeZone is the
        /// city's UTC offset. Example: 10:00 UTC with TimeZone 3 gives 13:00.
        /// </summary>
        public DateTime GetCurrentTime()
        {
            DateTime currentTime = DateTime.UtcNow;
            currentTime = currentTime.AddHours(m_City.TimeZone);

            return currentTime;
        }
    }
}
