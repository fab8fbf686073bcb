/*
 * Read-only view of a Continent with the same pattern as the city view: getters read the wrapped
 * model, and setters throw until a subclass overrides them.
 */
using System;

using GeographicRepresentation.Lib.Model;
using GeographicRepresentation.Interfaces;

namespace GeographicRepresentation.Lib.ViewModel
{
    public class ContinentViewModel : IContinentViewModel
    {
        private Continent m_Continent;
        /// <summary>
        /// Internal, so that the editable subclass can write into the model and the refreshing
        /// subclass can rebind it after a reload.
        /// </summary>
        internal Continent Continent
        {
            get { return m_Continent; }
            set { m_Continent = value; }
        }

        public ContinentViewModel(Continent continent)
        {
            m_Continent = continent;
        }

        public Guid Id
        {
            get { return m_Continent.Id; } 
        }

        public virtual string ContinentName
        {
            get { return m_Continent.Name; }
            set { throw new NotSupportedException(); }
        }

        public virtual int NumberOfCountries
        {
            get { return m_Continent.NumberOfCountries; }
            set { throw new NotSupportedException(); }
        }

        public virtual string BestCityToBeIn
        {
            get { return m_Continent.BestCityToBeIn; }
            set { throw new NotSupportedException(); }
        }
    }
}
