/*
 * Read-only view of a Country. Getters read the wrapped model, setters throw NotSupportedException
 * unless overridden, and the internal Country property lets subclasses write to or rebind the
 * model.
 */
using System;

using GeographicRepresentation.Lib.Model;
using GeographicRepresentation.Interfaces;

namespace GeographicRepresentation.Lib.ViewModel
{
    public class CountryViewModel : ICountryViewModel
    {
        private Country m_Country;
        /// <summary>
        /// Rebinding here redirects all property reads without recreating the view.
        /// </summary>
        internal Country Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }

        public CountryViewModel(Country country)
        {
            m_Country = country;
        }

        public Guid Id
        {
            get { return m_Country.Id; } 
        }

        public virtual string CountryName
        {
            get { return m_Country.Name; }
            set { throw new NotSupportedException(); }
        }

        public virtual int Size
        {
            get { return m_Country.Size; }
            set { throw new NotSupportedException(); }
        }

        public virtual float BirthRate
        {
            get { return m_Country.BirthRate; }
            set { throw new NotSupportedException(); }
        }
    }
}
