/*
 * Chooses a WPF data template for each item by the view model interfaces its runtime type
 * implements, checking continent, then country, then city. The three templates are plain
 * properties assigned by whoever creates the selector. A null item, an item matching none of the
 * interfaces, or an unassigned template yields null, leaving the container's default display.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using GeographicRepresentation.Interfaces;

namespace GeographicRepresentation.UILib.View
{
    public class ReadOnlyObjectsDataTemplateSelector : DataTemplateSelector
    {
        private DataTemplate m_ContinentDataTemplate;
        private DataTemplate m_CountryDataTemplate;
        private DataTemplate m_CityDataTemplate;

        public DataTemplate ContinentDataTemplate
        {
            get
            {
                return m_ContinentDataTemplate;
            }
            set
            {
                m_ContinentDataTemplate = value;
            }
        }

        public DataTemplate CountryDataTemplate
        {
            get
            {
                return m_CountryDataTemplate;
            }
            set
            {
                m_CountryDataTemplate = value;
            }
        }

        public DataTemplate CityDataTemplate
        {
            get
            {
                return m_CityDataTemplate;
            }
            set
            {
                m_CityDataTemplate = value;
            }
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate dataTemplate = null;

            if (!Object.ReferenceEquals(item, null))
            {
                // The checks run in this order, so a type implementing several of the interfaces
                // gets the first match; for example, a continent takes precedence over a country.
                Type[] interfaces = item.GetType().GetInterfaces();

                if (interfaces.Contains(typeof(IReadOnlyContinentViewModel)))
                {
                    dataTemplate = ContinentDataTemplate;
                }
                else if (interfaces.Contains(typeof(IReadonlyCountryViewModel)))
                {
                    dataTemplate = CountryDataTemplate;
                }
                else if (interfaces.Contains(typeof(IReadOnlyCityViewModel)))
                {
                    dataTemplate = CityDataTemplate;
                }
            }

            return (dataTemplate);
        }
    }
}
