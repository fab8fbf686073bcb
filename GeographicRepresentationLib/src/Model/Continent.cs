/*
 * Model of a continent and root of the stored tree: the data file is a list of these, each holding
 * its countries and, through them, their cities. NumberOfCountries is stored on its own and is not
 * computed from Countries.Count.
 */
using System;
using System.Collections.Generic;

namespace GeographicRepresentation.Lib.Model
{
    public class Continent
    {
        private Guid m_Id;
        private string m_strName;
        private int m_nNumberOfCountries;
        private string m_strBestCityToBeIn;
        private List<Country> m_Countries;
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
        public int NumberOfCountries 
        {
            get
            {
                return m_nNumberOfCountries;
            }
            set
            {
                m_nNumberOfCountries = value;
            }
        }
        public string BestCityToBeIn
        {
            get
            {
                return m_strBestCityToBeIn;
            }
            set
            {
                m_strBestCityToBeIn = value;
            }
        }
        public List<Country> Countries
        {
            get
            {
                return m_Countries;
            }
            set
            {
                m_Countries = value;
            }
        }

        /// <summary>
        /// Assigns a new random id and an empty list, so a new continent can take countries without
        /// a null check. During an XML read, the stored id replaces the random one.
        /// </summary>
        public Continent()
        {
            m_Id = Guid.NewGuid();
            m_Countries = new List<Country>();
        }

        /// <summary>
        /// Copies the scalar fields but shares the same Countries list object, so a later change to
        /// the list shows in both. The edit view model's Cancel restores only the scalar fields.
        /// </summary>
        public Continent(Continent continent)
        {
            m_Id = continent.Id;
            m_strName = continent.Name;
            m_nNumberOfCountries = continent.NumberOfCountries;
            m_strBestCityToBeIn = continent.BestCityToBeIn;
            m_Countries = continent.Countries;
        }
    }
}
