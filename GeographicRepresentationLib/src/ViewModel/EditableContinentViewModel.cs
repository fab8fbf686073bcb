/*
 * Editable continent view. Unlike the city and country views, add versus edit is a flag, because a
 * continent has no parent id to carry. Setters write directly into the wrapped Continent. Save
 * registers a new continent with DataManager before writing the file, and Cancel restores the
 * scalar fields only in edit mode.
 */
using GeographicRepresentation.Lib.Model;
using GeographicRepresentation.Interfaces;

namespace GeographicRepresentation.Lib.ViewModel
{
    public class EditableContinentViewModel : ContinentViewModel, IEditableContinentViewModel
    {
        private Continent m_OrigContinent;
        private bool m_bEditMode;
        public EditableContinentViewModel(Continent continent, bool bEditMode)
            : base(continent)
        {
            // A snapshot is taken in both modes, though Cancel reads it only when editing. The
            // snapshot shares its Countries list with the live object.
            m_OrigContinent = new Continent(continent);
            m_bEditMode = bEditMode;
        }
        public override string ContinentName
        {
            get
            {
                return base.ContinentName;
            }
            set
            {
                Continent.Name = value;
            }
        }

        public override int NumberOfCountries
        {
            get
            {
                return base.NumberOfCountries;
            }
            set
            {
                Continent.NumberOfCountries = value;
            }
        }

        public override string BestCityToBeIn
        {
            get
            {
                return base.BestCityToBeIn;
            }
            set
            {
                Continent.BestCityToBeIn = value;
            }
        }

        #region IEditableContinentViewModel Members

        public void Save()
        {
            if (!m_bEditMode)
            {
                // AddContinent skips an id that is already present, so saving the same new
                // continent twice does not add it twice.
                DataManager.Instance.AddContinent(Continent);
            }
            DataManager.Instance.SaveDataIntoStorage();

            // dispatch the event
            if (OnSaveCompleted != null)
            {
                OnSaveCompleted(true);
            }
        }

        public void Cancel()
        {
            if (m_bEditMode)
            {
                Continent.Name = m_OrigContinent.Name;
                Continent.NumberOfCountries = m_OrigContinent.NumberOfCountries;
                Continent.BestCityToBeIn = m_OrigContinent.BestCityToBeIn;
            }
        }

        public event OperationCompletedDelegate OnSaveCompleted;

        #endregion
    }
}
