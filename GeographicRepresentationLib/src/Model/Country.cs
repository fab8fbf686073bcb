/*
 * Model of a country, stored inside a continent's Countries list and holding its own Cities list.
 * Size and BirthRate are plain stored values with no range checks.
 */
using System;
using System.Collections.Generic;

namespace GeographicRepresentation.Lib.Model
{
    public class Country
    {
        private Guid m_Id;
        private string m_strName;
        private int m_nSize;
        private float m_fBirthRate;
        private List<City> m_Cities;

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
        public int Size 
        {
            get
            {
                return m_nSize;
            }
            set
            {
                m_nSize = value;
            }
        }
        public float BirthRate 
        {
            get
            {
                return m_fBirthRate;
            }
            set
            {
                m_fBirthRate = value;
            }
        }
        public List<City> Cities 
        {
            get
            {
                return m_Cities;
            }
            set
            {
                m_Cities = value;
            }
        }

        /// <summary>
        /// Assigns a new random id plus an empty Cities list; during an XML read, the stored id
        /// replaces the random one.
        /// </summary>
        public Country()
        {
            m_Id = Guid.NewGuid();
            m_Cities = new List<City>();
        }

        /// <summary>
        /// Copies the scalar fields while Cities stays the same list object, so the copy works as a
        /// snapshot of name, size and birth rate only.
        /// </summary>
        public Country(Country country)
        {
            m_Id = country.Id;
            m_strName = country.Name;
            m_nSize = country.Size;
            m_fBirthRate = country.BirthRate;
            m_Cities = country.Cities;
        }
    }
}
