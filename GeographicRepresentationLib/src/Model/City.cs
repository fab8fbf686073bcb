/*
 * Plain model of a city, serialized to XML as part of a country's Cities list. The parameterless
 * constructor assigns a new random id, which XmlSerializer overwrites with the stored one when it
 * reads a file. The copy constructor keeps the same id and copies the three values; it serves as
 * the snapshot an edit view model restores on Cancel.
 */
using System;

namespace GeographicRepresentation.Lib.Model
{
    public class City
    {
        private Guid m_Id;
        private string m_strName;
        private int m_nPopulation;
        private short m_nTimeZone;
        public Guid Id
        {
            get
            {
                return m_Id;
            }
            set
            {
                m_Id = value;
            }
        }
        public string Name 
        {
            get
            {
                return m_strName;
            }
            set
            {
                m_strName = value;
            }
        }
        public int Population 
        {
            get
            {
                return m_nPopulation;
            }
            set
            {
                m_nPopulation = value;
            }
        }
        public short TimeZone
        {
            get
            {
                return m_nTimeZone;
            }
            set
            {
                m_nTimeZone = value;
            }
        }

        public City()
        {
            m_Id = Guid.NewGuid();
        }

        public City(City city)
        {
            m_Id = city.Id;
            m_strName = city.Name;
            m_nPopulation = city.Population;
            m_nTimeZone = city.TimeZone;
        }
    }
}
